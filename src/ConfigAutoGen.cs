/*
 * Table classes that each turn the child elements of a loaded Config node into a static lookup.
 * Parse builds a fresh dictionary keyed by one attribute, converting numeric attributes with
 * int.Parse or float.Parse. Get returns the row for a key, or null when the key is absent or
 * nothing has been parsed yet. ConfigManager finds most of these classes by their urlKey and calls
 * Parse once per load, so a reload replaces the whole table. NoticeConfig parses raw XML text into
 * a list read by position. unsafeconfig collects banned words from one attribute and tests input
 * text against them.
 */
using System.Collections.Generic;
using System;
using System.Xml;

#region BombConfig
/// <summary>
/// BombConfig
/// </summary>
public class BombConfig
{
    /// <summary>
    /// 关键ID
    /// </summary>
    public int Id;

    /// <summary>
    /// 炸弹表现
    /// </summary>
    public string Model;

    /// <summary>
    /// 爆炸中心效果
    /// </summary>
    public string ExplodeCenter;

    /// <summary>
    /// 爆炸边缘效果
    /// </summary>
    public string ExplodeEdge;

    /// <summary>
    /// 爆炸延迟（秒）
    /// </summary>
    public float DelayTime;


	/// <summary>
	/// This is null until Parse runs, and each Parse assigns a new dictionary, so rows from an
	/// earlier load do not survive a reload.
	/// </summary>
	private static Dictionary<int, BombConfig> Dictionary;
    public static readonly string urlKey = "BombConfig";

    /// <summary>
    /// The foreach casts every child to XmlElement, so a comment or other non-element child throws
    /// InvalidCastException. A null node leaves an empty table rather than a null one.
    /// </summary>
    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, BombConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    BombConfig obj=new BombConfig();
                    // GetAttribute returns an empty string for a missing attribute. A missing Id
                    // or DelayTime therefore makes the parse throw FormatException, and the rest
                    // of the table is not read. DelayTime follows the current culture's decimal
                    // separator.
                    obj.Id = int.Parse(xe.GetAttribute("Id"));
                    obj.Model = xe.GetAttribute("Model");
                    obj.ExplodeCenter = xe.GetAttribute("ExplodeCenter");
                    obj.ExplodeEdge = xe.GetAttribute("ExplodeEdge");
                    obj.DelayTime = float.Parse(xe.GetAttribute("DelayTime"));

                    // A repeated Id makes Add throw ArgumentException, so Ids must be unique
                    // within the table.
                    Dictionary.Add(obj.Id, obj);
                }
            }
        }
    }

    /// <summary>
    /// Returns null both before the first Parse and for an unknown id, so the result must be
    /// checked before use.
    /// </summary>
    public static BombConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary itself, so changes made through it are seen by Get; before Parse
    /// it is null.
    /// </summary>
    public static Dictionary<int, BombConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region CityConfig
/// <summary>
/// CityConfig
/// </summary>
public class CityConfig
{
    /// <summary>
    /// ID
    /// </summary>
    public int Id;

    /// <summary>
    /// 城市名
    /// </summary>
    public string Name;


	/// <summary>
	/// Keyed by Id; a lookup before any load returns null.
	/// </summary>
	private static Dictionary<int, CityConfig> Dictionary;
    public static readonly string urlKey = "CityConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, CityConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    CityConfig obj=new CityConfig();
                    // Only Id has to parse as a number. Name is kept exactly as written and
                    // becomes an empty string when the attribute is absent.
                    obj.Id = int.Parse(xe.GetAttribute("Id"));
                    obj.Name = xe.GetAttribute("Name");

                    // A repeated Id throws here, just as in the other integer-keyed tables.
                    Dictionary.Add(obj.Id, obj);
                }
            }
        }
    }

    public static CityConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<int, CityConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region CountryConfig
/// <summary>
/// CountryConfig
/// </summary>
public class CountryConfig
{
    /// <summary>
    /// ID
    /// </summary>
    public int Id;

    /// <summary>
    /// 国家名
    /// </summary>
    public string name;

    /// <summary>
    /// 该国旗帜路径
    /// </summary>
    public string Icon;


	/// <summary>
	/// Keyed by Id; Get returns null until a load has run.
	/// </summary>
	private static Dictionary<int, CountryConfig> Dictionary;
    public static readonly string urlKey = "CountryConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, CountryConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    CountryConfig obj=new CountryConfig();
                    obj.Id = int.Parse(xe.GetAttribute("Id"));
                    // The attribute is read as lowercase name to match the field, so an element
                    // that spells it Name yields an empty string.
                    obj.name = xe.GetAttribute("name");
                    obj.Icon = xe.GetAttribute("Icon");

                    // Ids must be unique, because Add throws on a repeat.
                    Dictionary.Add(obj.Id, obj);
                }
            }
        }
    }

    public static CountryConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<int, CountryConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region GameConfig
/// <summary>
/// GameConfig
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 关键Key
    /// </summary>
    public string Name;

    /// <summary>
    /// 对应数据
    /// </summary>
    public string Config;


	/// <summary>
	/// Keyed by the Name attribute; ConfigManager.GetGameConfig reads rows such as
	/// APPLICATION_DOWNLOAD_URL_ANDROID from here.
	/// </summary>
	private static Dictionary<string, GameConfig> Dictionary;
    public static readonly string urlKey = "GameConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<string, GameConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    GameConfig obj=new GameConfig();
                    obj.Name = xe.GetAttribute("Name");
                    obj.Config = xe.GetAttribute("Config");

                    // A repeated Name makes Add throw, so each setting name may appear only once.
                    Dictionary.Add(obj.Name, obj);
                }
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown name. VersionTool reads .Config straight from the result, so the
    /// rows it asks for must exist.
    /// </summary>
    public static GameConfig Get(string id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<string, GameConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region LanguageConfig
/// <summary>
/// LanguageConfig
/// </summary>
public class LanguageConfig
{
	/// <summary>
	/// Keyed by Key; each row holds one text with one property per language.
	/// </summary>
	private static Dictionary<string, LanguageConfig> Dictionary;
    public static readonly string urlKey = "LanguageConfig";

    /// <summary>
    /// 主键
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// 简体中文
    /// </summary>
    public string Chinese { get; set; }

    /// <summary>
    /// 繁体中文
    /// </summary>
    public string TChinese { get; set; }

    /// <summary>
    /// 英语
    /// </summary>
    public string English { get; set; }

    /// <summary>
    /// 法语
    /// </summary>
    public string French { get; set; }

    /// <summary>
    /// 德语
    /// </summary>
    public string German { get; set; }

    /// <summary>
    /// 日语
    /// </summary>
    public string Japanese { get; set; }

    /// <summary>
    /// 韩语
    /// </summary>
    public string Korean { get; set; }

    /// <summary>
    /// 意大利语
    /// </summary>
    public string Italian { get; set; }

    /// <summary>
    /// 俄语
    /// </summary>
    public string Russian { get; set; }

    /// <summary>
    /// 阿拉伯语
    /// </summary>
    public string Arabic { get; set; }

    /// <summary>
    /// 葡萄牙语
    /// </summary>
    public string Portuguese { get; set; }

    /// <summary>
    /// 泰语
    /// </summary>
    public string Thai { get; set; }

    /// <summary>
    /// 土耳其
    /// </summary>
    public string Turkish { get; set; }

    /// <summary>
    /// 西班牙语
    /// </summary>
    public string Spanish { get; set; }

    /// <summary>
    /// 印度尼西亚
    /// </summary>
    public string Indonesian { get; set; }

    /// <summary>
    /// 越南语
    /// </summary>
    public string Vietnamese { get; set; }


    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<string, LanguageConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    LanguageConfig obj=new LanguageConfig();
                    // Every language column is a plain string, so a missing column becomes an
                    // empty string rather than an error.
                    obj.Key = xe.GetAttribute("Key");
                    obj.Chinese = xe.GetAttribute("Chinese");
                    obj.TChinese = xe.GetAttribute("TChinese");
                    obj.English = xe.GetAttribute("English");
                    obj.French = xe.GetAttribute("French");
                    obj.German = xe.GetAttribute("German");
                    obj.Japanese = xe.GetAttribute("Japanese");
                    obj.Korean = xe.GetAttribute("Korean");
                    obj.Italian = xe.GetAttribute("Italian");
                    obj.Russian = xe.GetAttribute("Russian");
                    obj.Arabic = xe.GetAttribute("Arabic");
                    obj.Portuguese = xe.GetAttribute("Portuguese");
                    obj.Thai = xe.GetAttribute("Thai");
                    obj.Turkish = xe.GetAttribute("Turkish");
                    obj.Spanish = xe.GetAttribute("Spanish");
                    obj.Indonesian = xe.GetAttribute("Indonesian");
                    obj.Vietnamese = xe.GetAttribute("Vietnamese");

					// Unlike the other tables, a repeated Key is skipped instead of throwing, so
					// the first row wins. If rows A and B are both keyed 100, only A stays in the
					// table.
					if (!Dictionary.ContainsKey(obj.Key))
					{
						Dictionary.Add(obj.Key, obj);
					}
					
                }
            }
        }
    }

    public static LanguageConfig Get(string id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<string, LanguageConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region NPCConfig
/// <summary>
/// NPCConfig
/// </summary>
public class NPCConfig
{
    /// <summary>
    /// ID
    /// </summary>
    public int Id;

    /// <summary>
    /// 实例名称
    /// </summary>
    public string Ins;

    /// <summary>
    /// 穿戴资源
    /// </summary>
    public string WearModelNamename;

    /// <summary>
    /// 旋转角度
    /// </summary>
    public float RotAngle;

    /// <summary>
    /// 缩放
    /// </summary>
    public float Scale;

    /// <summary>
    /// 是否可踩踏（0不可1可）
    /// </summary>
    public int Move;

    /// <summary>
    /// 是否可被爆炸炸毁(0不可1可)
    /// </summary>
    public int Destroy;

    /// <summary>
    /// 可掉落道具
    /// </summary>
    public int Drop;

    /// <summary>
    /// 能否穿透(0不可1可)
    /// </summary>
    public int Through;

    /// <summary>
    /// 特效名称
    /// </summary>
    public string EffectName;

    /// <summary>
    /// 特效播放时间
    /// </summary>
    public float EffectTime;

    /// <summary>
    /// 出生状态(0-表示不初始化,1-出生物体的初始位置+NPC的偏移角度,2-从出生物体创建开始，等出生点动画做完+延迟，再进行位置和角度的初始化),
    /// </summary>
    public int Born;


	/// <summary>
	/// Keyed by Id; it is replaced wholesale on each Parse.
	/// </summary>
	private static Dictionary<int, NPCConfig> Dictionary;
    public static readonly string urlKey = "NPCConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, NPCConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    NPCConfig obj=new NPCConfig();
                    obj.Id = int.Parse(xe.GetAttribute("Id"));
                    obj.Ins = xe.GetAttribute("Ins");
                    obj.WearModelNamename = xe.GetAttribute("WearModelNamename");
                    // RotAngle, Scale and EffectTime go through float.Parse, and the flag columns
                    // go through int.Parse. An empty cell in any of these columns throws
                    // FormatException.
                    obj.RotAngle = float.Parse (xe.GetAttribute("RotAngle"));
                    obj.Scale = float.Parse(xe.GetAttribute("Scale"));
                    // Move, Destroy and Through are stored as raw integers, and nothing here
                    // limits them to 0 or 1.
                    obj.Move = int.Parse(xe.GetAttribute("Move"));
                    obj.Destroy = int.Parse(xe.GetAttribute("Destroy"));
                    obj.Drop = int.Parse(xe.GetAttribute("Drop"));
                    obj.Through = int.Parse(xe.GetAttribute("Through"));
                    obj.EffectName = xe.GetAttribute("EffectName");
                    obj.EffectTime = float.Parse(xe.GetAttribute("EffectTime"));
                    // Born keeps the raw mode number, and choosing behaviour for 0, 1 or 2 is left
                    // to whoever reads the row.
                    obj.Born = int.Parse(xe.GetAttribute("Born"));

                    Dictionary.Add(obj.Id, obj);
                }
            }
        }
    }

    public static NPCConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<int, NPCConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region NameConfig
/// <summary>
/// NameConfig
/// </summary>
public class NameConfig
{
    /// <summary>
    /// (0-男1-女2-男姓氏
    /// 3-男名字
    /// 4-女姓氏
    /// 5-女名字)
    /// </summary>
    public string Type;

    /// <summary>
    /// 男、女&amp;姓氏-LanguageConfig.xmlKey
    /// 男、女&amp;名字-TXT_GAME_NAME_
    /// </summary>
    public string NameKey1;

    /// <summary>
    /// 名字-TXT_GAME_NAME_
    /// </summary>
    public string NameKey2;


	/// <summary>
	/// Keyed by the Type string rather than a number, so Get must be given exactly the text found
	/// in the XML, for example "3".
	/// </summary>
	private static Dictionary<string, NameConfig> Dictionary;
    public static readonly string urlKey = "NameConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<string, NameConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    NameConfig obj=new NameConfig();
                    obj.Type = xe.GetAttribute("Type");
                    obj.NameKey1 = xe.GetAttribute("NameKey1");
                    obj.NameKey2 = xe.GetAttribute("NameKey2");

                    // A repeated Type throws, so the table holds at most one row for each type
                    // code.
                    Dictionary.Add(obj.Type, obj);
                }
            }
        }
    }

    public static NameConfig Get(string id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<string, NameConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region NoticeConfig
/// <summary>
/// NoticeConfig
/// </summary>
public class NoticeConfig
{
    /// <summary>
    /// Holds the texts in document order, so the index given to GetText is an element's position,
    /// not an attribute value.
    /// </summary>
    static List<string> TextList;
    /// <summary>
    /// Takes raw XML text rather than a loaded node and has no urlKey, so ConfigManager does not
    /// register it. Each call replaces the list.
    /// </summary>
    public static void Parse(string xml)
    {
        TextList = new List<string>();
        XmlDocument doc = new XmlDocument();
        // With XmlResolver cleared, LoadXml does not fetch external DTDs or entities.
        doc.XmlResolver = null;
        // LoadXml throws XmlException on malformed text. The list has already been replaced by
        // then, so a failed parse leaves it empty.
        doc.LoadXml(xml);
        XmlNode root = doc.SelectSingleNode("Config");
        if (null != root)
        {
            XmlNodeList xmlchildList = root.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {

                    // A missing Text attribute adds an empty string, which keeps the positions of
                    // later notices aligned.
                    TextList.Add(xe.GetAttribute("Text"));

                }
            }
        }
    }


    public static string GetText(int id)
    {
        // An id at or above Count, or a call before Parse, yields an empty string.
        if (TextList != null && id < TextList.Count)
        {
            return TextList[id];
        }
        return string.Empty;
    }

}
#endregion


#region PropConfig
/// <summary>
/// PropConfig
/// </summary>
public class PropConfig
{
    /// <summary>
    /// ID
    /// </summary>
    public int Id;

    /// <summary>
    /// 道具名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 说明
    /// </summary>
    public string Instruction;

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon;

    /// <summary>
    /// 道具表现
    /// </summary>
    public string Res;

    /// <summary>
    /// 存活时间(秒)
    /// </summary>
    public float AliveTime;

    /// <summary>
    /// 效果
    /// </summary>
    public string Effect;


	/// <summary>
	/// Keyed by Id; Get returns null before loading and for unknown ids.
	/// </summary>
	private static Dictionary<int, PropConfig> Dictionary;
    public static readonly string urlKey = "PropConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, PropConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    PropConfig obj=new PropConfig();
                    obj.Id = int.Parse(xe.GetAttribute("Id"));
                    obj.Name = xe.GetAttribute("Name");
                    obj.Instruction = xe.GetAttribute("Instruction");
                    obj.Icon = xe.GetAttribute("Icon");
                    obj.Res = xe.GetAttribute("Res");
                    // AliveTime must be numeric. Icon, Res and Effect stay as strings for the
                    // caller to resolve.
                    obj.AliveTime = float.Parse(xe.GetAttribute("AliveTime"));
                    obj.Effect = xe.GetAttribute("Effect");

                    Dictionary.Add(obj.Id, obj);
                }
            }
        }
    }

    public static PropConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<int, PropConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region RoleConfig
/// <summary>
/// RoleConfig
/// </summary>
public class RoleConfig
{
    /// <summary>
    /// ID
    /// </summary>
    public int Id;

    /// <summary>
    /// 角色名
    /// </summary>
    public string Name;

    /// <summary>
    /// 默认持有炸弹数
    /// </summary>
    public int DefaultBombNum;

    /// <summary>
    /// 最大炸弹数
    /// </summary>
    public int MaxBombNum;

    /// <summary>
    /// 默认炸弹范围
    /// </summary>
    public int DefaultBombRange;

    /// <summary>
    /// 默认移动速度
    /// </summary>
    public int DefaultMoveSpeed;

    /// <summary>
    /// 角色表现
    /// </summary>
    public string Char;

    /// <summary>
    /// 角色部件
    /// </summary>
    public string Part;

    /// <summary>
    /// 角色图标
    /// </summary>
    public string Icon;

    /// <summary>
    /// 缩放
    /// </summary>
    public float Scale;


	/// <summary>
	/// Keyed by Id; each Parse rebuilds it from scratch.
	/// </summary>
	private static Dictionary<int, RoleConfig> Dictionary;
    public static readonly string urlKey = "RoleConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, RoleConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    RoleConfig obj=new RoleConfig();
                    obj.Id = int.Parse(xe.GetAttribute("Id"));
                    obj.Name = xe.GetAttribute("Name");
                    // Bomb counts, bomb range and move speed must be whole numbers, so a value
                    // such as 2.5 makes int.Parse throw. Only Scale accepts a fraction.
                    obj.DefaultBombNum = int.Parse(xe.GetAttribute("DefaultBombNum"));
                    obj.MaxBombNum = int.Parse(xe.GetAttribute("MaxBombNum"));
                    obj.DefaultBombRange = int.Parse(xe.GetAttribute("DefaultBombRange"));
                    obj.DefaultMoveSpeed = int.Parse(xe.GetAttribute("DefaultMoveSpeed"));
                    obj.Char = xe.GetAttribute("Char");
                    obj.Part = xe.GetAttribute("Part");
                    obj.Icon = xe.GetAttribute("Icon");
                    obj.Scale = float.Parse(xe.GetAttribute("Scale"));

                    Dictionary.Add(obj.Id, obj);
                }
            }
        }
    }

    public static RoleConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<int, RoleConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region ServerConfig
/// <summary>
/// ServerConfig
/// </summary>
public class ServerConfig
{
    /// <summary>
    /// 主键值
    /// </summary>
    public int Key;

    /// <summary>
    /// res服务器地址
    /// </summary>
    public string res;

    /// <summary>
    /// 下载服务器地址
    /// </summary>
    public string download;

    /// <summary>
    /// 登录服务器地址
    /// </summary>
    public string login;


	/// <summary>
	/// Keyed by Key; ConfigManager.GetServerConfigDic returns this dictionary itself.
	/// </summary>
	private static Dictionary<int, ServerConfig> Dictionary;
    public static readonly string urlKey = "ServerConfig";

    public static void Parse(XmlNode node)
    {
        Dictionary = new Dictionary<int, ServerConfig>();
        if (null != node)
        {
            XmlNodeList xmlchildList = node.ChildNodes;
            if (null != xmlchildList && xmlchildList.Count > 0)
            {
                foreach (XmlElement xe in xmlchildList)
                {
                    ServerConfig obj=new ServerConfig();
                    // Key must parse as an integer and be unique, or the load throws. The three
                    // address columns are stored as written.
                    obj.Key = int.Parse(xe.GetAttribute("Key"));
                    obj.res = xe.GetAttribute("res");
                    obj.download = xe.GetAttribute("download");
                    obj.login = xe.GetAttribute("login");

                    Dictionary.Add(obj.Key, obj);
                }
            }
        }
    }

    public static ServerConfig Get(int id)
    {
        if (Dictionary != null && Dictionary.ContainsKey(id))
        {
            return Dictionary[id];
        }
        return null;
    }

    public static Dictionary<int, ServerConfig> Get()
    {
        return Dictionary;
    }
}
#endregion


#region unsafeconfig
/// <summary>
/// unsafeconfig
/// </summary>
public class unsafeconfig
{
    /// <summary>
    /// Stores each banned word as both key and value. The dictionary is created once and never
    /// cleared, so each Parse adds to the words stored by earlier loads.
    /// </summary>
    public static Dictionary<string, string> UnSafeTextDIC = new Dictionary<string, string>();
    public static readonly string urlKey = "unsafeconfig";

    /// <summary>
    /// Reads the attributes of the given node itself, not its children. Only an attribute called
    /// name is used, and it holds every word separated by '|'.
    /// </summary>
    public static void Parse(XmlNode node)
    {
        if (null != node)
        {
            foreach (XmlAttribute att in node.Attributes)
            {
                if (att.Name.Equals("name"))
                {
                    ParseOne(att.Value);
                }
            }
        }
    }

    static void ParseOne(string text)
    {
        // Empty pieces from doubled or trailing separators are skipped, and repeats are counted
        // but not added again. For example, "ab||cd|ab" stores ab and cd.
        string[] arr= text.Split('|');
        int repeatCount = 0;
        foreach (string str in arr)
        {
            if (!string.IsNullOrEmpty(str))
            {
                if (!UnSafeTextDIC.ContainsKey(str))
                {
                    UnSafeTextDIC.Add(str, str);

                }
                else
                {
                    repeatCount++;
                }
            }

        }

    }

    /// <summary>
    /// Returns false when the text, after every '|' is removed, equals a banned word or contains
    /// one. Null or empty text counts as passing.
    /// </summary>
    public static bool CheckTextSafe(string text)
    {
        // One pass removes every '|', so "a|b" is checked as "ab" and separators cannot split a
        // banned word.
        while (!string.IsNullOrEmpty(text) && text.Contains("|"))
        {
            char[] arrChar = text.ToCharArray();
            List<char> lstTemp = new List<char>();
            foreach (char c in arrChar)
            {
                if (c != '|')
                {
                    lstTemp.Add(c);
                }
            }
            text = new string(lstTemp.ToArray());
        }
        if (!string.IsNullOrEmpty(text))
        {
            if (UnSafeTextDIC.ContainsKey(text))
            {
                return false;
            }
            else
            {
                // Checks every banned word as a substring, so the cost grows with the list size. A
                // word inside a longer text also fails, so a banned "ab" rejects "cabin".
                foreach (string str in UnSafeTextDIC.Values)
                {
                    if (text.Contains(str))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }


}
#endregion
