/*
 * Builds resource locations as strings from the streaming-assets folder and from a jar URL into
 * the app data. Each helper joins a type-specific subfolder, the name and usually an extension.
 * GetResPath dispatches on either a type string or an XMLLoaderType value, returning an empty
 * string when no branch applies.
 */
using System;
using UnityEngine;

public class ResUrl
{
    //StramingAssets文件夹
    public readonly static String StreamResPath = Application.streamingAssetsPath;
    public readonly static String RawPath = Application.streamingAssetsPath + "/";

    //绝对文件操作
    public readonly static String FilePath = "Assets/!/assets/";
    /// <summary>
    /// The jar scheme with the "!/assets/" separator addresses files inside an archive, the form
    /// WWW uses for Android packages.
    /// </summary>
    public readonly static String WWWFilePath = "jar:file://" + Application.dataPath + "!/assets/";

    //xml
    public static string GetXMlConfig(string name, XMLLoaderType type = XMLLoaderType.CONFIG)
    {
        if (type == XMLLoaderType.CONFIG) return WWWFilePath + "xml/config/" + name + ".xml";
        else if (type == XMLLoaderType.UNIT) return WWWFilePath + "xml/unit/" + name + ".xml";
        else if (type == XMLLoaderType.SRVCONFIG) return WWWFilePath + "xml/" + name + ".xml";
        // Unknown loader types fall through to an empty string.
        return string.Empty;
    }
    //xml:碰撞器
    public static string GetXmlCollider(string name)
    {
        // Collider XML comes from RawPath, a plain streaming-assets path, not the jar URL.
        string load_path = RawPath + "xml/collider/" + name + ".xml";
        return load_path;
    }

    //***角色：
    public static string GetAvatarPath(string character, string name)
    {
        // An empty character means no subfolder; ("hero", "body") gives WWWFilePath +
        // role/hero/body, with no extension added.
        string folder = !string.IsNullOrEmpty(character) ? character + "/" : string.Empty;
        return WWWFilePath + "role/" + folder + name;
    }

    //***场景地图
    public static string GetMapsPath(string dir, string name)
    {
        string folder = !string.IsNullOrEmpty(dir) ? dir + "/" : string.Empty;
        return WWWFilePath + "maps/" + folder + name + ".assetbundle";
    }

    //****资源类型处理：type 可以支持字符串和枚举2种不同类型。
    public static string GetResPath(string name, object strResType)
    {
        string strResPath = string.Empty;
        // Exact type comparison, so only a string or an XMLLoaderType value selects a branch; any
        // other type yields the empty result.
        if (strResType.GetType() == typeof(string))//字符串处理
        {
            if (strResType == "character")
            {
                if (name == LoaderCharacter.RESCHAELEMENT)
                {
                    strResPath = WWWFilePath + "role/" + name + ".assetbundle";
                }
                else
                {
                    // Other character names get their own folder; name x gives
                    // role/x/x_characterbase.assetbundle.
                    strResPath = WWWFilePath + "role/" + name + "/" + name + "_characterbase.assetbundle";
                }
            }
            else if (strResType == "effect")
            {
                strResPath = WWWFilePath + "effect/" + name + ".assetbundle";
            }
            else if (strResType == "ui")
            {
                strResPath = WWWFilePath + "ui/" + name + ".assetbundle";
            }
            else if (strResType == "scene")
            {
                strResPath = WWWFilePath + "scene/" + name + ".assetbundle";
            }
            else if (strResType == "npc")
            {
                // The npc branch alone uses the .unity3d extension.
                strResPath = WWWFilePath + "npc/" + name + ".unity3d";
            }
            else if (strResType == "datatable")
            {
                // The datatable branch also nests the name as a folder.
                strResPath = WWWFilePath + "datatable/" + name + "/" + name + ".assetbundle";
            }
        }
        else if (strResType.GetType() == typeof(XMLLoaderType))
        {
            strResPath = GetXMlConfig(name, (XMLLoaderType)strResType);
        }
        return strResPath;
    }
}
