/*
 * Produces a trail of fading afterimages behind a transform. VisionBlur, spawned by EffectMgr with
 * m_baseTrans set, emits up to m_maxBlurNum VisonBlurStruct entries spaced m_fadeOutTime apart,
 * ticks each one, and destroys its own GameObject once all are spent. Each entry clones the scene
 * object named test_plane and gives it a new material showing a RenderTexture, which a helper
 * camera parented to the target fills. Over its lifetime the entry fades that material from white
 * to transparent, then destroys both objects.
 */
using UnityEngine;
using System.Collections.Generic;

internal class VisonBlurStruct
{

    public float m_fLiveTime = 1.0f;
    public float m_fCurrTime = 1.0f;
    public Color m_startColor;
    public Color m_endColor;
    public bool m_bDead = false ;
    RenderTexture m_tex;
    GameObject m_baseObj;
    public GameObject m_camObj;
    public Camera m_cam;
    public GameObject m_followCam;
    Rect m_rt;
    public VisonBlurStruct(float liveTime, Color startColor, Color endColor, Vector3 tarPos, int layer, Transform parentTrans)
    {
        m_fLiveTime = liveTime;
        m_startColor = startColor;
        m_endColor = endColor;
        m_fCurrTime = m_fLiveTime;
        // CreateSelf receives Const.Layer_Unit for both the camera object's layer and its culling
        // mask.
        CreateSelf(tarPos, Const.Layer_Unit, parentTrans);

    }
    public void Update()
    {

        m_fCurrTime -= Time.deltaTime;
        if (m_fCurrTime < 0)
        {
            m_bDead = true ;

            GameObject.Destroy(m_camObj);
            GameObject.Destroy(m_baseObj);

        }
        else
        {
            // tick runs from 1 down to 0, moving the color from m_startColor toward m_endColor.
            // With a 1 s life, 0.25 s in gives a tick of 0.75, which is three quarters start
            // color.
            float tick = m_fCurrTime / m_fLiveTime;
            Color color = Color.Lerp(m_endColor, m_startColor, tick);
            if (m_baseObj != null)
            {
                m_baseObj.GetComponent<Renderer>().material.color = color;
            }
        }
    }
    public void OnGuiUpdate()
    {
    }

    private void CreateSelf(Vector3 tarPos, int layer, Transform parentTrans)
    {

        // GameObject.Find returns null if no active object named test_plane exists, and
        // Instantiate then throws, so the scene must contain one.
        m_baseObj = (GameObject)GameObject.Instantiate(GameObject.Find("test_plane"));
        m_baseObj.transform.position = tarPos;

        tarPos.y += 1;
        m_baseObj.GetComponent<Renderer>().material = new Material(Shader.Find("Particles/Alpha Blended"));
        m_baseObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        // The helper camera renders into this 512 by 512 texture, which the plane's material
        // displays as _MainTex.
        m_tex = new RenderTexture(512, 512, 8);

        m_tex.Create();

        m_camObj = new GameObject("camObj");
        m_camObj.AddComponent<Camera>();
        m_camObj.GetComponent<Camera>().farClipPlane = Camera.main.farClipPlane;
        m_camObj.layer = layer;

        m_camObj.GetComponent<Camera>().renderingPath = RenderingPath.Forward;
        // Shifting 1 by the layer limits the helper camera to that single layer, so for layer 8
        // the mask is 256.
        m_camObj.GetComponent<Camera>().cullingMask = (1 << (layer));

        m_camObj.transform.rotation = Camera.main.gameObject.transform.rotation;
        m_camObj.transform.parent = parentTrans.transform;
        // The camera rides on the target at a fixed local offset and copies the main camera's
        // rotation only at creation time.
        m_camObj.transform.localPosition = new Vector3(-1.67f, 0.889f, -0.36f);
        m_cam = m_camObj.GetComponent<Camera>();
  
        m_cam.targetTexture = m_tex;
        m_cam.farClipPlane = 100.0f;
        m_baseObj.GetComponent<Renderer>().material.SetTexture("_MainTex", m_tex);
        Graphics.SetRenderTarget(m_tex);

    }

};
public class VisionBlur : MonoBehaviour
{
    public Transform m_baseTrans;
    private float m_currTime = 0;
    public float m_stepTime = 1.0f;
    public float m_fadeOutTime = 1.0f;
   
    public int m_maxBlurNum = 3;
    private int m_currNum = 0;

    Rect m_rt;
    private List<VisonBlurStruct> m_VisonBlurList = new List<VisonBlurStruct>();
    void Start()
    {
        // Without a target there is nothing to trail, so the component removes its own object.
        if (m_baseTrans == null)
        {

            Destroy(this.gameObject);
        }
       
        // The first afterimage appears only after m_fadeOutTime, and m_currNum counts the
        // remaining spawns down from m_maxBlurNum.
        m_currTime = m_fadeOutTime;
        m_currNum = m_maxBlurNum;
    }

    void Update()
    {

        m_currTime -= Time.deltaTime;

        // With the defaults of 3 images and 1 s spacing, images spawn at about 1, 2 and 3 s, each
        // fading over m_stepTime. Once the count is 0 and the list is empty, the object is
        // destroyed.
        if (m_currTime < 0)
        {
            if (m_currNum > 0)
            {
                m_currNum--;
                GameObject baseObj = m_baseTrans.gameObject;
                // Each image starts white and ends fully transparent black over m_stepTime,
                // captured at the target's current position.
                VisonBlurStruct temp = new VisonBlurStruct(m_stepTime, Color.white, new Color(0, 0, 0, 0), m_baseTrans.position, baseObj.layer, baseObj.transform);
                m_VisonBlurList.Add(temp);
                m_currTime = m_fadeOutTime;
            }
            else
            {
                if (m_VisonBlurList.Count < 1)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        for (int i = 0; i < m_VisonBlurList.Count; i++)
        {
            if (m_VisonBlurList[i].m_bDead)
            {
                // Removing by reference and then stepping i back keeps the scan from skipping the
                // next entry.
                m_VisonBlurList.Remove(m_VisonBlurList[i]);
                i--;
            }
            else
            {
                m_VisonBlurList[i].Update();
            }
        }
    }

    void OnGUI()
    {
        for (int i = 0; i < m_VisonBlurList.Count; i++)
        {
            m_VisonBlurList[i].OnGuiUpdate();
        }
    }
    void LateUpdate()
    {
    }
};
