/*
 * Parses small XML tables written inline and checks what the config classes return from them: rows
 * looked up by integer or string key, the banned-word check, and language strings with their
 * fallbacks. Root gives each Parse the <Config> element that holds the rows.
 */
using System.Xml;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    static XmlNode Root(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc.SelectSingleNode("Config");
    }

    [Fact]
    public void Tables_ParseRowsByTheirKeys()
    {
        RoleConfig.Parse(Root("<Config><r Id=\"101\" Name=\"a\" DefaultBombNum=\"1\" MaxBombNum=\"3\" DefaultBombRange=\"2\" DefaultMoveSpeed=\"4\" Char=\"c\" Part=\"p\" Icon=\"101\" Scale=\"1.5\"/></Config>"));
        GameConfig.Parse(Root("<Config><r Name=\"NoticeLevel\" Config=\"1\"/></Config>"));
        Assert.Equal(1.5f, RoleConfig.Get(101).Scale);
        Assert.Equal(3, RoleConfig.Get(101).MaxBombNum);
        // An id with no row gives null rather than throwing.
        Assert.Null(RoleConfig.Get(102));
        Assert.Equal("1", GameConfig.Get("NoticeLevel").Config);
    }

    [Fact]
    public void Unsafeconfig_RejectsBannedWordsEvenSplitBySeparators()
    {
        // Words are separated by '|'. The list has an empty piece and a duplicate, and neither
        // breaks parsing.
        unsafeconfig.Parse(Root("<Config name=\"禁词甲||禁乙|禁词甲\"/>"));
        Assert.False(unsafeconfig.CheckTextSafe("禁词甲"));
        Assert.False(unsafeconfig.CheckTextSafe("大禁乙熊"));
        // A '|' inside the checked text is still caught, so a separator cannot be used to split a
        // banned word.
        Assert.False(unsafeconfig.CheckTextSafe("禁|词甲"));
        Assert.True(unsafeconfig.CheckTextSafe("好人"));
        Assert.True(unsafeconfig.CheckTextSafe(""));
    }

    [Fact]
    public void LanguageManager_FallsBackToEnglishThenToTheKey()
    {
        // The C# literal "\\n" puts a backslash and an n into the XML. The expected "\n" shows
        // that GetLanguage turns it into a real newline, and it fills {0} from its arguments.
        LanguageConfig.Parse(Root("<Config><r Key=\"k1\" Chinese=\"你好{0}\\n\" English=\"hello\"/></Config>"));
        SystemLanguage was = LanguageManager.currLanguage;
        try
        {
            Assert.Equal("你好7\n", LanguageManager.GetLanguage("k1", 7));
            // A language with no column of its own falls back to English. A key with no row
            // returns the key itself.
            LanguageManager.currLanguage = SystemLanguage.Afrikaans;
            Assert.Equal("hello", LanguageManager.GetLanguage("k1"));
            Assert.Equal("no-key", LanguageManager.GetLanguage("no-key"));
        }
        finally
        {
            // currLanguage is static, so the finally block restores it for the other tests.
            LanguageManager.currLanguage = was;
        }
    }
}
