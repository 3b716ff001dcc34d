/*
 * Singleton store of obstacle collider meshes read from an XML file. Each mesh is keyed by the
 * index SceneInterface gives for its point. Each child of the "Collider" root becomes a
 * PhyColliderMesh holding a name, type, point and angle, plus the planes read from its own child
 * elements.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ColliderData : Singleton<ColliderData> 
{
    Dictionary<int, PhyColliderMesh> _dicMeshs;

    public ColliderData()
    {
        _dicMeshs = new Dictionary<int, PhyColliderMesh>();
    }

    public Dictionary<int, PhyColliderMesh> DicMsg
    {
        get { return _dicMeshs; }
    }

    public void LoadXml(string file)
    {
        string filePath = ResUrl.GetXmlCollider(file);
        // A missing file leaves the dictionary as it is, so the map simply gets no obstacles.
        if (!PopFileUtil.IsExist(filePath))
        {
            return;
        }
        XmlDocument xDoc = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while loading.
        xDoc.XmlResolver = null;
        xDoc.Load(filePath);

        XmlNode root = xDoc.SelectSingleNode("Collider");
        PhyColliderMesh elememt = null;
        int index = 0;
        if (root != null)
        {
            XmlNodeList elementList = root.ChildNodes;
            if (elementList != null && elementList.Count > 0)
            {
                // Every child node must be an element, since a comment or text node fails the
                // XmlElement cast.
                foreach (XmlElement element in elementList)
                {
                    elememt = DeSerializerElement(element);
                    index = Singleton<SceneInterface>.Instance.GetIndex(elememt._vecPoint);
                    // Add throws on a repeated index, so two meshes at one point, or a second load
                    // without Clear, raises an exception.
                    _dicMeshs.Add(index, elememt);
                }
            }
        }
    }

    private PhyColliderMesh DeSerializerElement(XmlElement el)
    {
        Vector3 center = Vector3.zero;
        ColliderPlane plane = null;
        PhyColliderMesh mesh = new PhyColliderMesh();

        //mesh
        mesh._strName = el.GetAttribute("Name");
        // A missing or non-numeric Type leaves _dType at 0.
        int.TryParse(el.GetAttribute("Type"), out mesh._dType);
        mesh._vecPoint = StrUtil.StrToVec3(el.GetAttribute("Point"));
        mesh._vecAngle = StrUtil.StrToVec3(el.GetAttribute("Angle"));

        //planes
        mesh._listTotalPlanes = new List<ColliderPlane>();
        foreach (XmlElement xe in el.ChildNodes)
        {
            plane = new ColliderPlane();
            
            plane._vecNormal = StrUtil.StrToVec3(xe.GetAttribute("Normal"));
            plane._vec_0 = StrUtil.StrToVec3(xe.GetAttribute("P0"));
            plane._vec_1 = StrUtil.StrToVec3(xe.GetAttribute("P1"));

            mesh._listTotalPlanes.Add(plane);
        }
        return mesh;
    }


    public void Delete(int index)
    {
        if (_dicMeshs.ContainsKey(index))
        {
            _dicMeshs.Remove(index);
        }
    }





    public void Clear()
    {
        _dicMeshs.Clear();
    }
}
