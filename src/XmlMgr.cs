/*
 * Runs a polling queue of XML config downloads. AddTask starts a WWW request and records it
 * together with its callback. Update must be called repeatedly: it parses the text of each
 * finished request into an XmlDocument and passes the XMLData to the callback. IsFinished reports
 * when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

#region 数据类
public class XMLData
{
    public string name;
    public string filePath;
    public XMLType type;
    public WWW www;
    public XmlDocument xmlDoc;
    public Action<XMLData> CallBack;
}
#endregion

public class XmlMgr
{
    private List<XMLData> m_ListTask;

    private XmlMgr()
    {
        m_ListTask = new List<XMLData>();
    }

    private static XmlMgr _xmlMgr = null;
    public static XmlMgr Instance
    {
        get
        {
            if (_xmlMgr == null)
            {
                _xmlMgr = new XmlMgr();
            }

            return _xmlMgr;
        }
    }

    /// <summary>
    /// 获取配置文件路径
    /// </summary>
    string GetXmlPath(string name, XMLType type)
    {
        // Only EXCELXML produces a path; every other type yields null.
        if (type == XMLType.EXCELXML)
        {
            return ResUrl.GetXMlConfig(name, XMLLoaderType.CONFIG);
        }
        return null;
    }



    /// <summary>
    /// 添加任务
    /// </summary>
    public void AddTask(string name, Action<XMLData> CallBack, XMLType type = XMLType.EXCELXML)
    {
        if (string.IsNullOrEmpty(name)) return;

        Debuger.LogWarning("------config-----" + name); 
        XMLData data = new XMLData();
        data.name = name;
        data.filePath = GetXmlPath(name, type);
        data.type = type;
        // The request begins when the WWW object is constructed, so queued downloads run at the
        // same time while Update polls them.
        data.www = new WWW(data.filePath);
        data.CallBack = CallBack;
        m_ListTask.Add(data);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        if (m_ListTask.Count != 0)
        {
            for (int i = 0; i < m_ListTask.Count; ++i)
            {
                if (m_ListTask[i].www.isDone)
                {
                    m_ListTask[i].xmlDoc = new XmlDocument();
                    // Clearing the resolver stops external resources referenced by the downloaded
                    // text from being fetched during parsing.
                    m_ListTask[i].xmlDoc.XmlResolver = null;
                    m_ListTask[i].xmlDoc.LoadXml(m_ListTask[i].www.text);

                    // The callback runs before the task is removed, so IsFinished still counts
                    // this task while the callback runs.
                    m_ListTask[i].CallBack(m_ListTask[i]);
                    m_ListTask.Remove(m_ListTask[i]);
                }
            }
        }
    }

    public bool IsFinished
    {
        get
        {
            // This is also true before any task has ever been added.
            return m_ListTask.Count == 0;
        }
    }
}
