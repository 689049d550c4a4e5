/*
 * Static configuration and stored player settings shared across the game. It holds server endpoint
 * values and the current user and room state, and it reads and writes PlayerPrefs for the login
 * fields, per-game keys and the click-to-play setting. It also derives display text such as room
 * titles and shortened nicknames, maps seats for the two-player table type, and classifies the
 * device from the screen aspect ratio.
 */
using UnityEngine;
using System.Text;

public class GameSdkConfig
{
    public const char SEPARAT_CHAR = '\x02';//ASCII 0x02
    public static string LoginSvr_Ip = "login.cardgame.example";
    public static string BaseHome_Url = "http://home.cardgame.example/";
    public static int LoginSvr_Port = 8587;

    //手机信息
    public static string Phone_Info = "0";//手机号码
    //玩家信息
    public static string my_username = string.Empty;//玩家账号
    public static string my_userid = string.Empty;
    public static string my_md5psw = string.Empty;//玩家密码
    //房间信息
    public static int mj_table_type = 0;
    public static int cur_room_id = -1;
    /// <summary>
    /// Preference keys by index: 0 username, 1 password value, 2 rm_pwd flag, 3 game id, 4
    /// click-to-play setting.
    /// </summary>
    private static string[] PrefsCfg_Key = new string[]{
        "MELVOVEX_MJ_UNAME"//0
        ,"MELVOVEX_MJ_UPSW"
        ,"MELVOVEX_MJ_RMPSW"
        ,"MELVOVEX_MJ_GID"
        ,"MELVOVEX_MJ_CLKPAI"
    };
    public static string[] MJGAME_NAME = new string[]{
        "四人麻将"
        ,"二人麻将"        
    };
    public static string[] MJROOM_NAME = new string[]{
        "新手"
        ,"初级"
        ,"中级"
        ,"高级"     
        ,"VIP"
        ,"比赛场"
    };

    public static string GetCurRoomName(int rid)
    {
		cur_room_id = rid;
		// Also updates cur_room_id. Room ids of 100 and above collapse to index 5, and other
		// values outside 0 to 5 get the fixed fallback title, so rid 102 yields the last
		// MJROOM_NAME entry.
		if(cur_room_id>=100)
		{
			cur_room_id = 5;
		}
        if (cur_room_id < 0 || cur_room_id > 5) return "尖子顶 V1.0.7";
        StringBuilder sb = new StringBuilder(30);
        sb.Append("尖子顶-").Append(MJROOM_NAME[cur_room_id]);
        return sb.ToString();
    }

    public static int GetPlayerCount()
    {
        return 3;
    }

    public static int GetDisplaySite(int site)
    {
        //二人麻将时候，c位置坐下来的
        if(mj_table_type==1 && site==1)
        {
           return 2;
        }
        return site;
    }

    /// <summary>
    /// Shortens a nickname by display width. Characters at or above 0x0391 count 2 and others count
    /// 1, and the limit drops from 10 to 8 once more than seven narrow characters are seen. npos
    /// records the first cut point, where width reaches limit plus one, and is not recomputed if
    /// the limit drops later. Example: a 13-letter ASCII name reaches width 9 at its ninth letter,
    /// ends at width 13, exceeds 10, and becomes its first nine letters plus "..".
    /// </summary>
    public static string GetDispSortNick(string nick)
    {
        int LMax = 10;
        int len = nick.Length;
        if (len <= 6) return nick;
        int width = 0, clen = 0,npos=-1;
        for(int i = 0; i < len; i++)
        {
            int v = nick[i];
            if (v >= 0x0391)//中文
            {
                width += 2;
            }
            else
            {
                width++; clen++;
                if (clen > 7)//英文和符号
                {
                    LMax = 8;
                }
            }
            if (width >= LMax+1 && npos == -1)
            {
                npos = i + 1;
            }
        }
        if (width <= LMax+2||npos==-1) return nick;
		return nick.Substring(0,npos) + "..";
    }

    //记住玩家账号密码

    public static void SaveGameKeys(string Gameid, string gkeys)
    { 
        string _key = "MELVOVEX_GKEY_" + Gameid;
        PlayerPrefs.SetString(_key, gkeys);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns null, not an empty string, when nothing was saved for that game id.
    /// </summary>
    public static string GetGameKeys(string Gameid)
    { 
        string _key = "MELVOVEX_GKEY_" + Gameid;
        if (PlayerPrefs.HasKey(_key))
        { 
            return PlayerPrefs.GetString(_key);
        }
        return null;
    }
    public static void SavePlayerInfo(string game_id, string username, int myuserid, string pwd, int rm_pwd)
    {
        my_md5psw = pwd;// pwd is the password's MD5: the plain password is never saved
        my_userid = myuserid.ToString();
        my_username = username;

        PlayerPrefs.SetString(PrefsCfg_Key[0], username);
        PlayerPrefs.SetString(PrefsCfg_Key[1], pwd);
        PlayerPrefs.SetInt(PrefsCfg_Key[2], rm_pwd);
        PlayerPrefs.SetString(PrefsCfg_Key[3], game_id);

        PlayerPrefs.Save();
    }
    /// <summary>
    /// A missing key leaves the caller's ref value untouched, so callers pass their defaults in;
    /// the result is true when username ends up non-empty.
    /// </summary>
    public static bool GetPlayerInfo(ref string game_id, ref string username, ref string pwd, ref int rm_pwd)
    {
        if (PlayerPrefs.HasKey(PrefsCfg_Key[0]))
        {
            username = PlayerPrefs.GetString(PrefsCfg_Key[0]);
        }
        if (PlayerPrefs.HasKey(PrefsCfg_Key[1]))
        {
            pwd = PlayerPrefs.GetString(PrefsCfg_Key[1]);
        }
        if (PlayerPrefs.HasKey(PrefsCfg_Key[2]))
        {
            rm_pwd = PlayerPrefs.GetInt(PrefsCfg_Key[2]);
        }
        if (PlayerPrefs.HasKey(PrefsCfg_Key[3]))
        {
            game_id = PlayerPrefs.GetString(PrefsCfg_Key[3]);
        }
        return username != string.Empty;
    }
    //点击打牌
    public static bool isSClickPutCard = false;
    /// <summary>
    /// With no saved preference, click-to-play defaults to on; the result is also cached in
    /// isSClickPutCard.
    /// </summary>
    public static bool GetSClickPutCard()
    {
        if (PlayerPrefs.HasKey(PrefsCfg_Key[4]))
        {
            isSClickPutCard = (PlayerPrefs.GetInt(PrefsCfg_Key[4]) == 1);
        }
        else
        {
            isSClickPutCard = true;
        }
        return isSClickPutCard;
    }
    public static void SetSClickPutCard(bool clickPutCard)
    {
        isSClickPutCard = clickPutCard;
        int prefValue = 0;
        if (clickPutCard) prefValue = 1;
        PlayerPrefs.SetInt(PrefsCfg_Key[4], prefValue);
    }
    //手机类型
    public enum MobileType { iPad = 1, iPhone4, iPhone5_android };
    public static MobileType m_mobileType = MobileType.iPhone4;
    /// <summary>
    /// Recomputes the device type from the current screen before comparing.
    /// </summary>
    public static bool isPad()
    {
        GetMobileType();
        return m_mobileType == MobileType.iPad;
    }
    public static MobileType GetMobileType()
    {
        // Examples: 1024x768 gives 1.33 and is iPad, 1920x1080 gives 1.78 and is iPhone5_android,
        // and 960x640 gives 1.5 and is iPhone4. A ratio matching none of these, such as 2.0, keeps
        // the previous m_mobileType.
        float xy = (float)(Screen.width) / (float)(Screen.height);
        if (xy < 1.43f) //iPad
        {
            m_mobileType = MobileType.iPad;
        }
        else if (Mathf.Abs(xy - 1.77f) < 0.1f)
        {
            m_mobileType = MobileType.iPhone5_android;
        }
        else if (Mathf.Abs(xy - 1.5f) < 0.1f)
        {
            m_mobileType = MobileType.iPhone4;
        }
        return m_mobileType;
    }
}
