/*
 * Formats durations and Unix timestamps into display text. Several methods split seconds into
 * units and pass them as arguments to numbered LanguageManager keys, others build zero-padded
 * clock strings, and the timestamp methods turn seconds-since-epoch strings into local DateTimes.
 * It also maps city and country ids to config names or icons and parses comma-separated vectors.
 */
using UnityEngine;
using System;

public class QQMath
{

#region

    /// <summary>
    /// 时间字符转化
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetTime(uint time)
    {
        uint fenZhong = 0;
        uint miao;
        string strTime = "";

        if (time >= 60)
        {
            fenZhong = time / 60;
        }
        time = time % 60;
        miao = time;

        // 125 gives key "187" with 2 and 5, 120 gives "146" with 2, and 45 gives "147" with 45;
        // zero falls to the last branch with 0 and 0.
        if (fenZhong > 0 && miao == 0)
        {
            strTime = LanguageManager.GetLanguage("146", fenZhong);
        }
        else if (fenZhong == 0 && miao > 0)
        {
            strTime = LanguageManager.GetLanguage("147", miao);
        }
        else
        {
            strTime = LanguageManager.GetLanguage("187", fenZhong, miao);
        }
        return strTime;
    }

    /// <summary>
    /// 时间字符转化，精确到小时，专门转化拍卖倒计时
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetChinaTime(int times)
    {
        int hour = 0;
        int fenZhong = 0;
        int miao = 0;
        string str_time = "";

        hour = times / 3600;
        fenZhong = (times - hour * 3600) / 60;
        miao = times - hour * 3600 - fenZhong * 60;
        // 3725 splits into 1, 2 and 5 and uses key "1755"; 125 uses "187" with 2 and 5; anything
        // under a minute uses "147" with the seconds only.
        if (hour > 0)
        {
            str_time = LanguageManager.GetLanguage("1755", hour, fenZhong, miao);
        }
        else
        {
            if (fenZhong > 0)
            {
                str_time = LanguageManager.GetLanguage("187", fenZhong, miao);
            }
            else
            {
                str_time = LanguageManager.GetLanguage("147", miao);
            }
        }
        return str_time;
    }
    public static string GetDefualtTime(int time)
    {
        if (time < 0)
            time = 0;
        string strTime = string.Empty;
        // Hours are not wrapped at 24, so 90061 gives "25:01:01"; "#00" pads to two digits but
        // allows more.
        strTime += (time / 3600).ToString("#00") + ":";
        strTime += (time % 3600 / 60).ToString("#00") + ":";
        strTime += (time % 60).ToString("#00");
        return strTime;
    }

    public static string GetCountTime(uint time)
    {
        string strTime = string.Empty;
        // Minutes are not wrapped into hours; for example, 3725 gives "62:05".
        strTime += (time / 60).ToString("#00") + ":";
        strTime += (time % 60).ToString("#00");
        return strTime;
    }

    /// <summary>
    /// 取彖间的
    /// </summary>
    /// <param name="time"></param>
    public static string GetOldTime(uint time)
    {
        // The thresholds are 2592000 (30 × 86400), 86400, 3600 and 60 seconds, and each reports
        // the whole count of that unit: 7200 gives key "898" with "2". Anything under 60 still
        // reports "897" with "1".
        if (time >= 2592000)
        {
            return LanguageManager.GetLanguage("900", (time / 2592000).ToString());
        }
        if (time >= 86400)
        {
            return LanguageManager.GetLanguage("899", (time / 86400).ToString());
        }
        if (time >= 3600)
        {
            return LanguageManager.GetLanguage("898", (time / 3600).ToString());
        }
        if (time >= 60)
        {
            return LanguageManager.GetLanguage("897", (time / 60).ToString());
        }
        return LanguageManager.GetLanguage("897", "1");
    }

    public static string GetOldTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, giving DateTime ticks of 100 ns
        // each: "60" becomes 600000000 ticks, one minute; a non-numeric string throws.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        dtStart = dtStart.Add(toNow);
        // Under 30 days, the relative wording of GetOldTime(uint) is used; older stamps show
        // month-day and hour:minute, with the year prepended when it differs from the current one.
        if ((DateTime.Now - dtStart).TotalSeconds < 2592000)
        {
            return GetOldTime((uint)(DateTime.Now - dtStart).TotalSeconds);
        }
        if (DateTime.Now.Year == dtStart.Year)
        {
            return dtStart.Month + "-" + dtStart.Day + "  " + dtStart.Hour.ToString("#00") + ":" + dtStart.Minute.ToString("#00");
        }
        else
        {
            return dtStart.Year + "-" + dtStart.Month + "-" + dtStart.Day + "  " + dtStart.Hour.ToString("#00") + ":" + dtStart.Minute.ToString("#00");
        }
    }
	
	
    public static uint GetSysTime(int month, int day, int hour, int min)
    {
        DateTime timeSpent = DateTime.Now;
        
        return (uint)timeSpent.Ticks;
    }
	
	

#endregion

   
    /// <summary>
    /// 语音时间转 string
    /// 格式为 00:00.00
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetSoundTime(int time)
    {
        if (time < 0)
            time = 0;

        string strTime = string.Empty;
        // The value is in hundredths of a second: 12345 gives "02:03.45", that is 2 minutes, 3
        // seconds and 45 hundredths.
        strTime += (time / 6000).ToString("#00") + ":";
        strTime += (time % 6000 / 100).ToString("#00") + ".";
        strTime += (time % 100).ToString("#00");

        return strTime;
    }

    public static string FormatUnixTime(string timeStamp) 
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);

        // Month and day are not zero-padded, so the result has the form year/m/d.
        return dtStart.Add(toNow).Year + "/" + dtStart.Add(toNow).Month + "/" + dtStart.Add(toNow).Day;
    }

    public static string FormatUnix(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        dtStart = dtStart.Add(toNow);
        // Same conversion as GetOldTime(string) without the relative wording; the year appears
        // only when it differs from the current year.
        if (DateTime.Now.Year == dtStart.Year)
        {
            return dtStart.Month + "-" + dtStart.Day + "  " + dtStart.Hour.ToString("#00") + ":" + dtStart.Minute.ToString("#00");
        }
        else
        { 
            return dtStart.Year + "-" + dtStart.Month + "-" + dtStart.Day + "  " + dtStart.Hour.ToString("#00") + ":" + dtStart.Minute.ToString("#00");
        }
    }
    
    /// <summary>
    /// 时间戳转 时分
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static string FormatUnixTimeHourAndMin(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        
        dtStart = dtStart.Add(toNow);
        
        // Only the hour and minute of the local time, each padded to two digits.
        return dtStart.Hour.ToString("#00") + ":" + dtStart.Minute.ToString("#00");
    }

	/// <summary>
	/// 根据ID取得城市	
	/// </summary>
	/// <param name="id">city id</param>
	/// <returns></returns>
	public static string GetCityStr(int id)
	{
        CityConfig config = ConfigManager.Instance.GetCityConfig(id);
        if (config == null)
        {
            // A missing city config returns the fixed string "1819" instead of a name.
            return "1819";
        }
        return config.Name;
	}

	/// <summary>
	/// 根据Id取得国家
	/// </summary>
	/// <param name="id">country id</param>
	/// <returns></returns>
	public static string GetCountryStr(int id)
	{
        CountryConfig config = ConfigManager.Instance.GetCountryConfig(id);
        if(config == null)
        {
            // A missing country config returns a fixed icon name in place of config.Icon.
            return "flag_58";
        }
        return config.Icon;
	}

    public static Vector3 String2Vector3(string str)
    {
        Vector3 v3 = Vector3.zero;
        if (string.IsNullOrEmpty(str))
        {
            return v3;
        }
        string[] subStr = str.Split(',');

        // Missing parts stay zero and extra parts are ignored, so "1,2" gives (1, 2, 0); a
        // non-numeric part throws.
        if (subStr.Length > 0)
        {
            v3.x = float.Parse(subStr[0]);
        }

        if (subStr.Length > 1)
        {
            v3.y = float.Parse(subStr[1]);
        }

        if (subStr.Length > 2)
        {
            v3.z = float.Parse(subStr[2]);
        }

        return v3;
    }
}
