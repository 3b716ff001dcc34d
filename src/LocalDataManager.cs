/*
 * Caches player settings and account data in static fields backed by Unity PlayerPrefs. Init must
 * run first; it loads each cached value from its key, using a default when the key is missing.
 * After that, getters read the cached field and setters update the field and write the key back.
 * Only some setters call PlayerPrefs.Save at once; the rest depend on a later save, such as the
 * one after login. The talk setting, week rank and a few flags skip the cache and read PlayerPrefs
 * directly, and saved accounts are kept as one escaped string.
 */
using UnityEngine;
using System.Text;
using System;

public class LocalDataManager
{
	private const string IDKey = "ID";
	private const string PlayerNameKey = "PlayerName";
    private const string PlayerAccountKey = "PlayerAccount";
    private const string PlayerAccountListKey = "PlayerAccountList";
	private const string PasswordKey = "Password";
	private const string IsSoundONKey = "IsSoundON";
	private const string IsMusicONKey = "IsMusicON";
	private const string BallQualityKey = "BallQuality";
    private const string ServerName = "Server";
	private const string Attention = "Attention";
	private const string Fans = "Fans";
	private const string Enemy = "Enemy";
	private const string Praise = "Praise";
    private const string QRSharePic = "QRSharePic";
	private const string BTN_SCALE = "btnScale";
	private const string BTN_IS_RIGHT = "btnIsRight";
    private const string Carrer_Id = "carrerId";

    public const string TalkKey = "TalkON";

    private static int attentionNum = 0;
    private static int fansNum = 0;
    private static int enemyNum = 0;
    private static int praiseNum = 0;
    private static int server = 0;
    private static ulong id = 0;
    private static int carrerId = 0;
    private static string playerName;
    private static string playerpassword;
    private static bool isSoundON;
    private static bool isMusicON;
    private static int ballQuality;
	private static float btnScale;
	private static bool btnIsRight;
	
    private static string playerAccount = string.Empty;
    public static void Init()
    {
        // PlayerPrefs has no ulong type, so the ID is stored as a decimal string and parsed here,
        // falling back to "0" when absent.
        id = ulong.Parse(PlayerPrefs.GetString(IDKey, "0"));
        playerAccount = PlayerPrefs.GetString(PlayerAccountKey, string.Empty);
		playerpassword = PlayerPrefs.GetString(PasswordKey, string.Empty);
        playerName = PlayerPrefs.GetString(PlayerNameKey,string.Empty);
		// Sound and music default to on (1); any stored value above zero counts as on.
		isSoundON = (PlayerPrefs.GetInt(IsSoundONKey,1) > 0) ? true:false;
		isMusicON = (PlayerPrefs.GetInt(IsMusicONKey,1)>0) ? true:false;
        ballQuality = PlayerPrefs.GetInt(BallQualityKey,1);

        server = PlayerPrefs.GetInt(ServerName,0);

        attentionNum = PlayerPrefs.GetInt(Attention, 0);
        fansNum = PlayerPrefs.GetInt(Fans, 0);
        enemyNum = PlayerPrefs.GetInt(Enemy, 0);
        praiseNum = PlayerPrefs.GetInt(Praise, 0);
        carrerId = PlayerPrefs.GetInt(Carrer_Id, 0);
        // Off Android, anti-aliasing follows ball quality: quality 0 turns it off, 1 gives 4x and
        // 2 gives 8x.
        if (Application.platform != RuntimePlatform.Android)
        {
            QualitySettings.antiAliasing = (BallQuality)*4;
        }

		// When no name is stored, LoginPanel.GetName() fills the cached field only and is not
		// written to PlayerPrefs.
		if(playerName.Length == 0)
		{
			playerName = LoginPanel.GetName();
		}
		btnScale = PlayerPrefs.GetFloat(BTN_SCALE,1.0f);
		if(PlayerPrefs.GetInt(BTN_IS_RIGHT,1) > 0) { btnIsRight = true; }
		else{ btnIsRight = false; }
    }

    public static int AttentionNum
    {
        get
        {
            return attentionNum;
        }
        set
        {
            attentionNum = value;
            PlayerPrefs.SetInt(Attention, attentionNum);
        }
    }
    public static int FansNum
    {
        get
        {
            return fansNum;
        }
        set
        {
            fansNum = value;
            PlayerPrefs.SetInt(Fans, fansNum);
        }
    }
    public static int EnemyNum
    {
        get
        {
            return enemyNum;
        }
        set
        {
            enemyNum = value;
            PlayerPrefs.SetInt(Enemy, enemyNum);
        }
    }
    public static int PraiseNum
    {
        get
        {
            return praiseNum;
        }
        set
        {
            praiseNum = value;
            PlayerPrefs.SetInt(Praise, praiseNum);
        }
    }
    /// <summary>
    /// This stays true until a name is stored under PlayerNameKey. The PlayerName setter ignores
    /// null or empty values, so only a real name ends it.
    /// </summary>
    public static bool IsFirstGame
	{
		get
		{
			return !PlayerPrefs.HasKey(PlayerNameKey); 
		}
	}

    public static int Server
    {
        get
        {
            return server;
        }
        set
        {
            server = value;
            PlayerPrefs.SetInt(ServerName, server);
        }
    }

	public static ulong ID
	{
		get
		{
			return id;
		}
		set
		{
            id = value;
            PlayerPrefs.SetString(IDKey, id.ToString());
		}
	}

    public static int CarrerId
    {
        get
        {
            return carrerId;
        }
        set
        {
            carrerId = value;
            PlayerPrefs.SetInt(Carrer_Id, carrerId);
            PlayerPrefs.Save();
        }
    }

	public static string PlayerName
	{
		get
		{
			return playerName;
		}
		set
		{
            if (!string.IsNullOrEmpty(value))
            {
                playerName = value;
                PlayerPrefs.SetString(PlayerNameKey, playerName);
                PlayerPrefs.Save();
            }
		}
    }

    public static string PlayerAccount
    {
        get
        {
            return playerAccount;
        }
        set
        {
            playerAccount = value;
            PlayerPrefs.SetString(PlayerAccountKey, playerAccount);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Saved accounts form one string of id,account,password entries joined by ':' and
    /// percent-escaped as a whole. An empty store returns an empty array.
    /// </summary>
    public static string[] GetAccountList()
    {
        var str = Uri.UnescapeDataString(PlayerPrefs.GetString(PlayerAccountListKey, string.Empty));
        if (str.Length == 0)
        {
            return new string[0];
        }
        return str.Split(':');
    }

    /// <summary>
    /// Only non-empty accounts are saved. Entries are matched on the id followed by a comma, so id
    /// 7 matches "7,bob,x" but not "17,bob,x".
    /// </summary>
    public static void AddAccount(string id,string account, string pass)
    {
        if (!string.IsNullOrEmpty(account))
        {
            var add = accountBuild(id,account, pass);
            var idCom = id + ',';
            var str = Uri.UnescapeDataString(PlayerPrefs.GetString(PlayerAccountListKey, string.Empty));
            if (!Array.Exists(str.Split(':'), s => s.StartsWith(idCom)))
            {
                // A new id is appended after a ':' separator, or stored on its own when the list
                // is empty.
                if (str.Length > 0)
                {
                    PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(str + ':' + add));    
                }
                else
                {
                    PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(add));
                }
            }
            else
            {
                // The existing entry for this id is replaced in place, so the list keeps its
                // order.
                var strlst = str.Split(':');
                foreach (var s in strlst)
                {
                    if (s.StartsWith(idCom))
                    {
                        str = string.Join(":", Array.ConvertAll(strlst, e => e == s ? add : e));
                        PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(str));
                        break;
                    }
                }
            }
        }
    }

    static string accountBuild( string id, string account, string pass)
    {
        return id + ',' + account + ',' + pass;

    }
	
	public static string PlayerPassword
	{
		get
		{
			return playerpassword;
		}
		set
		{
			playerpassword = value;
			PlayerPrefs.SetString(PasswordKey,playerpassword);
		}
	}
	
	
	public static bool IsSoundON
	{
		get
		{
			return isSoundON;
		}
		set
		{
			isSoundON = value;
			PlayerPrefs.SetInt(IsSoundONKey, (isSoundON)? 1:0 );
		}
	}
	
	public static bool IsMusicON
	{
		get
		{
			return isMusicON;
		}
		set
		{
			isMusicON = value;
			PlayerPrefs.SetInt(IsMusicONKey, (isMusicON)? 1:0 );
		}
	}
    /// <summary>
    /// 是否允许讲话
    /// </summary>
    public static bool IsTalkON
    {
        get
        {
            // A stored 1 means on and 0 means off. A 2, which is also the default when unset,
            // means on only while the device is reachable through a local area network.
            return PlayerPrefs.GetInt(TalkKey, 2) == 1 || (PlayerPrefs.GetInt(TalkKey, 2) == 2 && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
        }
        set
        {
            Debuger.Log("Set IsTalkON: " + value);
            // This setter writes only 0 or 1; the automatic mode 2 can be chosen only through
            // SetTalk.
            PlayerPrefs.SetInt(TalkKey, value ? 1 : 0);
        }
    }

    public static void SetTalk(int key)
    {
        // Out-of-range keys are clamped, so -1 becomes 0 and 5 becomes 2.
        key = Mathf.Clamp(key, 0, 2);
        Debuger.Log("SetTalk:" + key);
        PlayerPrefs.SetInt(TalkKey, key);
    }

    public static int BallQuality
    {
        get
        {
           return ballQuality;
        }
        set
        {
            ballQuality = value;
            if (Application.platform != RuntimePlatform.Android)
            {
                // Applied right away, with the same Android exclusion as in Init.
                QualitySettings.antiAliasing = (value)*4;
            }
            PlayerPrefs.SetInt(BallQualityKey, ballQuality);
        }
    }

    public static int MyWeekRank
    {
        get
        {
            // No cached field here: every get and set goes straight to PlayerPrefs, with a default
            // of 0.
            return PlayerPrefs.GetInt("MyWeekRank", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MyWeekRank", value);
        }
    }

    public static int QRSharePicNum
    {
        // Defaults to 1 when never set.
        get { return PlayerPrefs.GetInt(QRSharePic, 1); }
        set { PlayerPrefs.SetInt(QRSharePic, value); }
    }

	public static float BtnScale
	{
		get {
			return btnScale;
		}
		set{
			btnScale = value;
			PlayerPrefs.SetFloat(BTN_SCALE,btnScale);
		}
	}

	public static bool BtnIsRight
	{
		get {
			return btnIsRight;
		}
		set{
			btnIsRight = value;
			PlayerPrefs.SetInt(BTN_IS_RIGHT,value ? 1 : 0);
		}
	}


	public static bool FlashHowShow
	{
		get
		{
			// Reading this has a side effect. The first read returns true and stores the flag, so
			// every later read returns false.
			bool result = PlayerPrefs.GetInt("FlashHowShow",0) == 0;
			PlayerPrefs.SetInt("FlashHowShow", 1);
			return result;
		}
	}

	
}
