/*
 * A central registry for the XML config tables. The constructor records each table class under its
 * static urlKey, and Parse queues one load per table plus the server export config. Each load
 * callback passes the Config root to that class's static Parse through reflection. After each
 * load, CheckCallOnFinishConfig fires CallFinished once the loader reports all work done. A
 * handler set after that point is never called by this code.
 */
using System.Xml;
using System.Collections.Generic;
using System;

public class ConfigManager
{
	public ConfigManager ()
	{
        this.RegType<unsafeconfig>();
		this.RegType<NPCConfig>();
		this.RegType<PropConfig>();
		this.RegType<RoleConfig>();
		this.RegType<ServerConfig>();
		this.RegType<BombConfig>();
		this.RegType<LanguageConfig>();
		this.RegType<CountryConfig>();
		this.RegType<CityConfig>();
		this.RegType<NameConfig>();
		this.RegType<GameConfig>();
		_SrvXmlData=new XmlServerData();
        
    }
	private static ConfigManager _config = null;

	XmlServerData _SrvXmlData;

	public XmlServerData SrvXmlData {
		get {
			return _SrvXmlData;
		}
		set {
			_SrvXmlData = value;
		}
	}

	private Action _CallFinished;
	public Action CallFinished
	{
		get
		{
			return _CallFinished;
		}
		set
		{
			_CallFinished=value;
		}
	}


	public static ConfigManager Instance
	{
		get
		{
			if(_config == null)
			{
				_config = new ConfigManager();
			}
			return _config;
		}
	}

	public void Parse()
    {
        foreach (var item in types)
        {
            Parse(item.Key, item.Value);
        }

		_SrvXmlData.Parse ();
		CheckCallOnFinishConfig ();
    }

    public void Parse(string key, Type t = null)
    {
		LoaderXml.Instance.AddTask(key, XMLLoaderType.CONFIG, OnLoadingXml);
	}

	public void OnLoadingXml(string name, XmlDocument xmlDoc)
    {
        if(!types.ContainsKey(name) || xmlDoc == null)
        {
            return;
        }

        XmlNode root = xmlDoc.SelectSingleNode("Config");
        // Invoke with a null target works because each registered class exposes a static
        // Parse(XmlNode). A missing root passes null, which those parsers turn into an empty
        // table.
        types[name].GetMethod("Parse").Invoke(null, new object[] { root });
		CheckCallOnFinishConfig ();
	}


    Dictionary<string, Type> types = new Dictionary<string, Type>();

    private void RegType<T>()
    {
        Type t = typeof(T);
        // Each registered class needs a public static string urlKey. It becomes the load key and
        // the name matched in OnLoadingXml, and a repeated key makes Add throw.
        string key = t.GetField("urlKey").GetValue(null) as string;
        types.Add(key, t);
    }

	public NPCConfig GetNPC(int id)
	{
		return NPCConfig.Get (id);
	}


    public PropConfig GetPropConfig(int id)
    {
        return PropConfig.Get(id);
    }

    public BombConfig GetBombConfig(int id)
    {
        return BombConfig.Get(id);
    }

    public RoleConfig GetRoleConfig(int id)
    {
        return RoleConfig.Get(id);
    }

    public ServerConfig GetServerConfig(int key)
    {
        return ServerConfig.Get(key);
    }

    public Dictionary<int, ServerConfig> GetServerConfigDic()
    {
        return ServerConfig.Get();
    }

	public void CheckCallOnFinishConfig()
	{
		if (LoaderXml.Instance.IsFinished && _CallFinished!=null)
		{
			_CallFinished();
			_CallFinished=null;
		}
	}

	public CityConfig GetCityConfig(int id)
	{
		return CityConfig.Get(id);
	}

	public CountryConfig GetCountryConfig(int id)
	{
		return CountryConfig.Get(id);
	}

	public GameConfig GetGameConfig(string type)
	{
		return GameConfig.Get(type);
	}
}
