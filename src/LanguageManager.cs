/*
 * Turns a key into localized text. LanguageConfig.Get finds a config, and reflection reads its
 * string property named after the current SystemLanguage. Arguments are then formatted in, and
 * literal backslash-n pairs become newlines. FilterUILable runs every UILabel on and under a
 * transform, inactive ones included, through this lookup, using each label's current text as the
 * key.
 */
using UnityEngine;
using System.Text;
using System;

public class LanguageManager
{
    public static SystemLanguage currLanguage = SystemLanguage.Chinese;
    /// <summary>
    /// 通过key获取语言
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetLanguage(object key)
    {
        return GetLanguage(key.ToString());
    }
    public static string GetLanguage(string key, params object[] args)
    {
        LanguageConfig config = LanguageConfig.Get(key);
        if (config != null)
        {
            Type type = config.GetType();
            // With Chinese, a property named "Chinese" is read, then "English" if that one is
            // missing; with neither property, or no config, the key itself is returned as the
            // text.
            System.Reflection.PropertyInfo lan = type.GetProperty(currLanguage.ToString());
            if (lan == null)
            {
                lan = type.GetProperty(SystemLanguage.English.ToString());
            }
            if (lan != null)
            {
                key = (string)lan.GetValue(config, null);
            }
        }
        if (args != null && args.Length > 0)
        {
            key = string.Format(key, args);
        }
        return ProgressNewLine(key);
    }

    /// <summary>
    /// 将文本里的"\\n" 转换为"\n"
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string ProgressNewLine(string text)
    {
        StringBuilder sb = new StringBuilder();
        int count = text.Length;
        for (int i = 0; i < count; i++)
        {
            char c = text[i];
            // For example, the characters a, \, n, b become a, newline, b; a lone trailing
            // backslash is copied unchanged.
            if (text[i] == '\\' && i < count - 1 &&text[i + 1] == 'n')
            {
                c = '\n';
                i++;
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 寻找文字进行转化
    /// </summary>
    /// <param name="parent"></param>
    public static void FilterUILable(Transform parent)
    {
        UILabel[] lableArr = parent.GetComponentsInChildren<UILabel>(true);
        foreach (var item in lableArr)
        {
            if (item != null)
            {
                item.text = GetLanguage(item.text);
            }
        }
    }
}
