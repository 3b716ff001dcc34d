/*
 * Queues the server export config for loading and stores it as a two-level map: each child element
 * name under Config maps to that element's attribute names and values. Get returns an empty string
 * when either name is empty or not found. After loading, ConfigManager is notified so its finish
 * callback can fire.
 */
using System.Collections.Generic;
using System.Xml;

public class XmlServerData
{
	const string XmlServerName = "SrvExportConfig";

	Dictionary<string, Dictionary<string, string>> _dicConfig;

	public XmlServerData ()
	{
		
	}

	public void Parse ()
	{
		LoaderXml.Instance.AddTask (XmlServerName , XMLLoaderType.SRVCONFIG, OnLoadingXml);
	}

	void OnLoadingXml (string name, XmlDocument xmlDoc)
	{
		XmlNode root = xmlDoc.SelectSingleNode ("Config");
		_dicConfig = new Dictionary<string, Dictionary<string, string>> ();
		if (null != root)
		{
			XmlNodeList xmlchildList = root.ChildNodes;
			if (null != xmlchildList && xmlchildList.Count > 0)
			{
				foreach (XmlElement xe in xmlchildList)
				{
					Dictionary<string, string> dic = new Dictionary<string, string> ();

					XmlAttributeCollection attributes = xe.Attributes;
					if(null != attributes && attributes.Count>0)
					{
						foreach(XmlAttribute xa in attributes)
						{
							dic.Add(xa.Name, xa.Value);
						}
					}
					// Add throws on a repeated element name, so each child of Config needs a
					// distinct tag.
					_dicConfig.Add(xe.Name, dic);
				}
			}
		}

		ConfigManager.Instance.CheckCallOnFinishConfig ();
	}

	public string Get (string nodeName , string attName)
	{
		if (string.IsNullOrEmpty (nodeName) || string.IsNullOrEmpty (attName))
		{
			return string.Empty;
		}

		if (!_dicConfig.ContainsKey (nodeName))
		{
			return string.Empty;
		}

		if (!_dicConfig [nodeName].ContainsKey (attName))
		{
			return string.Empty;
		}

		return _dicConfig[nodeName][attName];
	}
}
