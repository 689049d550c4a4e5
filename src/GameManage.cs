/*
 * Runs the client side of a three-seat card table in Unity. It holds session state in static
 * fields that it shares with the network client. It turns server message strings into UI, card and
 * sound updates through PokerManager, GameNpc, UIManage and GameClock, and sends short command
 * strings back through m_GameClient. Code anywhere can set the static GameState; Update then
 * passes any value other than Wait to CheckLoginState once. Update also runs a 30-second login
 * timeout and, once t_check_net is set, a once-per-second reachability check that can call
 * ResumeConnect. Progress is tracked by gamescene_type and gamestart_state, and leaving a room
 * goes through LogoutGameRoom and ExitGameTable.
 */
using System.Collections.Generic;
using UnityEngine;

using PeldaVio;
using PeldaVio.Comm;
using PeldaVio.JzdClient;

/// <summary>
/// Awake stores the scene instance in the static instance field that getInstance returns. Most
/// session fields are static, so static members such as tobeReConnect, InitHhmjGameClient and
/// LoginToGameRoom can read and change them without an instance.
/// </summary>
public class GameManage : MonoBehaviour {
    /// <summary>
    /// Values are numbered from 1 in declaration order (LoginHallFail 1 … EnterGame 10, ExitGame
    /// 11, WaitReady 12, Ready 13, CheckRooming 14, Wait 15 … ExitRoom 22). CheckLoginState clears
    /// the login timeout by the numeric range 1–10, and OnShowMessageBox compares MssageBoxActType
    /// with these integers. Reordering or inserting members therefore changes behaviour.
    /// </summary>
    public enum GameStateType
    {
        LoginHallFail = 1,
        LoginRoomFail,
        LoginRoomSuccess,
        ReConnectFail,
        PaiDui,
        GameStart,
        GameEnd,
        Disconnection,
        LoginHallSuccess,
        EnterGame,
        ExitGame,
        WaitReady,
        Ready,
        CheckRooming,
        Wait,
        ShowMessageBox,
        GameContinue,
        Reg_ing,
        Reg_ok,
        Reg_fail,
        Reg_quname,
        ExitRoom
    }
    public const int GameID = 2;
    public const int VER = 1;
    /// <summary>
    /// Number of seconds given to the countdown when the z_jiaofen buttons are shown, and the
    /// default length of the gChuaiDizhu button countdown.
    /// </summary>
    private const int KeepLiveTime = 15;
    public string Userid;
    public string UserPwd;
    public static string RecRoomInfo;
    public static List<string[]> RoomListInfo;
    public static string GameClientMsg;
    //data
    public static int DisconnectionType = -1;
    public static string MessageBoxText = string.Empty;
    /// <summary>
    /// -1 means no message box is pending; tobeReConnect requires -1. Code sets it to 0 while a
    /// confirm box is up, and OnShowMessageBox reads it as the action to run when the box closes.
    /// </summary>
    public static int MssageBoxActType = -1;
    /// <summary>
    /// 1 while a reconnect is in progress. SetPlayer_Ready and RecountComm clear the table first
    /// when it is 1, and ExitGameTable skips seat clearing when it is not 0.
    /// </summary>
    public static int isReconnectGame = 0;
    //game comm
    public static PeldaVio.Comm.GameClient m_GameClient = null;
    /// <summary>
    /// Assigned from m_GameClient.hall_userinfo in InitHhmjGameClient, so it is null until a client
    /// exists. The code uses index 0 for pxie, 3 for the login type, 4 for sex, 5 for level, 6 for
    /// money and 8 for ticket.
    /// </summary>
    public static int[] hall_userinfo = null; // userid,pid,connstate,login_type,sex,level,ticket,table_id,money,money_type
    /// <summary>
    /// 0 between games, 1 after the GameStart state or RecountComm. Player_Exit, Player_Ready,
    /// SetPlayerReadyState, backToLobby and the home button only act fully while it is 0.
    /// </summary>
    public static int gamestart_state = 0;
    public static int gamescene_type = 0; //0 none, 1 hall, 2 room, 3 table
    /// <summary>
    /// 0 means no timeout is armed. 1 or 2 names the login stage, and LoginTimeOut only acts when
    /// this value equals gamescene_type + 1.
    /// </summary>
    public static int login_timeout_type = 0;
    /// <summary>
    /// Time.time when the timeout was armed; Update fires LoginTimeOut once more than 30 seconds
    /// have passed since then.
    /// </summary>
    public static float login_timeout_time = 0;
    //client set
    public static int CurrentPaiDuiNum = 0;
    /// <summary>
    /// Countdown length that OnShowMessageBox uses for the start button when the action is Ready.
    /// </summary>
    public static int CurrentdTime = 0;

    public static byte socketState = 0;
    public static MyInifo MyGameInfo = new MyInifo();
    /// <summary>
    /// Polled by Update every frame. Any value other than Wait is handled once by CheckLoginState,
    /// which sets it back to Wait before reacting.
    /// </summary>
    public static GameManage.GameStateType GameState;
    /// <summary>
    /// Returns true only when the reachability recorded at room login (use_net_state) was not
    /// ReachableViaLocalAreaNetwork and the current reachability is. Example: the player logged in
    /// on a carrier network and LAN/Wi-Fi has since become available.
    /// </summary>
    bool checkWifiNetToUse()
    {
        if ((use_net_state != NetworkReachability.ReachableViaLocalAreaNetwork)
            && (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Sets GameState to PaiDui before sending "E", so the next Update shows the queue or
    /// table-matching notice through CheckLoginState.
    /// </summary>
    public void SendStartMessage()
    {
        GameState = GameStateType.PaiDui;
        m_GameClient.sendDataToGameClient("E");//startgame
    }
    /// <summary>
    /// Shows the switching notice, then closes the current connection with do_closeConnect(0).
    /// </summary>
    public void ChangeNetWork()
    {
        SetNotifyMessage("正在切换到无线网络重新连接游戏...");
        m_GameClient.do_closeConnect(0);
    }
    /// <summary>
    /// When checkWifiNetToUse is true, the start is deferred to a message box: the first callback
    /// switches network and the second sends the start anyway. Otherwise the start message is sent
    /// at once.
    /// </summary>
    void ClickStartButton()
    {
        if (checkWifiNetToUse())
        {
            UIMsgBox.ShowMsxBox("检测到有无线网络可以用，是否用无线网络重新连接进入游戏？",
                ChangeNetWork, SendStartMessage);
        }
        else
        {
            SendStartMessage();
        }
    }
    /// <summary>
    /// Clears the result display, all card UI and the desk before marking the table scene (3) and
    /// starting. The phone-info panel is forced on afterwards, so pressPhoneInfo runs with
    /// isShowPhoneInfo true.
    /// </summary>
    void EnterDesk()
    {
        DebugMsg("按了开始");
        GameText.getIntance().JieSuanOver();
        PokerManager.ClearAllCardUI();
        clearDesk();
        UIManage uimanage = UIManage.getInstance();
        uimanage.RenWuTip.text = string.Empty;
        uimanage.HiddenStartBtnPanel();
        gamescene_type = 3;
        ClickStartButton();

        PokerManager.canshow_dipai = false;
        PokerManager.isShowPhoneInfo = true;//在开始的时候始终显示手机信息 判断有没有配过桌是在pressPhoneInfo 里面的
        PokerManager.getIntence().pressPhoneInfo();
    }
    /// <summary>
    /// ClearGameTable runs before ClickStartButton on purpose. ClearGameTable sets GameState to
    /// Wait, so calling it after the start would overwrite the PaiDui state that SendStartMessage
    /// sets.
    /// </summary>
    void SendReady()
    {
        ClearGameTable();
        gamescene_type = 3;
        PokerManager.canshow_dipai = false;
        ClickStartButton();
        PokerManager.ClearAllCardUI();
        GameText.getIntance().CancerScore();
        PokerManager.isShowPhoneInfo = true;//在开始的时候始终显示手机信息 判断有没有配过桌是在pressPhoneInfo 里面的
        PokerManager.getIntence().pressPhoneInfo();
    }
    /// <summary>
    /// Resets gamestart_state and the table-side UI and marks GameState Wait. Poker and NPC data
    /// are reset only when myddzpanel is active.
    /// </summary>
    void ClearGameTable()
    {
        gamestart_state = 0;
        UIManage uimanage = UIManage.getInstance();
        if (uimanage.RenWuTip != null)
            uimanage.RenWuTip.text = string.Empty;
        uimanage.HiddenStartBtnPanel();
        uimanage.SetUnAutoControl();
        uimanage.CloseFunToolsBtn(true);
        GameState = GameStateType.Wait;
        if (myddzpanel.activeSelf)
            ClearDdzData();
    }
    /// <summary>
    /// Any exception from either reset is swallowed. If PokerManager throws, the GameNpc reset is
    /// skipped without notice.
    /// </summary>
    public void ClearDdzData()
    {
        try
        {
            PokerManager.getIntence().ReSetAllData();
            GameNpc.getIntance().reSetHero();
        }
        catch  { }
    }
    void ChangeDesk()
    {
        EnterDesk();
    }
    /// <summary>
    /// Called from Update on Escape or Home. Android and every platform other than IPhonePlayer
    /// show a confirm box whose first callback is ExitApp. On iPhone the method returns without any
    /// action.
    /// </summary>
    void ClickExitGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            UIMsgBox.ShowMsxBox(UIManage.instance.GameStringTip[1], ExitApp, null);
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return;
            }
            UIMsgBox.ShowMsxBox(UIManage.instance.GameStringTip[1], ExitApp, null);
        }
    }
    /// <summary>
    /// Calls the page JavaScript function zx_closewindows through Application.ExternalCall.
    /// </summary>
    void WebClose()
    {
        Application.ExternalCall("zx_closewindows");
    }
    /// <summary>
    /// Restores sound volume to 1, because the sound menu toggle may have set NGUITools.soundVolume
    /// to 0.
    /// </summary>
    void OnApplicationQuit()
    {
        
        NGUITools.soundVolume = 1;
    }
    /// <summary>
    /// Closes the connection when a client exists, restores volume and quits. OnShowMessageBox
    /// reaches it through ErrClientVersion.
    /// </summary>
    public static void ExitApp()
    {
        if (m_GameClient != null)
        {
            m_GameClient.do_closeConnect(0);
        }
        NGUITools.soundVolume = 1;
        Application.Quit();
    }
    /// <summary>
    /// Takes the last entry of resoList (filled by InitGameApp, which must have run and returned at
    /// least one entry) and crops it to the requested width/height ratio. Example: for 1920x1200
    /// and a ratio of 1.7778, 1.6 is below the ratio, so the height becomes (int)(1920/1.7778) =
    /// 1080. For 2560x1080 (2.37), the width becomes (int)(1080*1.7778) = 1920. An exact ratio
    /// match is returned unchanged.
    /// </summary>
    private Resolution GetMaxResolution(float WAndHRate)//求最大分辨率
    {
        int lastIndex = resoList.Length - 1;
        Resolution Mreso = new Resolution();
        Mreso.width = resoList[lastIndex].width;
        Mreso.height = resoList[lastIndex].height;
        float currentPercentage = (float)Mreso.width / Mreso.height;
        if (currentPercentage != WAndHRate)
        {
            if (currentPercentage < WAndHRate)
            {
                Mreso.height = (int)(Mreso.width / WAndHRate);
            }
            else Mreso.width = (int)(Mreso.height * WAndHRate);

        }
        return Mreso;
    }
    public static void DebugMsg(string msg)
    {
    }
    public void showPhoneRenwu(string type)
    {
        PokerManager.getIntence().playPhoneRenwuAnmi(type);
    }
    /// <summary>
    /// The first character is a single-digit server seat and the rest is a comma-separated field
    /// list for SetPlayerInfo. Example "1Tom,0,3,…" gives upos 1. showHero receives the raw seat,
    /// while SetPlayerInfo maps it through GameSdkConfig.GetDisplaySite.
    /// </summary>
    public void Player_Enter(string datastr)
    {
        int upos = int.Parse(datastr.Substring(0, 1));
        GameNpc.getIntance().showHero(upos, true);
        string[] info = datastr.Remove(0, 1).Split(new char[] { ',' });
        SetPlayerInfo(info, upos);
    }
    public void showHeroForPlayer0()
    {
        GameNpc.getIntance().showHero(0, true);
        GameNpc.getIntance().showName(0, m_GameClient.myName);
    }
    /// <summary>
    /// Same format as Player_Enter, but only the player data is refreshed; the hero model is not
    /// shown.
    /// </summary>
    public void Player_Update(string datastr)
    {
        int upos = int.Parse(datastr[0].ToString());
        string[] info = datastr.Remove(0, 1).Split(new char[] { ',' });
        SetPlayerInfo(info, upos);
    }
    /// <summary>
    /// Field indexes read: 0 nick, 1 sex, 2 head image, 4 level, 7 money, 8 ticket, 10 pxie, 14
    /// HailFrom. A list with fewer than 15 entries throws IndexOutOfRange, and a non-numeric value
    /// in a parsed slot throws FormatException. Any player data also clears the login timeout.
    /// </summary>
    void SetPlayerInfo(string[] ds, int upos)
    {
        SetLoginTimeOut(0);
        int site = GameSdkConfig.GetDisplaySite(upos);
        if (TableDesk.Players[site] == null)
        {
            TableDesk.Players[site] = new Player();
        }
        string nick = ds[0];
        if (nick == null || nick == string.Empty)
        {
            UIManage.SetUSiteVisable(site, false);
        }
        else
        {
            UIManage.SetUSiteVisable(site, true);
            GameNpc.getIntance().showName(site, nick);
            // This check runs before player.Nick is assigned further down. CheckToFullUser returns
            // false as soon as the seat already has a nick, so only a seat that was empty before
            // this message can clear the notice.
            if (CheckToFullUser(site))
            {
                SetNotifyMessage(string.Empty);
            }
        }
        Player player = TableDesk.Players[site];
        player.Usex = byte.Parse(ds[1]);
        SoundHelper.PlayerSex[site] = player.Usex;
        player.Siteid = site;
        player.Nick = nick;
        player.Level = int.Parse(ds[4]);
        player.HailFrom = ds[14];
        int pxie = int.Parse(ds[10]);
        int ticket = int.Parse(ds[8]);
        player.SetHeadImage(int.Parse(ds[2]));
        int money = int.Parse(ds[7]);
        // Display site 0 is the local player, so the values are mirrored into hall_userinfo and
        // the bag display.
        if (site == 0)
        {
            hall_userinfo[0] = pxie;
            hall_userinfo[6] = money;
            hall_userinfo[8] = ticket;
            UIManage.getInstance().SetBeiBao(ds[10], ds[8]);
        }
        player.SetPlayerInfo(money, pxie, ticket);
        player.LoginState = 2;
        player.Enable = true;
    }
    /// <summary>
    /// Returns true when the given seat has no nick yet and every other seat, mapped through
    /// GetDisplaySite, has a non-empty nick. In other words, this arrival fills the table. Example
    /// with three seats: seats 1 and 2 named and seat 0 arriving gives true.
    /// </summary>
    bool CheckToFullUser(int usite)
    {
        Player player = TableDesk.Players[usite];
        if (player != null && player.Nick != null && player.Nick.Length > 0)
        {
            return false;
        }
        int pCount = GameSdkConfig.GetPlayerCount();
        for (int i = 0; i < pCount; i++)
        {
            int site = GameSdkConfig.GetDisplaySite(i);
            if (site == usite)
            {
                continue;
            }
            Player other = TableDesk.Players[site];
            if (other == null || other.Nick == null || other.Nick == string.Empty)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Refreshes player 0 from hall_userinfo, saves the password by the login type in
    /// hall_userinfo[3], and shows the client's name.
    /// </summary>
    void SetMyInfo()
    {
        gamestart_state = 0;
        FlushMyUInfo();
        UIManage.SetUSiteVisable(0, true);
        int loginType = hall_userinfo[3];
        Login.getInstance().SavePassWord(loginType);
        setUserNames(m_GameClient.myName);
    }
    /// <summary>
    /// Update calls this every frame, hiding the objects while myddzpanel is active and showing
    /// them otherwise.
    /// </summary>
    public void setpangxieAndBisaijuanParticalShowOrNot(bool show)
    {
        for (int i = 0; i < pangxieAndBisaijuanPartical.Length; i++)
        {
            pangxieAndBisaijuanPartical[i].SetActive(show);
        }
    }
    /// <summary>
    /// Asks the client to refresh hall data, then reapplies money, pxie and ticket from
    /// hall_userinfo to player 0 when that seat exists.
    /// </summary>
    internal void GetRenWuJiangli(int pxie, int ticket)
    {
        m_GameClient.flushMyInfoInGameHall();
        Player player = TableDesk.Players[0];
        if (player != null)
        {
            player.SetPlayerInfo(hall_userinfo[6], hall_userinfo[0], hall_userinfo[8]);
        }
    }
    /// <summary>
    /// Creates player 0 if needed and fills it from the Login name and hall_userinfo (level 5,
    /// money 6, pxie 0, ticket 8).
    /// </summary>
    internal void FlushMyUInfo()
    {
        if (TableDesk.Players[0] == null)
        {
            TableDesk.Players[0] = new Player();
        }
        Player player = TableDesk.Players[0];
        player.Nick = Login.getInstance().uName;
        player.Level = hall_userinfo[5];
        player.SetPlayerInfo(hall_userinfo[6], hall_userinfo[0], hall_userinfo[8]);
    }
    public void showMxBoxForFailCodeOne(string msg)
    {
        UIMsgBox.ShowMsxBox(msg, null);
    }
    /// <summary>
    /// After the first character, the data is "ids;cards". Example "X1,2,3;9,4,7" gives Id
    /// ["1","2","3"] and IdSort = arrSort(["9","4","7"]). A missing ';' throws on parts[1]. The
    /// desk and ready marks are cleared before the fixed deal positions are set and the shuffle
    /// animation starts.
    /// </summary>
    public void SendPokerForEveryOne(string data)
    {
        SetNotifyMessage(string.Empty);
        SetPlayerReady(null, false);
        PokerManager.ClearAllCardUI();
        clearDesk();
        string[] parts = data.Remove(0, 1).Split(new char[] { ';' });
        string[] ids = parts[0].Split(new char[] { ',' });
        string[] cards = parts[1].Split(new char[] { ',' });
        gObjDdz[0].SetActive(true);
        PokerManager.getIntence().VDeauftPos = new Vector3(0, 100, 0);
        PokerManager.getIntence().VPosOne = new Vector3(350, 220, 0);
        PokerManager.getIntence().VPosTwo = new Vector3(-350, 220, 0);
        PokerManager.getIntence().Id = ids;
        PokerManager.getIntence().IdSort = PokerManager.arrSort(cards);
        PokerManager.getIntence().ReSetAllData();
        PokerManager.getIntence().playShuffCard();
    }
    /// <summary>
    /// Filled by InitGameApp and read by GetMaxResolution.
    /// </summary>
    private Resolution[] resoList;
    public GameObject UIRoot;//需要在editor里拖进来
    public UIFont gameFont;//需要在editor里拖进来
    private bool App_isPause = false;

    public GameObject UserNames;
    public GameObject myddzpanel;
    public GameObject[] pangxieAndBisaijuanPartical;//0--狒狒 1--比赛券
    public GameObject[] gObjDdz;//桌面扑克牌
    /// <summary>
    /// Index 4 is shown and hidden as a whole by setJiaofenBtnShow, TimeOver and clearDesk. Indexes
    /// 0–3 are the single buttons whose enabled state and sprites setJiaofenBtnShow sets.
    /// </summary>
    public GameObject[] z_jiaofen;// 1 分 2 分 3 分 不叫
    /// <summary>
    /// Seconds the gChuaiDizhu buttons get the next time they are shown. At 0 or below,
    /// setChuaiButtonShow falls back to KeepLiveTime; setChuaiTime stores a leftover time here.
    /// </summary>
    int chuaibtn_showtime = 0;
    public GameObject[] gChuaiDizhu;//踹地主
    public GameObject[] gFanChuaiDizhu;//反踹地主
    /// <summary>
    /// Index 0 is the pass/yaofeng button, 1 the play button, 2 the hint button, and 3 the group
    /// object shown or hidden as a whole.
    /// </summary>
    public GameObject[] gChuPai;//出牌按钮依次
    public GameObject[] topbtn;//顶部按钮
    public UILabel GameRoom_NameLable;
    public GameObject startbtn;//开始按钮
    public GameObject btnYaobuqi;
    public Camera handsCamera;

    public void setUserNames(string uName)
    {
        UserNames.GetComponent<UILabel>().text = uName;
    }

    /// <summary>
    /// When the app resumes from a pause recorded while at the table (gamescene_type above 2), it
    /// reconnects at once with ResumeConnect(1). It also resets last_resumeConnect so the throttled
    /// ResumeConnect is not blocked afterwards. The network check restarts only if it was already
    /// running. A pause is recorded only in the room or table scene with a client present;
    /// otherwise App_isPause is cleared.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause && App_isPause && gamescene_type > 2 && m_GameClient != null)
        {
            if (t_check_net > 0)
            {
                t_check_net = Time.time;//start check only onepause
            }
            last_resumeConnect = 0;
            m_GameClient.ResumeConnect(1);
        }
        if ((m_GameClient != null) && (gamescene_type > 1))
        {
            App_isPause = pause;
        }
        else
        {
            App_isPause = false;
        }
    }
    /// <summary>
    /// Throttles reconnects to at most one every 2 seconds. Example: calls at 10.0 and 12.1 go
    /// through, while a call at 11.5 is ignored.
    /// </summary>
    void ResumeConnect(int rsdtype)
    {
        if (Time.time > last_resumeConnect + 2)
        {
            last_resumeConnect = Time.time;
            m_GameClient.ResumeConnect(rsdtype);
        }
    }
    static float last_resumeConnect = 0;

    //-----------
    public static bool tobeReConnect()
    {
        last_netchange_time = 0;
        if ((DisconnectionType == 1) && (MssageBoxActType == -1))
        {
            if ((gamescene_type > 2) || (gamestart_state > 0))
            {
                isReconnectGame = 1;
                GameState = GameStateType.Disconnection;
                return true;
            }
        }
        return false;
    }
    
    void OnApplicationFocus()
    {
    
    }
    //
    static int cur_init_gametype = -2;
    /// <summary>
    /// -1 keeps an existing client, and any other negative type becomes 0. A new client is built
    /// when the type differs from the last one or no client exists; cur_init_gametype starts at -2
    /// so the first call always builds one. Example: -1 with no client builds type 0, a later 0
    /// does nothing, and a later 3 builds a new client.
    /// </summary>
    public static void InitHhmjGameClient(int g_type)
    {
        if ((g_type == -1) && (m_GameClient != null))
        {
            return;
        }
        if (g_type < 0)
        {
            g_type = 0;//test type
        }
        if ((cur_init_gametype != g_type) || (m_GameClient == null))
        {
            PeldaVio.JzdClient.GlobalVar.InitGameID();
            cur_init_gametype = g_type;
            string key = GameSdkConfig.GetGameKeys(PeldaVio.Comm.GlobalVar.GAME_ID);
            m_GameClient = new PeldaVio.JzdClient.GameClient(key);
            hall_userinfo = m_GameClient.hall_userinfo;
            ClientAction.InitGameClient(m_GameClient);
        }
    }
    public static GameManage getInstance()
    {
        return instance;
    }
    public static GameManage instance;

    void Awake()
    {

     
        instance = this;
        NGUITools.soundVolume = 1;
    }
   

    /// <summary>
    /// GameState is set to EnterGame so the first Update hides the waiting animation and clears the
    /// notice. InitGameApp fills resoList here.
    /// </summary>
    void Start()
    {
       
        
        myddzpanel.SetActive(false);
        UIManage.getInstance().myMessageBox.SetActive(false);
        GameState = GameStateType.EnterGame;
        InitGameApp();
        StartGame();
    }

    /// <summary>
    /// DisconnectionType is set to 0 before the connection is closed, so any tobeReConnect check
    /// made after this point returns false.
    /// </summary>
    void OnDisable()
    {
        DisconnectionType = 0;
        if (m_GameClient != null)
        {
            m_GameClient.do_closeConnect(0);
        }
    }
    /// <summary>
    /// Picks the hands camera placement by screen aspect within 0.1 of 1.33 or 1.77. Example:
    /// 1024x768 (1.333) takes the first branch and 1920x1080 (1.778) the second. A 2.0 screen falls
    /// through to the last branch, which uses the same values as the second. Only the first branch
    /// sets a local rather than a world position.
    /// </summary>
    void initHandsCamera()
    {
        float width_height_rate = (float)Screen.width / (float)Screen.height;
        if (Mathf.Abs(width_height_rate - 1.33f) < 0.1f)
        {
            handsCamera.transform.localPosition = new Vector3(0.03f, 2.756515f, -11.43023f);
            handsCamera.orthographicSize = 1.65f;
        }
        else if (Mathf.Abs(width_height_rate - 1.77f) < 0.1f)
        {
            handsCamera.transform.position = new Vector3(0.03f, 2.603189f, -11.43023f);
            handsCamera.orthographicSize = 1.5f;
        }
        else
        {
            handsCamera.transform.position = new Vector3(0.03f, 2.603189f, -11.43023f);
            handsCamera.orthographicSize = 1.5f;
        }  
    }
    /// <summary>
    /// -1 means ShowHeiTao4Anmi has not yet been played in this round. setChuPaiButtonShow plays it
    /// on the first non-pass turn and increments it to 0, and setLastCards resets it to -1.
    /// RecountComm sets -100, which never equals -1 and is only incremented inside that branch, so
    /// the animation is not replayed after a reconnect.
    /// </summary>
    int hei4 = -1; 
    /// <summary>
    /// Seat set by showFistPlayOrNot. updateChuPaiBtnStateWithIsNewTurn checks it once for the
    /// value 2, then resets it to -1.
    /// </summary>
    int Num1Position = -1;
    /// <summary>
    /// Seat cleared by delay(), which resets it to -1.
    /// </summary>
    int delayePos = -1;
    string JIESuan = string.Empty;
    public void KeepLive()
    { 
    }

    void OnGUI()
    {
    }
    public bool StartGame()
    { 
        return true;
    }
    public readonly int ServerPort = 4002;
    public readonly int gamePort = 4001;
    public Desk TableDesk = new Desk();
    /// <summary>
    /// Expects TableDesk.Players[0] to have been created already (for example by FlushMyUInfo);
    /// otherwise this throws NullReferenceException.
    /// </summary>
    public void InitGame()
    {
        TableDesk.Players[0].State = (byte)PlayerState.Waiting;
    }

    public int RLoginBTime = -1;
    /// <summary>
    /// Stores an absolute time in whole seconds. Example: Time.time 12.7 with t = 5 gives 17.
    /// </summary>
    public int SetRloginTime(int t)
    {
        RLoginBTime = (int)Time.time + t;
        return 0;
    }
    /// <summary>
    /// Escape or Home opens the exit dialog and skips the rest of the frame. Otherwise the steps
    /// run in this order: a pending GameState, the 30-second login timeout, the network check (at
    /// most once per second, in the room or table scene, after t_check_net is set), and the
    /// particle toggle.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            ClickExitGame();
            return;
        }
        if ((gamescene_type > 1) && Input.GetKeyDown(KeyCode.Menu))
        {
        }

        if (GameState != GameStateType.Wait)
        {
            CheckLoginState(GameState);
        }
        if (login_timeout_type > 0)
        {
            if ((Time.time - login_timeout_time) > 30)
            {
                LoginTimeOut(login_timeout_type);
            }
        }

        if ((t_check_net > 0) && (gamescene_type > 1))
        {
            if (Time.time - t_check_net > 1)
            {
                t_check_net = Time.time;
                check_network_state();
            }
        }
        if (myddzpanel != null && myddzpanel.activeSelf)
        {
            setpangxieAndBisaijuanParticalShowOrNot(false);
            return;
        }
        setpangxieAndBisaijuanParticalShowOrNot(true);
    }
    /// <summary>
    /// Arms timeout stage 2, which LoginTimeOut only honours while gamescene_type is 1. It also
    /// records the current reachability as the baseline that checkWifiNetToUse and
    /// check_network_state compare against.
    /// </summary>
    static internal void LoginToGameRoom(int rid)
    {
        SetLoginTimeOut(2);
        last_netchange_time = 0;
        c_net_state = Application.internetReachability;
        use_net_state = c_net_state;
        m_GameClient.startLoginGameRoom(rid);
    }
    static NetworkReachability c_net_state = NetworkReachability.NotReachable;
    static NetworkReachability use_net_state = NetworkReachability.NotReachable;
    static float t_check_net = 0;
    static float last_netchange_time = 0;
    /// <summary>
    /// Reconnecting is allowed at the table once a game has started, or in the room or table scene
    /// while the start button is hidden.
    /// </summary>
    bool Can_ReconnState(UIManage uimange)
    {
        if ((gamescene_type > 2) && (gamestart_state > 0))
        {
            return true;
        }
        if ((gamescene_type > 1) && (!uimange.StartBtnIsShow()))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// On a reachability change it records the time and reconnects with type 0 at once if allowed.
    /// Later, more than 4 seconds after the change, it clears the marker and reconnects with type 1
    /// only if the client reports a GetNoDataTime above 12. Example: change at t=100, check at
    /// t=105, no-data time 15 gives ResumeConnect(1). Both calls go through the 2-second throttle.
    /// </summary>
    void check_network_state()
    {
        UIManage uimange = UIManage.getInstance();
        if (uimange == null || m_GameClient == null)
        {
            return;
        }
        float curTime = Time.time;
        if (c_net_state != Application.internetReachability)
        {
            //network switch
            c_net_state = Application.internetReachability;
            last_netchange_time = curTime;
            if (Can_ReconnState(uimange))
            {
                ResumeConnect(0);
            }
        }
        else if (last_netchange_time > 0)
        {
            if (Can_ReconnState(uimange) && (curTime > last_netchange_time + 4))
            {
                last_netchange_time = 0;
                int heartbeatTime = m_GameClient.GetNoDataTime();
                // Units are whatever GetNoDataTime returns; only the threshold 12 is fixed here.
                if (heartbeatTime > 12)
                {
                    ResumeConnect(1);
                }
            }
        }
    }
    /// <summary>
    /// The timeout counts only if it belongs to the stage still in progress: type 1 with
    /// gamescene_type 0 sets LoginHallFail, and type 2 with gamescene_type 1 sets LoginRoomFail.
    /// Otherwise it is cleared without effect.
    /// </summary>
    void LoginTimeOut(int t_type)
    {
        login_timeout_type = 0;
        login_timeout_time = 0;
        if (t_type == (gamescene_type + 1))
        {
            GameClientMsg = "连接超时，请重新登陆";
            if (t_type == 1)
            {
                GameState = GameStateType.LoginHallFail;
            }
            else
            {
                GameState = GameStateType.LoginRoomFail;
            }
        }
    }
    /// <summary>
    /// 0 disarms the timeout. Any other type starts the 30-second clock from now and shows the
    /// waiting animation.
    /// </summary>
    public static void SetLoginTimeOut(int t_type)
    {
        login_timeout_type = t_type;
        if (t_type == 0)
        {
            login_timeout_time = 0;
        }
        else
        {
            login_timeout_time = Time.time;
            UIManage.ShowWaiterAni(true);
        }
    }
    void InitChineseString()
    {

    }
    public void InitGameApp()
    {
        InitChineseString();
        resoList = Screen.GetResolution;
        //获得所有分辨率
    }

    /// <summary>
    /// Leaves a running game: clears the reconnect flag, hides the action buttons and calls
    /// ClientAction.QuitTuoGuan. LogoutGameRoom calls it only while gamestart_state is above 0.
    /// </summary>
    void GameEnd_0()
    {
        isReconnectGame = 0;
        UIManage uimanage = UIManage.getInstance();
        uimanage.HideOperBtns();
        uimanage.CloseFunToolsBtn(true);
        ClientAction.QuitTuoGuan();
    }

    /// <summary>
    /// 设置buttonshow
    /// </summary>
    public void setJiaofenBtnShow(string msg, bool show)
    {
        if (show)
        {
            GameClock.getIntence().startDaojishi(KeepLiveTime, 0, TimeOver);
            string flags;
            flags = msg.Remove(0, 2);
            char[] jFen = flags.ToCharArray(0, flags.Length);
            z_jiaofen[4].SetActive(true);
            for (int i = 0; i < jFen.Length; i++)
            {
                z_jiaofen[i].SetActive(true);
                if (jFen[i] == '0')
                {
                    if (i >= 1 && i <= 2)
                    {
                        z_jiaofen[i].GetComponent<UIButton>().enabled = false;
						z_jiaofen[i].GetComponent<Collider>().enabled = false;
                        if (i == 1)
                        {
                            z_jiaofen[i].GetComponent<UIButton>().normalSprite = "mainBtn_score1_disable";
                        }
                        else if (i == 2)
                        {
                            z_jiaofen[i].GetComponent<UIButton>().normalSprite = "mainBtn_score2_disable";
                        }

                    }
                }
                else
                {
                    z_jiaofen[i].GetComponent<UIButton>().enabled = true;
					z_jiaofen[i].GetComponent<Collider>().enabled = true;
                    if (i == 0)
                    {
                        z_jiaofen[i].GetComponent<UIButton>().normalSprite = "mainBujiaobtn_nomal";
                    }
                    else if (i == 1)
                    {
                        z_jiaofen[i].GetComponent<UIButton>().normalSprite = "mainBtn_score1_nomal";
                    }
                    else if (i == 2)
                    {
                        z_jiaofen[i].GetComponent<UIButton>().normalSprite = "mainBtn_score2_nomal";
                    }
                    else if (i == 3)
                    {
                        z_jiaofen[i].GetComponent<UIButton>().normalSprite = "mainBtn_score3_nomal";
                    }
                }
            }
        }
        else
        {
            z_jiaofen[4].SetActive(false);
        }
    }
    /// <summary>
    /// 显示叫分文字
    /// </summary>
    /// <param name="msg"></param>
    public void setJiaofenShow(string msg)
    {
        setWaiChuaiDizhuText(0, false);
        setWaiChuaiDizhuText(1, false);
        int JfenType;
        int jfen;
        int whoJfen;
        JfenType = msg[0] - '0';
        whoJfen = msg[1] - '0';
        jfen = msg[2] - '0';
        if (JfenType == 0)
        {
            showFirstturnForJFen(jfen, whoJfen);
        }
        else if (JfenType == 1)
        {
            showSecondTurnForJfen(whoJfen, jfen);
        }
        else if (JfenType == 2)
        {
            showThirdTurnForHfen(whoJfen, jfen);
        }
    }
    /// <summary>
    /// DizhuPosition is reset to -1 first, so it stays set only when the value is 3 or more. 0
    /// shows BUJIAO, 1 and 2 show the number, and the sound plays in every case.
    /// </summary>
    void showFirstturnForJFen(int jfen, int pos)
    {
        PokerManager.getIntence().DizhuPosition = -1;
        if (jfen == 0)
        {
            PokerManager.getIntence().ShowTextByType(pos, PokerManager.TextType.BUJIAO);
        }
        else if (jfen < 3)
        {
            PokerManager.getIntence().showJiaofenText(pos, jfen.ToString());
        }
        else
        {
            PokerManager.getIntence().DizhuPosition = pos;//设置位置 为显示叫地主 显示地主头像的判断条件
        }
        SoundHelper.PlayJfenSound(jfen, pos);
    }
    /// <summary>
    /// 1 plays the animation from nPos toward the current DizhuPosition and shows icon kind 0. It
    /// also stores nPos in NWhoChuaiPosition, which showThirdTurnForHfen reads later. Any other
    /// value shows MEISHI with sound 0.
    /// </summary>
    void showSecondTurnForJfen(int nPos, int nJiaofen)
    {
        PokerManager poker = PokerManager.getIntence();
        if (nJiaofen == 1)//1 踹地主 0 不踹地主
        {
            poker.ChuaiDizhuAnmition(nPos, poker.DizhuPosition);
            poker.NWhoChuaiPosition = nPos;
            poker.ShowTextByType(nPos, PokerManager.TextType.CHUAI);
            SoundHelper.PlayJfenSound(4, nPos);
			poker.showOrHideChuaiAndFanchuaiIcon(true, nPos, 0);
        }
        else
        {
            poker.ShowTextByType(nPos, PokerManager.TextType.MEISHI);
            SoundHelper.PlayJfenSound(0, nPos);
        }
    }
    /// <summary>
    /// Like the second round, but the animation targets NWhoChuaiPosition from the previous round
    /// and uses sound 5 and icon kind 1.
    /// </summary>
    void showThirdTurnForHfen(int nPos, int nJiaofen)
    {
        if (nJiaofen == 1)//1 反踹地主 0 不踹地主
        {
            PokerManager.getIntence().ChuaiDizhuAnmition(nPos, PokerManager.getIntence().NWhoChuaiPosition);
            PokerManager.getIntence().ShowTextByType(nPos, PokerManager.TextType.CHUAI);
            SoundHelper.PlayJfenSound(5, nPos);
			PokerManager.getIntence().showOrHideChuaiAndFanchuaiIcon(true, nPos, 1);
        }
        else
        {
            PokerManager.getIntence().ShowTextByType(nPos, PokerManager.TextType.MEISHI);
            SoundHelper.PlayJfenSound(0, nPos);
        }
    }
    public void chupaiButtonTimeOver()
    {
    }
    /// <summary>
    /// The z_jiaofen countdown has expired: the buttons and clock are hidden and "I00" is sent, the
    /// same command as the callNothing button.
    /// </summary>
    public void TimeOver()
    {
        z_jiaofen[4].SetActive(false);
        GameClock.getIntence().NTime = 0;
        GameClock.getIntence().gObj[0].SetActive(false);
        m_GameClient.sendDataToGameClient("I00");
    }
    /// <summary>
    /// Exceptions from starting the countdown are logged and not rethrown.
    /// </summary>
    public void SetPlayerDaojishi(int dTime, int nPos,  DaojishiOver dOverCall)
    {
        try
        {
            GameClock.getIntence().startDaojishi(dTime, nPos, dOverCall);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }
    /// <summary>
    /// The button's tag selects the command: callone "I01", callTwo "I02", callThree "I03",
    /// callNothing "I00". After sending, the buttons are hidden and a running countdown (NTime not
    /// 0) is cancelled. An unknown tag does nothing.
    /// </summary>
    public void jiaoDizhuCallBack(GameObject go)//jiaofen btn
    {
        string btnTag = go.GetComponent<UIButton>().tag;
        if (btnTag.Equals("callone"))
        {
            DebugMsg("叫一分");
            m_GameClient.sendDataToGameClient("I01");
            z_jiaofen[4].SetActive(false);
            if (GameClock.getIntence().NTime != 0)
                GameClock.getIntence().CancerTime();
        }
        else if (btnTag.Equals("callTwo"))
        {
            DebugMsg("叫2分");
            m_GameClient.sendDataToGameClient("I02");
            z_jiaofen[4].SetActive(false);
            if (GameClock.getIntence().NTime != 0)
                GameClock.getIntence().CancerTime();
        }
        else if (btnTag.Equals("callThree"))
        {
            DebugMsg("叫3分");
            m_GameClient.sendDataToGameClient("I03");
            z_jiaofen[4].SetActive(false);
            if (GameClock.getIntence().NTime != 0)
                GameClock.getIntence().CancerTime();
        }
        else if (btnTag.Equals("callNothing"))
        {
            DebugMsg("不叫");
            m_GameClient.sendDataToGameClient("I00");
            z_jiaofen[4].SetActive(false);
            if (GameClock.getIntence().NTime != 0)
                GameClock.getIntence().CancerTime();
        }
    }

    /// <summary>
    /// 设置踹地主
    /// </summary>
    public void setChuaiButtonShow(bool show)
    {
        try
        {
            if (show) 
            {
                if (show && chuaibtn_showtime <= 0) 
                {
                    chuaibtn_showtime = KeepLiveTime; 
                }
                int itime = chuaibtn_showtime;
                if (!show)
                {
                    itime = -1;
                }
                GameClock gclock = GameClock.getIntence();
                gclock.startDaojishi(itime, 0, ChuaiDizhuOver);
                gChuaiDizhu[2].SetActive(show);
            }
            else 
            {
                gChuaiDizhu[2].SetActive(false); 
            }
        }
        catch (System.Exception ex) 
        { 
            Debug.Log(ex.Message); 
        }
        
    }
    /// <summary>
    /// -2 saves the remaining seat-0 countdown plus one, but only if a time is already stored and
    /// the clock is running for seat 0. Any other value is stored as given; 0 or below makes the
    /// next show use KeepLiveTime.
    /// </summary>
    internal void setChuaiTime(int itime)
    {
        GameClock gclock = GameClock.getIntence();
        if (itime == -2)
        {
            if (chuaibtn_showtime > 0)
            {
                if (gclock.NPos == 0 && gclock.NTime > 0)
                {
                    chuaibtn_showtime = gclock.NTime + 1;
                }
            }
        }
        else
        {
            chuaibtn_showtime = itime;
        }
    }
    /// <summary>
    /// Exceptions from the text update are swallowed.
    /// </summary>
    public void setWaiChuaiDizhuText(int nT, bool show)
    {
        try
        {
            GameText.getIntance().upDateChuaiOrFanChuaiText(nT, show);
        }
        catch { }

    }
    public void PressCanceTuoguan()
    {
        if (m_GameClient != null)
        {
            m_GameClient.sendDataToGameClient("Q");
        }
    }
    /// <summary>
    /// Expiry of the gChuaiDizhu countdown sends "I10", the same command as the buchuai button,
    /// then hides the buttons and cancels a running clock.
    /// </summary>
    void ChuaiDizhuOver()
    {
        DebugMsg("不踹地主");
        m_GameClient.sendDataToGameClient("I10");//界面上自己不做处理  服务器发送图片和文字来处理状态
        setChuaiButtonShow(false);
        if (GameClock.getIntence().NTime != 0)
            GameClock.getIntence().CancerTime();
    }
    /// <summary>
    /// 踹地主回调函数
    /// </summary>
    public void chuaiDizhu(GameObject go)//chuai btn
    {
        string btnTag = go.GetComponent<UIButton>().tag;
        if (btnTag.Equals("chuai"))
        {
            DebugMsg("踹地主");
            m_GameClient.sendDataToGameClient("I11");
            setChuaiButtonShow(false);
            if (GameClock.getIntence().NTime != 0)
                GameClock.getIntence().CancerTime();
        }
        else if (btnTag.Equals("buchuai"))
        {
            DebugMsg("不踹地主");
            m_GameClient.sendDataToGameClient("I10");
            setChuaiButtonShow(false);
            if (GameClock.getIntence().NTime != 0)
                GameClock.getIntence().CancerTime();
        }
    }
    /// <summary>
    /// Showing starts a 10-second countdown that calls fanchuaoOver. Hiding passes -1 as the time,
    /// the same value clearDesk passes for every seat.
    /// </summary>
    public void SetFanChuaiButtonShow(bool show)
    {
        int pTime = 10;
        if (!show)
        {
            pTime = -1;
        }
        SetPlayerDaojishi(pTime, 0, fanchuaoOver);
        gFanChuaiDizhu[2].SetActive(show);
    }
    /// <summary>
    /// Unlike ChuaiDizhuOver, expiry only hides the buttons and sends no command.
    /// </summary>
    void fanchuaoOver()
    {
        gFanChuaiDizhu[2].SetActive(false);
    }
    /// <summary>
    /// 反踹地主回调函数
    /// </summary>
    public void fanchuai(GameObject go)
    {
        string btnTag = go.GetComponent<UIButton>().tag;
        if (btnTag.Equals("fanchuai"))
        {
            DebugMsg("地主反踹");
            m_GameClient.sendDataToGameClient("I21");
            SetFanChuaiButtonShow(false);
        }
        else if (btnTag.Equals("bufanchuai"))
        {
            DebugMsg("地主没事 不反踹");
            m_GameClient.sendDataToGameClient("I20");
            SetFanChuaiButtonShow(false);
        }
    }

    /// <summary>
    /// 出牌状态
    /// </summary>
    /// <param name="msg"></param>
    public void setChuPaiButtonShow(string msg)
    {
        int turn, pos, bplay;
        turn = msg[0] - '0';
        pos = msg[1] - '0';
        GameNpc.getIntance().setdizhuShine(pos);
        int timr = System.Convert.ToInt32(msg.Remove(0, 2));//剩余时间
        int IsNewTurn = 0;
        if (turn >= 5)
        {
            IsNewTurn = 1;
            turn -= 5;
        }
        if (IsNewTurn == 1 && pos == 0)
        {
            PokerManager.getIntence().setTurnShineShowOrNotByPos(0);
            GameNpc.getIntance().playAnmi(0, 3);
            deleteCardForDesk(0, false);
            GameClock.getIntence().startDaojishi(timr, 0, chupaiButtonTimeOver);
            showNOBigCard(true);
        }
        else
        {
            PokerManager.getIntence().setTurnShineShowOrNotByPos(pos);//设置自己的转圈动画
            // Turn code 0 clears only that seat's desk cards. For seat 0 the pass button is shown
            // without the new-turn layout.
            if (turn == 0)//要不起
            {
                GameNpc.getIntance().playAnmi(pos, 3);
                deleteCardForDesk(pos, false);
                if (pos == 0)
                {
                    GameClock.getIntence().startDaojishi(timr, 0, chupaiButtonTimeOver);
                    updateChuPaiBtnStateWithIsNewTurn(false);
                }
                else
                {
                    gChuPai[3].SetActive(false);
                    GameClock.getIntence().startDaojishi(timr, pos, null);
                }
            }
            else
            {
                // Plays the ShowHeiTao4Anmi animation only on the first non-pass turn of a round;
                // see hei4.
                if (hei4 == -1)
                {
                    PokerManager.getIntence().ShowHeiTao4Anmi(pos, true,true);
                    hei4++;
                }
                deleteCardForDesk(-1, true);
                GameNpc.getIntance().playAnmi(pos, 3);
                if (pos == 0)
                {
                    gChuPai[3].SetActive(true);
                    updateChuPaiBtnStateWithIsNewTurn(true);
                    GameClock.getIntence().startDaojishi(timr, 0, null);
                }
                else
                {
                    gChuPai[3].SetActive(false);
                    GameClock.getIntence().startDaojishi(timr, pos, null);
                }
            }
        }
    }
    /// <summary>
    /// true hides button 0 and enables play and hint. false shows all three buttons and chooses
    /// button 0's sprites by Num1Position. Num1Position is reset either way, so the yaofeng sprite
    /// appears at most once per showFistPlayOrNot.
    /// </summary>
    public void updateChuPaiBtnStateWithIsNewTurn(bool isNewturn)//控制桌上按钮状态
    {
        if (isNewturn)
        {
            gChuPai[3].SetActive(true);
            gChuPai[0].SetActive(false);
            gChuPai[0].GetComponent<UIButton>().normalSprite = "mainbuchubtn_nomal";
            gChuPai[1].GetComponent<Collider>().enabled = true;
            gChuPai[1].GetComponent<UIButton>().normalSprite = "mainbtn_chupai_nomal";
            gChuPai[1].GetComponent<UIButton>().enabled = true;
            gChuPai[2].GetComponent<Collider>().enabled = true;
            gChuPai[2].GetComponent<UIButton>().normalSprite = "mainBtn_tishi_nomal";
            gChuPai[2].GetComponent<UIButton>().enabled = true;
            return;
        }
        gChuPai[3].SetActive(true);
        gChuPai[0].SetActive(true);
        gChuPai[1].SetActive(true);
        gChuPai[2].SetActive(true);
        if (Num1Position == 2)//如果1号位先出牌
        {
            updateBuchuBtn(true);
            Num1Position = -1;
        }
        else
        {
            updateBuchuBtn(false);
            Num1Position = -1;
        }

        //chupai
        gChuPai[1].GetComponent<Collider>().enabled = true;
        gChuPai[1].GetComponent<UIButton>().normalSprite = "mainbtn_chupai_nomal";
        //tishi
        gChuPai[2].GetComponent<Collider>().enabled = true;
        gChuPai[2].GetComponent<UIButton>().normalSprite = "mainBtn_tishi_nomal";
    }

    /// <summary>
    /// true switches button 0 to the yaofeng sprites and false to the buchu sprites. In both cases
    /// the button is enabled.
    /// </summary>
    void updateBuchuBtn(bool isyaofeng)//控制桌上按钮状态:不出或要不起的个字显示
    {
        if (isyaofeng)
        {
            gChuPai[0].GetComponent<UIButton>().normalSprite = "yaofengBtn_nomal";
            gChuPai[0].GetComponent<UIButton>().pressedSprite = "yaofengBtn_press";
        }
        else
        {
            gChuPai[0].GetComponent<UIButton>().normalSprite = "mainbuchubtn_nomal";
            gChuPai[0].GetComponent<UIButton>().pressedSprite = "mainbuchubtn_press";
        }

        gChuPai[0].GetComponent<UIButton>().enabled = true;

    }

    /// <summary>
    /// 清理场上所有过牌的ui
    /// </summary>
    public void setAllGuopaiTextHide()
    {
        UIManage.getInstance().setGuopaiShowOrHide(0, false);
        UIManage.getInstance().setGuopaiShowOrHide(1, false);
        UIManage.getInstance().setGuopaiShowOrHide(2, false);
    }

    /// <summary>
    /// 删除桌面上相应位置的卡牌
    /// </summary>
    /// <param name="posi"></param>
    public void deleteCardForDesk(int posi, bool isAll)
    {
        if (isAll)
        {
            for (int i = 0; i < 3; i++)
            {
                ClearCardByposi(i);
            }
            setAllGuopaiTextHide();
            return;
        }
        if (dui4getbomp_site != posi)
        {
            ClearCardByposi(posi);
            UIManage.getInstance().setGuopaiShowOrHide(posi, false);
        }
    }

    void delay()
    {
        ClearCardByposi(delayePos);
        UIManage.getInstance().setGuopaiShowOrHide(delayePos, false);
        delayePos = -1;
    }
    /// <summary>
    /// While isCanClicktuoguan is set, "Q" is sent before the action itself. chupai sends
    /// PokerManager's selected-card string when it is not null, buchu lowers the raised cards and
    /// sends "K", and tishi sends "P".
    /// </summary>
    public void chupaiCallBack(GameObject go)
    {
        if (PokerManager.isCanClicktuoguan)
        {
            m_GameClient.sendDataToGameClient("Q");
        }
        string btnTag = go.GetComponent<UIButton>().tag;
        if (btnTag.Equals("chupai"))
        {
            string strR = PokerManager.getSelectedCards();

            if (strR != null)
                m_GameClient.sendDataToGameClient(strR);
        }
        else if (btnTag.Equals("buchu"))
        {
            PokerManager.getIntence().ResetCardPosition();
            m_GameClient.sendDataToGameClient("K");
            gChuPai[3].SetActive(false);
        }
        else if (btnTag.Equals("tishi"))
        {
            m_GameClient.sendDataToGameClient("P");
        }
    }
    /// <summary>
    /// 当游戏状态为非游戏中回到大厅按钮的回调方法
    /// </summary>
    public void backToLobby()
    {
        PokerManager.canshow_dipai = false;
        if (gamestart_state == 0)
        {
            PokerManager.isCanClicktuoguan = false;
            UIManage.getInstance().setMyMessageBoxShowOrNot(string.Empty, false);
            GameText.getIntance().JieSuanOver();
            PokerManager.ClearAllCardUI();
            PokerManager.isShowPhoneInfo = true;
            PokerManager.getIntence().pressPhoneInfo();
            PokerManager.getIntence().phoneRenwu(string.Empty,false);
            LogoutGameRoom();
            topbtn[4].transform.localPosition = new Vector3(-18, 60, 0);
        }
    }

    /// <summary>
    /// 飞上前根据服务器发来的信息，更新显示出牌的列表
    /// </summary>
    public void setLastCards(string msg)
    {
        UIManage uimanage = UIManage.getInstance();
        GameNpc gameNpc = GameNpc.getIntance();
        for (int i = 0; i < 3; i++)
        {
            uimanage.setGuopaiShowOrHide(i, false);
            gameNpc.playAnmi(i, 0);
        }
        hei4 = -1;

        string[] seatCards = msg.Split(new char[] { ';' });
        PokerManager pm = PokerManager.getIntence();
        for (int i = 0; i < 3; i++)
        {
            string[] data = seatCards[i].Split(new char[] { ',' });
            
            pm.showLastCards(PokerManager.arrSort(data), i, pokerShowPnl[i]);
        }
        
    }
    /// <summary>
    /// Looks up "Poker0show" to "Poker2show". GameObject.Find only returns active objects, so an
    /// inactive panel leaves a null entry.
    /// </summary>
    static internal void initPokerShowPnl()
    {
        for (int i = 0; i < 3; i++)
        {
            pokerShowPnl[i] = GameObject.Find("Poker" + i + "show");
        }
    }
    /// <summary>
    /// -1 when unused. Otherwise it is the seat whose desk cards deleteCardForDesk keeps while
    /// single seats are cleared.
    /// </summary>
    public static int dui4getbomp_site = -1;
    static GameObject[] pokerShowPnl = new GameObject[3];
    /// <summary>
    /// Per-seat count of plays, incremented in setChuiPaiCardShow for seats 0–2.
    /// </summary>
    internal static int[] showcard_index = new int[3];
    /// <summary>
    /// Does the same as the buchu button: optional "Q", lower the raised cards, send "K", then hide
    /// btnYaobuqi.
    /// </summary>
    public void pressBtnYaobuqi()
    {
        if (PokerManager.isCanClicktuoguan)
        {
            m_GameClient.sendDataToGameClient("Q");
        }
        PokerManager.getIntence().ResetCardPosition();
        m_GameClient.sendDataToGameClient("K");
        btnYaobuqi.SetActive(false);
    }

    /// <summary>
    /// An empty msg shows the btnYaobuqi state. Otherwise the raised cards are reset and the first
    /// hand card whose NId matches each id is raised. A non-numeric id throws in Convert.ToInt32.
    /// </summary>
    public void setTishiCard(string msg)
    {
        if (msg.Equals(string.Empty))
        {
            showNOBigCard(true);
            return;
        }
        string[] tishiCardId = msg.Split(new char[] { ',' });
        PokerManager.getIntence().ResetCardPosition();
        for (int i = 0; i < tishiCardId.Length; i++)
        {
            for (int j = 0; j < PokerManager.CardList.Count; j++)
            {
                if (System.Convert.ToInt32(tishiCardId[i]) == PokerManager.CardList[j].NId)
                {
                    PokerManager.CardList[j].updateCardPos(true);
                    break; 

                }
            }

        }
    }

    /// <summary>
    /// msg[0] is the seat. A one-character msg is a pass. Otherwise the rest is
    /// "cards;type;cartType;hasNext[;site]". Example "23,4,5;1;2;0": seat 2 plays [3,4,5] with type
    /// 1 and cartType 2, and the left count is PSiteCardCount[2] - 3. Types 4–7 play the bomb
    /// animation. Type 9 needs a fifth field: it stores dui4getbomp_site and starts the coroutine.
    /// A seat outside 0–2 gets a left count of 0.
    /// </summary>
    public void setChuiPaiCardShow(string msg)
    {
        ResetPlayerAnmiAndYaoTou();
        int pos = msg[0] - '0';
        if (pos >= 0 && pos < 3)
        {
            showcard_index[pos]++;
        }
        GameNpc gnpc = GameNpc.getIntance();
        if (msg.Length == 1)
        {
            //不出牌
            UIManage.getInstance().setGuopaiShowOrHide(pos, true);
             SoundHelper.PlayDDzCardSound(8, 3, pos, false, null);
            gnpc.playAnmi(pos, 1);
            gnpc.ShowYaotou(pos, true);
            if (pos == 0)
            {
                gChuPai[3].SetActive(false);
            }
            return;
        }
        PokerManager po = PokerManager.getIntence();
        string[] fields = msg.Substring(1).Split(new char[] { ';' });
        string[] cartCard = fields[0].Split(new char[] { ',' });
        int type, cartType;
        bool hasNext;
        type = System.Convert.ToInt32(fields[1]);//牌的类型
        cartType = System.Convert.ToInt32(fields[2]);//出牌的类型 比如胡了两张
        hasNext = fields[3].Equals("1");//看后面还有没有提示音效
        int leftCount = 0;
        if (pos == 0)
        {
            PokerManager.showPokerForSend(cartCard, new Vector3(0, 0, 0), new Vector3(0,315,0), 0.15f, false);
            leftCount = PokerManager.CardList.Count - cartCard.Length;
            gChuPai[3].SetActive(false);
        }
        else if (pos == 1 || pos == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i != pos)
                {
                    gnpc.playAnmi(i, 1);
                }
            }
            leftCount = po.PSiteCardCount[pos] - cartCard.Length;
            po.sendPokerForPlayer(cartCard, pos, pokerShowPnl[pos],0.15f);
        }
        gnpc.playAnmi(pos, 2);
        SoundHelper.PlayDDzCardSound(type, cartType, pos, hasNext,SoundHelper.getBaojingSound(leftCount,pos));
        po.setTishiPlayerCardNum(pos, leftCount);
        if (type >= 4 && type < 8)
        {
            po.playBombAnmition(true);
        }
        if (type == 9)
        {
            dui4getbomp_site = int.Parse(fields[4]);
            StartCoroutine_Auto(po.playGetBombCardFromDesk(pos, dui4getbomp_site));
        }
        GameClock.getIntence().CancerTime();
        if (pos == 0)
        {
            po.ResetCardPosition();
        }

    }
    /// <summary>
    /// 重置所有玩家的状态动画意图 
    /// </summary>
    public void ResetPlayerAnmiAndYaoTou()
    {
        GameNpc gnpc = GameNpc.getIntance();
        for (int n = 0; n < 3; n++)
        {
            gnpc.playAnmi(n, 1);
            gnpc.ShowYaotou(n, false);
        }
    }

    /// <summary>
    /// msg is "a,b", and the two values are passed in reverse order. Example "2,3" calls
    /// showAndUpdateDifen("3", "2").
    /// </summary>
    public void showDifenbeishu(string msg)
    {
        string[] fields;
        fields = msg.Split(new char[] { ',' });
        PokerManager.getIntence().showAndUpdateDifen(fields[1], fields[0]);
    }
    

    #region 打开关闭顶部按钮的面板
    /// <summary>
    /// 顶部按钮面板打开
    /// </summary>
    public void pressbtnMenu()
    {
        
        TweenPosition pos = topbtn[4].AddComponent<TweenPosition>();
        pos.from = topbtn[4].transform.localPosition;
        pos.to =  new Vector3(-18, -46, 0);
        pos.duration = 0.2f;
        for (int i = 0; i < topbtn.Length; i++)
        {
            topbtn[i].SetActive(true);
        }
    }
    #endregion
    #region 面板按钮回调函数
    /// <summary>
    /// 面板按钮回调函数
    /// </summary>
    public void pressTopMenuCallback(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        string btnTag = go.tag;
        if (btnTag.Equals("home"))//退出按钮
        {
            if (gamestart_state == 0)
            {
                LogoutGameRoom();
                updateStartbtn();
                topbtn[4].transform.localPosition = new Vector3(-18, 60, 0);
                UIManage.getInstance().setMyMessageBoxShowOrNot(string.Empty, false);
                PokerManager.ClearAllCardUI();
                myddzpanel.SetActive(false);
                return;
            }
            else
            {
                MssageBoxActType = 0;
                UIMsgBox.ShowMsxBox("游戏正在进行中，您确定要退出游戏吗？",
                    LogoutGameRoom, null);
            }

            return;
        }
        else if (btnTag.Equals("menu"))//完成按钮
        {
            TweenPosition pos = topbtn[4].AddComponent<TweenPosition>();
            pos.from = topbtn[4].transform.localPosition;
            pos.to = new Vector3(-18, 60, 0);
            pos.duration = 0.2f;
            
            return;
        }
        else if (btnTag.Equals("sound"))
        {
          
            UIToggle uit = go.GetComponent<UIToggle>();
            SoundHelper.SetBackSoundEnable(!uit.value, true);
            SoundHelper.SetOtherSoundEnable(!uit.value);
            if (uit.value) NGUITools.soundVolume = 0.0f;
            else NGUITools.soundVolume = 1;
            return;
        }
        else if (btnTag.Equals("tuoguan"))
        {
            if (PokerManager.isCanClicktuoguan)
            {
                UIToggle uit = go.GetComponent<UIToggle>();
                if (uit.value)
                {

                    m_GameClient.sendDataToGameClient("T");
                }
                else
                {
                    m_GameClient.sendDataToGameClient("Q");
                }
            }
            return;
        }
    }
    /// <summary>
    /// 出现切换网路是的回调
    /// </summary>
    /// <param name="failCode"></param>
    /// <param name="failmsg"></param>
    public void showMessageBoxForBackGame(int failCode, string failmsg)
    {
        FailCodes = failCode;
        UIMsgBox.ShowMsxBox(failmsg, rebackRoom, null);
        UIManage.getInstance().setMyMessageBoxShowOrNot(string.Empty,false);
    }

    public void showMxBoxForRecnect()
    {
        UIMsgBox.ShowMsxBox("无法连接服务器，是否再次连接?",reconetAgain, goBackLobby);
    }
    /// <summary>
    /// Retry choice of showMxBoxForRecnect; it hands control to the client's On_ConnectClose. The
    /// other choice, goBackLobby, leaves the room.
    /// </summary>
    public void reconetAgain()
    {
        m_GameClient.On_ConnectClose();
    }
    public void goBackLobby()
    {
        UIManage.getInstance().setMyMessageBoxShowOrNot(null, false);
        LogoutGameRoom();
    }

    /// <summary>
    /// Codes of 100 or more carry a room id as code minus 100; see rebackRoom.
    /// </summary>
    public static int FailCodes = -1;
    public static string FailMsg = string.Empty;
    /// <summary>
    /// 0 until showDipai first switches a hero head in a round; setJieSuan resets it.
    /// </summary>
    internal static int nShowDizhu = 0;
    /// <summary>
    /// 当网络故障是回房间按钮的回调方法
    /// </summary>
    public void rebackRoom()
    {
        // Example: FailCodes 105 logs into room 5. Codes below 100 do nothing.
        if (FailCodes != -1 && FailCodes >= 100)
        {
            int rid = FailCodes - 100;
            UIManage.getInstance().loginRoomByRid(rid);
        }
    }

    public void initAlldataForPaiju()
    {
        PokerManager.getIntence().initDeskData();
        SoundHelper.SetBackSoundEnable(true);
    }


    #endregion

    /// <summary>
    /// msg[0] is the seat, stored as DizhuPosition. The remainder, with leading commas trimmed, is
    /// split on ','. Example "1,a,b,c,d,e" gives fields a…e, and cards c, d, e (fields 2–4) go to
    /// upDateDipai. With exactly four fields, reading fields[4] throws; the empty catch swallows it
    /// and upDateDipai is skipped.
    /// </summary>
    public void showDipai(string msg)
    {
        m_GameClient.flushMyInfoInGameHall();
        GameNpc.getIntance().flushMyMoney();
        Num1Position = -1;
        int pos = msg[0] - '0';
        PokerManager.getIntence().DizhuPosition = pos;
        // The head is switched at most once between results, because the counter is only reset by
        // setJieSuan.
        if (nShowDizhu == 0)
        {
            GameNpc.getIntance().setHeroHead(pos, true);
            ++nShowDizhu;
        }

        string[] cardId = { string.Empty, string.Empty, string.Empty };
        
        for (int i = 0; i < cardId.Length; i++)
        {
            cardId[i] = string.Empty;
        }
        
        string[] fields = msg.Remove(0, 1).TrimStart(new char[] { ',' }).Split(new char[] { ',' });

        //地主手牌处理
        string orCard = fields[0];//手牌
        
        if (fields.Length > 3)
        {
            try
            {
                for (int i = 0; i < 3; i++)
                {
                    cardId[i] = fields[i + 2];
                }
                PokerManager.getIntence().upDateDipai(cardId);
            }
            catch
            {
            }
        }

        PokerManager.getIntence().ResetCardPosition();
        //清理文字
        setWaiChuaiDizhuText(0, false);
        setWaiChuaiDizhuText(1, false);
          
    }
    /// <summary>
    /// datastr is "handCards;count1;count2", and "-1" in any slot leaves that part unchanged.
    /// Example "-1;15;-1" only sets seat 1's card count to 15.
    /// </summary>
    public void UpdateHandCards(string datastr)
    {
        string[] fields = datastr.Split(new char[] { ';' });
        string cardCount1, cardCount2, orcards;

        orcards = fields[0];
        cardCount1 = fields[1];
        cardCount2 = fields[2];
        
        string[] cards = fields[0].Split(new char[] { ',' });
        if (!cards[0].Equals("-1"))
        {
            PokerManager.getIntence().UpdateHandCardsNoRemove(PokerManager.arrSort(cards));
        }
        if (!cardCount1.Equals("-1"))
        {
            GameText.getIntance().updatePlayerCardCount(1, cardCount1);
        }
        if (!cardCount2.Equals("-1"))
        {
            GameText.getIntance().updatePlayerCardCount(2, cardCount2);
        }

    }

    public void ReceivePlayTiles(string datastr)
    {
    }


    /// <summary>
    /// Ends the game state and stops the background music; datastr is not read.
    /// </summary>
    public void ShowLeftTiles(string datastr)
    {
        gamestart_state = 0;
        StopBgSound();
    }
    
    
    /// <summary>
    /// 如果该玩家退出游戏房间玩家显示消失
    /// </summary>
    /// <param name="datastr">类型</param>
    public void Player_Exit(string datastr)
    {
        if (gamestart_state == 0)
        {
            int upos = int.Parse(datastr);
            upos = GameSdkConfig.GetDisplaySite(upos);
            if (myddzpanel.activeSelf)
            {
                GameNpc.getIntance().showHero(upos, false);
            }
            UIManage.SetUSiteVisable(upos, false);
            Player player = TableDesk.Players[upos];
            UIManage uimanage = UIManage.getInstance();
            if (player != null)
            {
                player.ClearPleyerInfo();
            }
            uimanage.CloseFunToolsBtn(false);
        }
    }

    public void GameEnd(string datastr)//used
    {
        gamestart_state = 0;
        
    }
    /// <summary>
    /// 处理玩家准备图片显示
    /// </summary>
    /// <param name="msg"></param>
    public void SetPlayerReady(string msg, bool isShow)
    {
        UIManage.getInstance().setReadyShow(msg, isShow);
    }

    /// <summary>
    /// msg holds one character per seat in server order, and '1' marks that seat ready. A msg
    /// shorter than GetPlayerCount throws. Nothing happens once a game has started.
    /// </summary>
    internal void SetPlayerReadyState(string msg)
    {
        if (gamestart_state == 0)
        {
            int pCount = GameSdkConfig.GetPlayerCount();
            for (int i = 0; i < pCount; i++)
            {
                if (msg[i] == '1')
                {
                    SetPlayer_Ready(i);
                }
            }
        }
    }

    /// <summary>
    /// 传入玩家准备位置
    /// </summary>
    public void Player_Ready(string str)//used
    {
        if (gamestart_state == 0)
        {
            int pos = int.Parse(str);
            SetPlayer_Ready(pos);
        }
    }
    /// <summary>
    /// 玩家准备开始游戏
    /// </summary>
    /// <param name="pos">玩家准备位置</param>
    void SetPlayer_Ready(int pos)
    {
        pos = GameSdkConfig.GetDisplaySite(pos); 
        if (isReconnectGame == 1)
        {
            ExitGameTable();
            PokerManager.ClearAllCardUI();
        }
        if (TableDesk.Players[pos] != null)
        {
            TableDesk.Players[pos].State = (byte)PlayerState.Ready;
        }
        if (pos == 0)
        {
            int rtype = m_GameClient.GetCurRoomType();
            UIGameTools.getInstance().ShowRoomNamePanel(true, rtype);
            UIManage.getInstance().CloseFunToolsBtn(true);
            UIManage.getInstance().ResetGetTilePanel();
        }
    }

    public void Talk_ZPL(string str)
    {
    }

    /// <summary>
    /// null or empty hides the notice; any other text shows it.
    /// </summary>
    void SetNotifyMessage(string msg)
    {
        bool is_visable = false;
        if (msg != null)
        {
            if (msg != string.Empty)
            {
                is_visable = true;
            }
        }
        UIManage.SetNotifyMessage(msg, is_visable);
    }

    /// <summary>
    /// GameState is set to Wait before the switch, so a state set while handling this one (for
    /// example LoginRoomSuccess from ExitGameTable) survives to the next Update instead of being
    /// lost. States 1–10 disarm the login timeout. States without a case, such as GameEnd or
    /// ExitRoom, are only consumed.
    /// </summary>
    void CheckLoginState(GameStateType type)
    {
        UIManage uimanage = UIManage.getInstance();
        GameState = GameStateType.Wait;
        int state = (int)type;
        if ((state > 0) && (state < 11))
        {
            SetLoginTimeOut(0);
        }
        switch (type)
        {
            case GameStateType.EnterGame:
                UIManage.ShowWaiterAni(false);
                SetNotifyMessage(string.Empty);
                break;
            case GameStateType.LoginHallSuccess:
                isReconnectGame = 0;
                if (gamestart_state == 0)
                {
                    UIGameTools.getInstance().ShowRoomNamePanel(true, -1);
                    uimanage.ShowRoomList(null);
                    Login.getInstance().LoadGameScreen("success");
                    SetMyInfo();
                }
                last_netchange_time = 0;
                t_check_net = 0;
                GameRoom_NameLable.text = GameSdkConfig.GetCurRoomName(-1);
                break;
            case GameStateType.LoginHallFail:
                if (gamestart_state == 0)
                {
                    UIGameTools.getInstance().ShowRoomNamePanel(false, -1);
                    UIManage.ShowWaiterAni(false);
                    gamescene_type = 0;
                    Login.getInstance().SetLoginVisible(true);
                    Login.getInstance().ShowLoginError(GameClientMsg);
                }
                break;
            case GameStateType.LoginRoomSuccess:
                OnLoginRoomOk();
                UIManage.SystemTips[0].text = string.Empty;
                UIManage.SystemTips[0].enabled = false;
                // A non-zero t_check_net turns on the once-per-second network check in Update.
                t_check_net = Time.time;
                last_netchange_time = 0;

                SoundHelper.PlayerSex[0] = hall_userinfo[4];
                int rtype = m_GameClient.GetCurRoomType();
                GameRoom_NameLable.text = GameSdkConfig.GetCurRoomName(rtype);
                break;
            case GameStateType.LoginRoomFail:
                uimanage.ShowRoomList(GameClientMsg);
                break;
            case GameStateType.Reg_ing:
                UIManage.ShowWaiterAni(true);
                break;
            case GameStateType.Reg_fail:
                UIManage.ShowWaiterAni(false);
                Reg.instance.SetBtn_RegVisable(true, true, GameClientMsg);
                break;
            case GameStateType.Reg_ok:
                UIManage.ShowWaiterAni(false);
                Reg.instance.re_register_send(GameClientMsg);
                break;
            case GameStateType.Reg_quname:
                Reg.instance.re_check_name_is_Exist(GameClientMsg);
                break;

            case GameStateType.GameContinue:
                uimanage.ShowStartBtn(1);
                break;
            case GameStateType.Ready:
                UIManage.ShowWaiterAni(false);
                break;
            case GameStateType.GameStart:
                UIManage.ShowWaiterAni(false);
                uimanage.HiddenStartBtnPanel();
                gamestart_state = 1;
                gamescene_type = 3;
                SetNotifyMessage(string.Empty);
                break;
            // The current reachability becomes the new baseline, so the network check does not
            // treat the disconnect itself as a network switch.
            case GameStateType.Disconnection:
                isReconnectGame = 1;
                c_net_state = Application.internetReachability;
                use_net_state = c_net_state;
                last_netchange_time = 0;
                
                UIManage.getInstance().setMyMessageBoxShowOrNot(UIManage.RECON_MSG_STR, true);
                break;
            case GameStateType.PaiDui:
                if (m_GameClient != null)
                {
                    bool iswait = m_GameClient.tableWinIsShow();
                    if (iswait)
                    {
                        SetNotifyMessage("正在配桌中...");
                    }
                    else
                    {
                        SetNotifyMessage((CurrentPaiDuiNum) + " 名玩家正在排队...");
                    }
                }
                break;
            case GameStateType.ShowMessageBox:
                OnShowMessageBox();
                break;
        }
    }

    /// <summary>
    /// The pending action is read, then MssageBoxActType is set to 0 while the box is open; only
    /// the last branch sets it back to -1. Actions of EnterGame (10) or above stop the music. 20
    /// shows the version box. 12 with a null text leaves the table without a box. 11, 12 and 13
    /// clear the desk and close through ExitGameTable, with 13 also offering the start button for
    /// CurrentdTime seconds. 10 and 14 log out of the room when the box closes.
    /// </summary>
    void OnShowMessageBox()
    {
        UIManage.ShowWaiterAni(false);
        int actType = MssageBoxActType;
        MssageBoxActType = 0;
        if (actType >= (int)GameStateType.EnterGame)
        {
            StopBgSound();
        }
        if (actType == 20)
        {
            UIMsgBox.ShowMsxBox(MessageBoxText, ErrClientVersion);
            return;
        }
        // 12 is the same number as WaitReady. With a non-null text this case falls through to the
        // branch below.
        if ((actType == 12) && (MessageBoxText == null))
        {
            ExitGameTable();
            return;
        }
        if ((actType == (int)GameStateType.ExitGame) || (actType == (int)GameStateType.WaitReady)
            || (actType == (int)GameStateType.Ready))
        {
            PokerManager.ClearAllCardUI();
            getInstance().clearDesk();
            if (actType == (int)GameStateType.Ready)
            {
                UIManage.getInstance().ShowStartBtn(0);
                SetButtonObjectAction(startbtn, true);
                GameClock.getIntence().startDaojishi(CurrentdTime, 0, updateStartbtn);
            }
            UIMsgBox.ShowMsxBox(MessageBoxText, ExitGameTable);
            return;
        }
        if ((actType == (int)GameStateType.EnterGame) || (actType == (int)GameStateType.CheckRooming))
        {
            UIMsgBox.ShowMsxBox(MessageBoxText, LogoutGameRoom);
            return;
        }
        UIMsgBox.ShowMsxBox(MessageBoxText, null);
        MssageBoxActType = -1;
        return;
    }

    //开始按钮显示与隐藏
    public void SetButtonObjectAction(GameObject button, bool show)
    {
        startbtn.SetActive(show);
    }

    void updateStartbtn()
    {
        SetButtonObjectAction(startbtn, false);
    }

    /// <summary>
    /// Opens the download URL from GameClient.gamehall_down_url when it is not null, then quits
    /// through ExitApp.
    /// </summary>
    void ErrClientVersion()
    {
        string url = PeldaVio.Comm.GameClient.gamehall_down_url;

        DebugMsg(url);
        if (url != null)
        {
            Application.OpenURL(url);
        }
        ExitApp();
    }

    /// <summary>
    /// Marks the table scene, and sets ShowMsg_Type to 1 when the client reports a reconnected
    /// game.
    /// </summary>
    public void OnGameTableShow()
    {
        if (m_GameClient != null)
        {
            gamescene_type = 3;
            if (m_GameClient.isreconn_game == 1)
            {
                UIManage.ShowMsg_Type = 1;
            }
        }
    }

    /// <summary>
    /// Between games, this takes the client's reconnect flag and enables tobeReConnect by setting
    /// DisconnectionType to 1. A normal login raises the scene to at least 2 and shows the start
    /// button. A reconnect runs ExitGameTable while isReconnectGame is still 1, so seats are kept,
    /// then sets the table scene. If a game is marked running but the client reports no reconnect,
    /// the game is treated as over and the ExitGame message box is shown.
    /// </summary>
    void OnLoginRoomOk()//used
    {
        if (gamestart_state == 0)
        {//未开始
            isReconnectGame = m_GameClient.isreconn_game;
            UIManage uimanage = UIManage.getInstance();
            UIManage.ShowWaiterAni(false);//关闭等待动画
            uimanage.ShowPanelSet(false);
            SetNotifyMessage(string.Empty);//设置左下文字
            DisconnectionType = 1;
            if (isReconnectGame == 0)
            {//已进入游戏房间
                if (gamescene_type < 2)
                {
                    gamescene_type = 2;
                }
                int rtype = m_GameClient.GetCurRoomType();
                UIGameTools.getInstance().ShowRoomNamePanel(true, rtype);
                uimanage.ShowStartBtn(0);
            }
            else
            {
                ExitGameTable();
                PokerManager.ClearAllCardUI();
                gamescene_type = 3;
            }
            isReconnectGame = 0;
        }
        else if (m_GameClient.isreconn_game == 0)
        {
            gamestart_state = 0;
            isReconnectGame = 0;
            MssageBoxActType = (int)GameStateType.ExitGame;
            PokerManager.ClearAllCardUI();
            MessageBoxText = "游戏已经结束，请重新开始新游戏。";
            OnShowMessageBox();
        }
    }

    /// <summary>
    /// gamestart_state is cleared first because Player_Exit only acts while it is 0. Seat clearing,
    /// the start button and the queued LoginRoomSuccess happen only when isReconnectGame is 0.
    /// Seats "2" and "3" are cleared only when mj_table_type is 0. The music stop, head panels,
    /// reconnect flag and message-box action are reset on every call.
    /// </summary>
    void ExitGameTable()
    {
        gamestart_state = 0;
        PokerManager.isCanClicktuoguan = false;
        UIManage.HideReady();
        UIManage uimanage = UIManage.getInstance();
        if (isReconnectGame == 0)
        {
            ClearGameTable();
            Player_Exit("1");
            if (GameSdkConfig.mj_table_type == 0)
            {
                Player_Exit("2");
                Player_Exit("3");
            }
            uimanage.ShowStartBtn(0);
            if (gamescene_type > 0)
            {
                GameState = GameStateType.LoginRoomSuccess;
            }
            gamescene_type = 2;
        }
        StopBgSound();
        uimanage.CloseAllHeadPanel();
        isReconnectGame = 0;
        MssageBoxActType = -1;
    }
    /// <summary>
    /// Leaves at once between games; during a game it asks first and calls LogoutGameRoom on
    /// confirm.
    /// </summary>
    void OnClickExitRoom()
    {
        if (gamestart_state == 0)
        {
            LogoutGameRoom();
            myddzpanel.SetActive(false);
        }
        else
        {
            MssageBoxActType = 0;
            UIMsgBox.ShowMsxBox("游戏正在进行中，您确定要退出游戏吗？", LogoutGameRoom, null);
        }
    }

    void StopBgSound()
    {
        SoundHelper.StopSound(SoundType.backSound);
    }

    /// <summary>
    /// GameEnd_0 runs before gamestart_state is cleared, because it is chosen by that value.
    /// ExitGameTable may queue LoginRoomSuccess and set the scene to 2, but the later assignments
    /// of scene 1 and LoginHallSuccess win. As a result, the next Update runs the hall-success path
    /// and reloads the room list.
    /// </summary>
    void LogoutGameRoom()
    {
        if (gamestart_state > 0)
        {
            GameEnd_0();
        }
        t_check_net = 0;
        last_netchange_time = 0;
        gamestart_state = 0;
        isReconnectGame = 0;

        ExitGameTable();
        PokerManager.isCanClicktuoguan = false;
        PokerManager.ClearAllCardUI();
        updateStartbtn();
        DisconnectionType = 0;
        UIManage.ShowWaiterAni(false);
        gamescene_type = 1;
        m_GameClient.LogoutGameRoom();
        GameState = GameStateType.LoginHallSuccess;
        UIManage.getInstance().CloseFunToolsBtn(true) ;
        gamescene_type = 1;
        MssageBoxActType = -1;
        UIManage.getInstance().OpenOrCloseFunPanelmainBtn(false);
        PokerManager.getIntence().DizhuPosition       = -1;
        PokerManager. getIntence().updateCancerTuoguanBtn(false);
        myddzpanel.SetActive(false);
        clearDesk();
        m_GameClient.flushMyInfoInGameHall();
        UIManage.SetPlayerInfo(0, 0, 0, 0);
    }

    /// <summary>
    /// gamescene_type is set to 0 before ExitGameTable, so that call does not queue
    /// LoginRoomSuccess. ExitGameTable still sets the scene to 2 when isReconnectGame is 0, which
    /// is why 0 is assigned again at the end.
    /// </summary>
    void BackToLogin()
    {
        gamestart_state = 0;
        isReconnectGame = 0;
        DisconnectionType = 0;
        StopBgSound();
        m_GameClient.LogoutHall();
        PokerManager.canshow_dipai = false;
        Login.getInstance().SetLoginVisible(true);
        Login.getInstance().login_error.text = string.Empty;
        UIManage.getInstance().ShowPanelSet(false);
        UIManage.SystemTips[0].text = string.Empty;
        UIManage.SystemTips[0].enabled = false;
        UIManage.getInstance().CloseFunToolsBtn(true) ;
        GameRoom_NameLable.text = string.Empty;
        gamescene_type = 0;
        ExitGameTable();
        PokerManager.ClearAllCardUI();
        GameState = GameStateType.Wait;
        UIManage.SetUSiteVisable(0, false);
        UIGameTools.getInstance().ShowRoomNamePanel(false, -1);
        UIManage.SetNotifyMessage(string.Empty, true);
        gamescene_type = 0;
    }

    /// <summary>
    /// Every reset shares one try block, so the first exception silently skips all the resets after
    /// it. Each seat's clock is restarted with time -1 and no callback.
    /// </summary>
    public void clearDesk()
    {
        try {
               SetPlayerReady(string.Empty, false);
               z_jiaofen[4].SetActive(false);
               setChuaiButtonShow(false);
               setWaiChuaiDizhuText(0, false);
               setWaiChuaiDizhuText(1, false);
               SetFanChuaiButtonShow(false);
               hideChuaiBUttons();
               showNOBigCard(false);
               GameNpc.getIntance().setdizhuShine(0);
               showFistPlayOrNot(string.Empty, false);
               PokerManager.getIntence().ShowHeiTao4Anmi(-1, false,false);
               PokerManager.getIntence().showOrHideChuaiAndFanchuaiIcon(false, -1, -1);
               for (int i = 0; i < 3; i++)
               {
                   UIManage.getInstance().setGuopaiShowOrHide(i, false);
                   GameClock.getIntence().startDaojishi(-1, i, null);
               }
           }
        catch { }
    }
   public void hideChuaiBUttons()
    {
        gChuPai[3].SetActive(false);
    }
   /// <summary>
   /// The action-button group (gChuPai[3]) is hidden in every case; only btnYaobuqi follows the
   /// flag.
   /// </summary>
   public void showNOBigCard(bool show)//显示要不起的画面
    {
        gChuPai[3].SetActive(false);
        btnYaobuqi.SetActive(show);
    }
    /// <summary>
    /// Rebuilds the table from a ';'-separated snapshot. Field 0 is the seat for DizhuPosition or
    /// "-1", fields 3 and 4 go to showAndUpdateDifen, and field 5 holds three bottom cards. Fields
    /// 6–8 are the seats' desk cards ("-1" shows the pass label, "-2" shows nothing), field 9 is
    /// the ShowHeiTao4Anmi seat, and fields 10 and 11 are icon seats. At least 12 fields are
    /// needed. hei4 = -100 keeps setChuPaiButtonShow from replaying its animation.
    /// </summary>
    public void RecountComm(string datastr)
    {
        hei4 = -100;
        SetLoginTimeOut(0);
        gamestart_state = 1;
        // ExitGameTable reads isReconnectGame, so it must run while the flag is still 1, before it
        // is cleared below; this keeps seat data.
        if(isReconnectGame == 1)
        {
            ExitGameTable();
            PokerManager.ClearAllCardUI();
        }
        PokerManager.canshow_dipai = false;
        PokerManager.isCanClicktuoguan = false;
        isReconnectGame = 0;
        DisconnectionType = 1;
        gamescene_type = 3;
        SetNotifyMessage(string.Empty);
        UIGameTools.getInstance().ShowRoomNamePanel(false, 0);
        UIManage.HideReady();
        SoundHelper.SetBackSoundEnable(true);
        // GameStart makes the next Update set gamestart_state 1 and scene 3, hide the start button
        // and clear the notice.
        GameState = GameStateType.GameStart;
        string[] fields = datastr.Split(new char[] { ';' });

        //清理
        clearDesk();
        PokerManager.ClearAllCardUI();

        PokerManager poker = PokerManager.getIntence();
        GameNpc gNpc = GameNpc.getIntance();
        UIManage uiManage = UIManage.getInstance();
        if (fields[0].Equals("-1"))
        {
            //玩家未叫分
            for (int i = 0; i < 3; i++)
            {
                gNpc.showHero(i, true);
                gNpc.setHeroHead(i, false);
            }

        }
        else//显示叫分完的界面
        {
            poker.DizhuPosition = int.Parse(fields[0]);
            for (int i = 0; i < 3; i++)
            {
                gNpc.showHero(i, true);
            }
            gNpc.setHeroHead(int.Parse(fields[0]), true);//切换人物模型状态
        }
        poker.showAndUpdateDifen(fields[3],fields[4]);
       
        //已经叫分的情况
        string[] tmpCards = fields[5].Split(new char[] { ',' });
        // The bottom cards are shown only when exactly three are listed and the first parses above
        // 0; a non-numeric first entry throws.
        if (tmpCards.Length == 3&&int.Parse(tmpCards[0])>0)
        {
            PokerManager.getIntence().upDateDipai(tmpCards);//地主底牌处理
            PokerManager.isShowPhoneInfo = false;
            poker.pressPhoneInfo();

        }
        for (int i = 0; i < 3; i++)
        {
            string seatCards = fields[6 + i];
            if (seatCards.Equals("-1"))
            {
                uiManage.setGuopaiShowOrHide(i, true);

            }
            else if (!seatCards.Equals("-2"))
            {
                string[] cards = seatCards.Split(new char[] { ',' });
                if (i == 0)
                {
                    PokerManager.showPokerForSend(cards, new Vector3(0, 0, 0), new Vector3(0, 315, 0), 0.15f, true);
                }
                else
                {
                    poker.sendPokerForPlayer(cards, i, pokerShowPnl[i], 0f);
                }
            }
        }
        //如果四炸则开启四炸
        int heiTao4Site = int.Parse(fields[9]);
        if (heiTao4Site >= 0 && heiTao4Site < 3)
        {
            poker.ShowHeiTao4Anmi(heiTao4Site, true, false);
        }
        int nChuai = int.Parse(fields[10]);
        poker.showOrHideChuaiAndFanchuaiIcon(true, nChuai, 0);
        int nFanChuai = int.Parse(fields[11]);
        poker.showOrHideChuaiAndFanchuaiIcon(true, nFanChuai, 1);
    }

    /// <summary>
    /// '0' hides the cancel-tuoguan button and the ready marks. '1' shows that button and opens the
    /// top menu. Any other first character does nothing.
    /// </summary>
    public void UpdatePlayerState(string datastr)
    {
        if (datastr.Substring(0, 1).Equals("0"))
        {
            PokerManager.getIntence().updateCancerTuoguanBtn(false);
            UIManage.getInstance().setReadyShow(string.Empty, false);
        }
        else if (datastr.Substring(0, 1).Equals("1"))
        {
            PokerManager.getIntence().updateCancerTuoguanBtn(true);
            pressbtnMenu();
        }
    }

    void TuoGuan()
    {
        ClientAction.TuoGuan();
    }

    /// <summary>
    /// Clears the head counter, stores the result text, turns the music off and shows the result.
    /// </summary>
    public void setJieSuan(string msg)
    {
        PokerManager.getIntence().pressBg();
        nShowDizhu = 0;
        SetNotifyMessage(string.Empty);
        JIESuan = msg;

        SoundHelper.SetBackSoundEnable(false);
        playJieSuan(msg);
    }

    /// <summary>
    /// Lead characters 0, 1 and 2 all pass the remaining comma list to setScoreForplayer. Example
    /// "015,-5,-10": scores ["15","-5","-10"], and 15 &gt; 0 plays the win sound. Any other lead
    /// character skips setScoreForplayer but still plays a sound and resets the table display. A
    /// non-numeric first score throws.
    /// </summary>
    private void playJieSuan(string JIESuan)
    {
        if (JIESuan != string.Empty)
        {
            string[] scores = JIESuan.Remove(0, 1).Split(new char[] { ',' });
            if (JIESuan.Substring(0, 1).Equals("0"))
            {
                GameText.getIntance().setScoreForplayer(scores);
            }
            else if (JIESuan.Substring(0, 1).Equals("1"))
            {
                GameText.getIntance().setScoreForplayer(scores);
            }
            else if (JIESuan.Substring(0, 1).Equals("2"))
            {
                GameText.getIntance().setScoreForplayer(scores);
            }
            if (int.Parse(scores[0]) > 0)
            {
                SoundHelper.PlaySound(SoundHelper.E_win, SoundType.uiSound, false);
            }
            else
            {
                SoundHelper.PlaySound(SoundHelper.E_lose, SoundType.uiSound, false);
            }
            UIManage.getInstance().ShowStartBtn(1);
            gChuPai[3].SetActive(false);
            PokerManager.getIntence().updateCancerTuoguanBtn(false);
            PokerManager.getIntence().showAndUpdateDifen("0", "1");
            PokerManager.getIntence().DizhuPosition = -1;
            PokerManager.getIntence().NWhoChuaiPosition = -1;
        }
    }

    /// <summary>
    /// Hiding passes seat -1. Showing reads the seat from msg[0] and keeps it in Num1Position for
    /// the next button update.
    /// </summary>
    public void showFistPlayOrNot(string msg, bool show)
    {
        int firstPos = -1;
        if (show)
        {
            firstPos = msg[0] - '0';
            Num1Position = firstPos;
        }
        PokerManager.getIntence().showOrHideFirstText(firstPos, show);
    }

    /// <summary>
    /// 根据pos清理桌面上出牌区的牌
    /// </summary>
    /// <param name="pos"></param>
    void ClearCardByposi(int pos)
    {
        switch (pos)
        {
            case 0:
                PokerManager.DeleteNowCardFromDesk(PokerManager.nowSendCard);
                PokerManager.nowSendCard.Clear();
                break;
            case 1:
                PokerManager.DeleteNowCardFromDesk(PokerManager.p1Cards);
                PokerManager.p1Cards.Clear();
                break;
            case 2:
                PokerManager.DeleteNowCardFromDesk(PokerManager.p2Cards);
                PokerManager.p2Cards.Clear();
                break;
        }
    }

    /// <summary>
    /// Only the first character selects an action: '0' starts the item display, '1' finishes it and
    /// '7' shows a broadcast. The other listed cases and unknown characters are ignored. An empty
    /// datastr throws.
    /// </summary>
    public void RenWu(string datastr)//任务完成  信息数据 string  ";"分割 第一个数为任务id 其他为同一个任务不同奖项奖励数量
    {
        UIManage uimanage = UIManage.getInstance();
        char type = datastr[0];
        string content = datastr.Substring(1);
        switch (type)
        {
            case '0'://开始
                PokerManager.getIntence().showZhuaPaiRenWu(content);
                break;
            case '1'://完成
                uimanage.FinishRenWu(content);
                break;
            case '3':
                break;
            case '4':
                break;
            case '7'://系统广播
                uimanage.ShowJuBaoPen(content);
                break;
            case '8':
                break;
            case '9':
                break;
        }
    }
    /// <summary>
    /// Adds the text to the RollText instance's scrolling text.
    /// </summary>
    public void ShowSystemRollText(string datastr)
    {
        RollText.salf.AddText(datastr);
    }
    public void OnClickPassOpBtn()
    {
      
    }

}
