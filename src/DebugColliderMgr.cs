/*
 * Standalone collision shapes. One is a circle that mirrors its position onto a GameObject. The
 * other is a rectangular obstacle built from a center, forward and right axes and a size, and
 * split into four segments with outward normals.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleRanger
{
    public GameObject m_gameObj;
    public float m_fRadius;
    public Vector3 m_position = Vector3.zero;

    public CircleRanger(GameObject obj, float r)
    {
            m_gameObj = obj;
            m_fRadius = r;
    }

    public void Update()
    {
        if (m_gameObj != null)
        {
            // The GameObject follows whatever m_position held at the last Update.
            m_gameObj.transform.position = m_position;
        }
    }
}

public class Segment
{
    public int m_index;
    public Vector3 m_vSeg1 = Vector3.zero;	//线段点1
    public Vector3 m_vSeg2 = Vector3.zero;	//线段点2
    public Vector3 m_vNormal = Vector3.zero; //法线
}

public class Obstacle
{
    public List<Segment> m_lstSegment = new List<Segment>();


    private Vector3 _vLeftTop = Vector3.zero;
    private Vector3 _vRightTop = Vector3.zero;
    private Vector3 _vLeftBottom = Vector3.zero;
    private Vector3 _vRightBottom = Vector3.zero;
    public Vector3 m_vCenter = Vector3.zero;
    public Vector3 m_vForward = Vector3.zero;
    public Vector3 m_vRight = Vector3.zero;

    public Obstacle(Vector3 center, Vector3 forward, Vector3 right, float width, float height)
    {
        m_vCenter = center;
        m_vRight = right;
        m_vForward = forward;

        m_vRight = right;
        // Corners lie half the size out along each axis: center at the origin, forward (0,0,1),
        // right (1,0,0), width 2 and height 4 put LeftTop at (-1,0,2) and RightBottom at (1,0,-2).
        // The axes are used as given, so non-unit axes scale both corners and normals.
        _vLeftTop = center + forward / 2 * height - right / 2 * width;
        _vRightTop = center + forward / 2 * height + right / 2 * width;
        _vLeftBottom = center - forward / 2 * height - right / 2 * width;
        _vRightBottom = center - forward / 2 * height + right / 2 * width;

        // Init must follow the field setup, because CreateSegment reads m_vForward and m_vRight;
        // it appends, so a second call doubles the list.
        Init();
    }

    public void Init()
    {
        CreateSegment(1, _vLeftTop, _vRightTop);
        CreateSegment(2, _vRightTop, _vRightBottom);
        CreateSegment(3, _vRightBottom, _vLeftBottom);
        CreateSegment(4, _vLeftBottom, _vLeftTop);
    }

    public void CreateSegment(int index, Vector3 seg1, Vector3 seg2)
    {
        Segment segment = new Segment();
        segment.m_index = index;
        segment.m_vSeg1 = seg1;
        segment.m_vSeg2 = seg2;

        // Indices 1 to 4 run clockwise from the top edge, and each takes the axis it faces:
        // forward, right, -forward, -right.
        if (index == 1)
        {
            segment.m_vNormal = m_vForward;
        }
        else if (index == 2)
        {
            segment.m_vNormal = m_vRight;
        }
        else if (index == 3)
        {
            segment.m_vNormal = -m_vForward;
        }
        else if (index == 4)
        {
            segment.m_vNormal = -m_vRight;
        }
        m_lstSegment.Add(segment);
    }
    
    public float GetRightLineDst(CircleRanger circle, int index)
    {
        // index is a list position from 0 to 3, not the 1-based m_index.
        Segment segment = m_lstSegment[index];

        float d = 0.0f;

        return d;
    }

    public bool OnCheckCollision(CircleRanger circle)
    {
        List<Segment> lst = new List<Segment>();
        for(int i = 0; i < m_lstSegment.Count; ++i)
        {
            Segment seg = m_lstSegment[i];
            float d = GetRightLineDst(circle, i);
            if(d < circle.m_fRadius)
            {
                lst.Add(seg);
            }
        }

        return false;
    }



}
