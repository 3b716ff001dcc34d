/*
 * Builds an XmlDocument either from a config file path resolved by ResUrl or from XML text already
 * in memory. Both methods return null for a null or empty argument.
 */
using UnityEngine;
using System.Xml;


public class XmlInterface : Singleton<XmlInterface>
{

    //测试阶段获取本地XML
    public XmlDocument LoadDevelopXmlDoc(string name, XMLLoaderType type)
    {
        if (string.IsNullOrEmpty(name)) return null;

        string xmlPath = ResUrl.GetXMlConfig(name, type);
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.Load(xmlPath);
        return XmlDoc;
    }

    public XmlDocument LoadXmlDoc(string context)
    {
        if (string.IsNullOrEmpty(context))
        {
            return null;
        }
        XmlDocument XmlDoc = new XmlDocument();
        // With no resolver set, external resources that the text refers to, such as a DTD, are not
        // fetched.
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(context);
        return XmlDoc;
    }

}
