/*
 * Downloads XML files, parses their text into an XmlDocument through XmlInterface, and passes name
 * and document to the callback registered for the file's XMLLoaderType.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;

public class LoaderXml : LoaderBase
{
    private Dictionary<XMLLoaderType, Action<string, XmlDocument>> m_CallDic;
    public LoaderXml()
    {
        m_CallDic = new Dictionary<XMLLoaderType, Action<string, XmlDocument>>();
    }

    private static LoaderXml m_instance = null;
    public static LoaderXml Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderXml();
            }
            return m_instance;
        }
    }

    public void AddTask(string name, XMLLoaderType type, Action<string, XmlDocument> call)
    {
        // Already downloaded files are parsed again from the stored WWW text and delivered at
        // once.
        if (m_dicDoneTask.ContainsKey(name) && call != null)
        {
            OnLoadCall(name, m_dicDoneTask[name].m_www, call);
            return;
        }

        // Callbacks are kept per type, not per name: the first one given for a type serves every
        // later file of that type, and later ones are ignored.
        if (!m_CallDic.ContainsKey(type))
        {
            m_CallDic.Add(type, call);
        }

        // The type enum itself goes to ResUrl as the resource type, and LoadDone casts it back
        // from m_strType.
        LoadTargetAsset(name, type);
    }

    public override void LoadDone(AssetTask task)
    {
        base.LoadDone(task);
        XMLLoaderType type = (XMLLoaderType)task.m_strType;
        if (m_CallDic.ContainsKey(type))
        {
            OnLoadCall(task.m_strName, task.m_www, m_CallDic[type]);
        }
    }

    private void OnLoadCall(string name, WWW www, Action<string, XmlDocument> call)
    {
        if (www == null || call == null)
        {
            return;
        }
        XmlDocument doc = Singleton<XmlInterface>.Instance.LoadXmlDoc(www.text);
        call(name, doc);
    }

}
