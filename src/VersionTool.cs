/*
 * Compares the installed version with a version string fetched from an address held in GameConfig,
 * and shows a download prompt when the installed one is older. H_RequestVersion runs as a
 * coroutine. It fetches the text and passes it to CheckVersion, which also sets isForced as a side
 * effect. The prompt is then shown with that flag, or the OK callback runs. A network error goes
 * to onCheckVersionFail instead.
 */
using UnityEngine;
using System.Collections;
using System;

public class VersionTool
{

    static VersionTool instance;

    UnityEngine.Events.UnityAction onCheckVersionOK;
    public UnityEngine.Events.UnityAction onCheckVersionFail;
    private bool isForced=false;

    public static VersionTool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new VersionTool();
            }
            return instance;
        }
    }

    /// <summary>
    /// Packs major.minor.patch into one integer, so "1.2.3" becomes 1002003, and each part must
    /// stay below 1000 for the order to hold. isForced becomes true when the server's minor number
    /// exceeds the local one, so local 1.2.5 against server 1.3.0 is forced. A string without
    /// exactly three parts returns false and leaves isForced unchanged.
    /// </summary>
    public bool CheckVersion(string version)
	{
		string[] local = MainEntry.VERSION.Split('.');
		string[] net = version.Split('.');
		if(local.Length!=3 || net.Length!=3)
			return false;

		int localversion = 0;
		int netversion = 0;



        localversion = int.Parse(local[0])*1000000+int.Parse(local[1])*1000+int.Parse(local[2]);
        netversion = int.Parse(net[0])*1000000+int.Parse(net[1])*1000+int.Parse(net[2]);
        isForced = int.Parse(net[1]) > int.Parse(local[1]);
		return localversion >= netversion;
	}

	void DownNewVersion()
	{
		Application.OpenURL(ConfigManager.Instance.GetGameConfig("APPLICATION_DOWNLOAD_URL_ANDROID").Config);
	}

	public IEnumerator H_RequestVersion()
	{
        Debuger.Log("H_RequestVersion");
        // Appending the current milliseconds makes every request URL different, so an earlier
        // cached reply is not reused.
        string nowTime = DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString();
        string severurl = ConfigManager.Instance.GetGameConfig("APPLICATION_DOWNLOAD_VERSION_ANDROID").Config + "?" + nowTime;
		WWW www=new WWW (severurl);
		yield return www;
		if (www.error == null && www.text != null) 
		{
            Debuger.Log(www.text);
			string version=www.text;
			if(!CheckVersion(version))
			{
                string content = LanguageManager.GetLanguage("158");
                VersionBoxOpen(isForced, content);
            }
            else
			{
                Debuger.Log("版本验证正确！" + MainEntry.VERSION);
                if (onCheckVersionOK != null)
				{
                    onCheckVersionOK();
				}
			}
		}
        else
        {
            if (onCheckVersionFail!=null)
            {
                onCheckVersionFail();
            }
            Debuger.LogWarning(www.error);
		}
	}

	public void VersionBoxOpen(bool _isForced,string content)
	{
        Singleton<AlertMgr>.Instance.ShowDownLoadNewVersion(content, new AlertCallBack.CallBack(DownNewVersion), _isForced);
    }
}
