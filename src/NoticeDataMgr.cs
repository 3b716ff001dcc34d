/*
 * Fetches game notices from a configured address and decides which to show. NoticeSetUp reads the
 * notice level and base address from GameConfig. When the level is positive, it fetches a version
 * file and downloads the language-specific XML only if that version differs from the stored one;
 * otherwise it reuses a Base64 copy kept in PlayerPrefs. The parsed texts set NoticText,
 * FirstNoticText and m_curStep, which NoticePanel reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NoticeDataMgr : Singleton<NoticeDataMgr> {

    private string _noticeUrl = string.Empty;
    public string NoticeUrl
    {
        get
        {
            // Appending the current time in milliseconds as a query string makes each request URL
            // different.
            string ticks = System.DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString();
            return _noticeUrl + "?" + ticks;
        }
    }

    private string _noticeVersionUrl = string.Empty;
    public string NoticeVersionUrl
    {
        get
        {
            string ticks = System.DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString();
            return _noticeVersionUrl + "?" + ticks;
        }
    }

    public int NoticeLevel = 0;

    void InitNoticeUrl()
    {
        NoticeLevel = 0;
        _noticeUrl = string.Empty;
        if (GameConfig.Get("NoticeLevel") != null)  
        {
            // int.Parse throws if the configured value is not a whole number.
            NoticeLevel = int.Parse( GameConfig.Get("NoticeLevel").Config);
            string ticks = System.DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString();

            if (GameConfig.Get("NoticeUrl_ANDROID") != null)
            {                
                  _noticeVersionUrl = GameConfig.Get("NoticeUrl_ANDROID").Config + "/Version.txt";
                _noticeUrl = GameConfig.Get("NoticeUrl_ANDROID").Config + "/" + LanguageManager.currLanguage.ToString() + ".xml";
            }
        }
    }


    /// <summary>
    /// Text 0 is the regular notice, shown only to returning players and only when its MD5 differs
    /// from the stored one; the new MD5 is then stored, so each version appears once. Text 1, when
    /// present, sets step 1, so the first notice is shown first, and NoticePanel moves on to step 2
    /// when NoticText is set.
    /// </summary>
    private void CheckNotice()
    {
        if (NoticeLevel > 0)
        {
            if (_noticeUrl.Length > 0)
            {
                MainEntry.Instance.StartCoroutine( LoadingNotice(false,delegate
                {
                    string md5 = null;
                    NoticText = string.Empty;
                    FirstNoticText = string.Empty;
                    m_curStep = 0;
                    if (NoticeConfig.GetText(0) != null && NoticeConfig.GetText(0).Length>0)
                    {
                        if (!LocalDataManager.IsFirstGame)
                        {
                            md5 = SecretInfo.ToMd5(NoticeConfig.GetText(0));
                            if (!PlayerPrefs.GetString("NoticeMd5", string.Empty).Equals(md5))
                            {
                                NoticText = NoticeConfig.GetText(0);
                                NoticText = Singleton <NoticeDataMgr>.Instance.NoticText.Replace("\\n", "\n");
                                m_curStep = 2;
                                if (md5 != null)
                                {
                                    PlayerPrefs.SetString("NoticeMd5", md5);
                                }
                            }
                        }
                    }

                    if (NoticeConfig.GetText(1) != null && NoticeConfig.GetText(1).Length > 0)
                    {
                        FirstNoticText = NoticeConfig.GetText(1);
                        FirstNoticText = Singleton<NoticeDataMgr>.Instance.FirstNoticText.Replace("\\n", "\n");
                        m_curStep = 1;
                    }

                    if (m_curStep > 0)
                    {
                        Singleton<UIManager>.Instance.ShowUI(UIPanelName.Notice);
                    }
                }));
            }
        }
    }


    /// <summary>
    /// With force false, downloads the version file, then downloads the notice XML only if the
    /// version is empty or new, caching both; a matching version reads the cached XML instead. With
    /// force true, the XML is always fetched and nothing is cached. ok runs only after non-empty
    /// text has been parsed.
    /// </summary>
    public IEnumerator LoadingNotice(bool force, Action ok = null)
    {

        string version = string.Empty;
        string text = string.Empty;
        string error = null;
        if (!force)
        {
            WWW www = new WWW(NoticeVersionUrl);
            yield return www;
            if (www.error == null && !string.IsNullOrEmpty(www.text))
            {
                version = www.text;
            }
            if (version.Length == 0 || !version.Equals(PlayerPrefs.GetString("NoticeVersion", string.Empty)))
            {
                 www = new WWW(Singleton<NoticeDataMgr>.Instance.NoticeUrl);
                yield return www;
                if (www.error == null && !string.IsNullOrEmpty(www.text))
                {
                    text = www.text;
                    // The version and text are stored only after a successful download, so a
                    // failed fetch tries again next time.
                    PlayerPrefs.SetString("NoticeVersion", version);
                    PlayerPrefs.SetString("NoticeXml", SecretInfo.ToBase64(text));
                }
            }
            else
            {
                text = SecretInfo.FromBase64(PlayerPrefs.GetString("NoticeXml", string.Empty));
            }
        }
        else
        {
            WWW www = new WWW(Singleton<NoticeDataMgr>.Instance.NoticeUrl);
            yield return www;
            error = www.error;
            text = www.text;
        }
        if (error == null && !string.IsNullOrEmpty(text))
        {
            NoticeConfig.Parse(text);
            if (ok != null)
            {
                ok();
            } 
        }
    }

    public string NoticText = string.Empty;
    public string FirstNoticText = string.Empty;
    /// <summary>
    /// 1 shows FirstNoticText and 2 shows NoticText; CheckNotice sets 0 when there is nothing to
    /// show.
    /// </summary>
    public int m_curStep = 1;

    public void NoticeSetUp()
    {
        InitNoticeUrl();
        CheckNotice();
    }
}
