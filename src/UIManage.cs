/*
 * Drives the NGUI interface of a card-game client as a singleton component, whose instance is set
 * in Awake and whose panels, buttons and labels are looked up in Start. Each frame it handles any
 * pending notification request and keeps the room panel at unit scale. The lobby path runs from
 * SetRoomListInfo, which parses GameManage.RecRoomInfo into GameManage.RoomListInfo, to
 * SetRoomInfo, which fills up to six room slots, and then to roomIndexClick, which logs into the
 * chosen room. SetNotifyMessage, ShowWaiterAni, WaiterIsShow and RoomIsShow are static entry
 * points that do nothing, or return false, while instance is null. The rest shows the start and
 * ready buttons, reward tips chained through Invoke and tween callbacks, and the quick-chat tabs
 * and speech bubbles.
 */
using System;
using System.Collections;
using System.Security.Cryptography;

using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UIManage : uiControl
{
	public Transform SetBtn;
	public Transform FunnyTalkBtn;
	public Transform Waiter;
	public Transform uiRoot;
	private Desk desk;
	/// <summary>
	/// Six fixed slots, filled in Start from LobbyRooms/RoomGrid/Room0..Room5. SetRoomInfo fills
	/// slot i from room-list entry i, so the list must hold at most six entries.
	/// </summary>
	private Transform[] rooms = new Transform[6];
	private UISprite[] roomBack = new UISprite[6];//大厅里的房间图片数组
	/// <summary>
	/// Assigned in Awake and read through getInstance and the static helpers below.
	/// </summary>
	public static UIManage instance = null;
    /// <summary>
    /// Holds the last value passed to ShowWaiter. WaiterIsShow also checks that the Waiter object
    /// is actually active.
    /// </summary>
    public static bool b_WaiterIsShow = false;
	public Transform ZhuaPai_RenWu;
	public Transform XinShou_RenWu;
	public Transform ZheZhao_RenWu;
	public Transform JuBaoPen;
	public Color renWu_mjColor;
    public GameObject renwuPanel;

    public Transform[] FunnyTalkPanels;
	public Transform[] FunnyTalkTxts;

	/// <summary>
	/// Filled in Start in the fixed order btnSet, btnRoom, btnClose. SettingBtnEnable uses that
	/// order for its index.
	/// </summary>
	public static Transform[] GameSetting_Btn = new Transform[3];
    /// <summary>
    /// Labels tips0 and tips1 from SysTips. dealShowMessage compares tips0's text with
    /// RECON_MSG_STR before clearing the message.
    /// </summary>
    public static UILabel[] SystemTips = new UILabel[2];

	public ParticleSystem RenWu_pangxie;
	public ParticleSystem RenWu_saipai;
	public UILabel RenWuTip;
	public Login LoginPan;
	public string[] GameStringTip;
	public static int MenKan = 0;
    public static Transform frm_gameSetting;
    public BoxCollider Btn_She;
	
	public static int[] currDijin = new int[3] ;
	public static int[] currBeiLv = new int[3];
	
    public static int currRoomDijin = 0;
    public static int currRoomBeiLv = 0;
	
	private UILabel roomTips;
	private UILabel roomTipsJBBG;//经典豹顶所加屏蔽标签
	private string roomTxtStr;
    public GameObject Obj_FunBtns;
    public GameObject FunnyTalkBtns;
    public UIPanel panelSet;
    public static int[] DeskDijin;
    public static int[] DeskBeiLv;
    public static byte[,] DeskRState;
    public static bool IsReve2_2;

    private UILabel lableDeskid;
    private UILabel lableDiFen;
    public GameObject[] z_uiReady;
    public GameObject z_funPanelMainBtn;
    public GameObject[] z_uiGuopai;
    private UIPanel PanelMain;
    private GameObject ButtonKaishi;
    private GameObject ButtonZhunBei;
    private GameObject ButtonBackToLobby;
    private GameObject buttonUnAuto;
	//系统提示信息框
    public GameObject myMessageBox;
    public UIScrollBar panelsetBar;
    public UIPanel scorllViewpan;
    /// <summary>
    /// Counts only the rooms SetRoomInfo left visible, meaning a state below 4. updateLobbylist
    /// picks the grid layout from it.
    /// </summary>
    private int bCount = 0;//记录有几个正常的房间
    /// <summary>
    /// Compared by exact string equality in setMyMessageBoxShowOrNot, which uses it to show the
    /// network icon, and in dealShowMessage. Editing this text changes both checks together.
    /// </summary>
    public static string RECON_MSG_STR = "网络中断，正在重连中....";
    /// <summary>
    /// Time.time when the reconnect message was last shown. Zero means no clear-timer is pending.
    /// </summary>
    public static float last_reconmsg_time = 0;
    /// <summary>
    /// Set by other code and consumed once on the next Update, which resets it to 0.
    /// </summary>
    public static int ShowMsg_Type = 0;   // 1 回到游戏    2 断线重连
  

    public UILabel[] z_PangxieAndDou;//我的U信息（螃蟹和比赛牌）

    public GameObject ZhuaiPaiRenWuTips;//任务嘉奖
	
    /// <summary>
    /// msg is a seat number parsed with Convert.ToInt32, which throws on non-numeric text. Seats 0
    /// to 2 switch on their own indicator without hiding the others, while any other number only
    /// plays the sound. Passing isShowReady false, or a null msg, hides every indicator.
    /// </summary>
    public void setReadyShow(string msg, bool isShowReady){
        if (isShowReady && msg != null) {
            int sit = Convert.ToInt32(msg);
            switch (sit) {
                case 0:
                    z_uiReady[0].SetActive(true);
                    break;
                case 1:
                    z_uiReady[1].SetActive(true);
                    break;
                case 2:
                    z_uiReady[2].SetActive(true);
                    break;
                default:
                    break;
            }
            SoundHelper.PlaySound(SoundHelper.E_Zhunbei, SoundType.effectSound, false);
        }
        else {
            for (int i = 0; i < z_uiReady.Length; i++) {
                z_uiReady[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Index 0 of z_PangxieAndDou receives dou and index 1 receives pangxie. There is no null check
    /// on the instance, so this must not run before Awake.
    /// </summary>
    public static void showPlayerPangxieAndDou(string  dou,string pangxie)
    {
        getInstance().z_PangxieAndDou[0].text = dou;
        getInstance().z_PangxieAndDou[1].text = pangxie;
        
    }

    /// <summary>
    /// Shows or hides the game panel and the main function button together. initPokerShowPnl runs
    /// only when showing.
    /// </summary>
    public void showDdzPanel(bool show) {
        GameManage.getInstance().myddzpanel.SetActive(show);
        this.OpenOrCloseFunPanelmainBtn(show);
        if (show) {
            GameManage.initPokerShowPnl();
        }
    }

    public void OpenOrCloseFunPanelmainBtn(bool show)
    {
        z_funPanelMainBtn.SetActive(show);
    
    }

    /// <summary>
    /// playe must be between 0 and 2. Values of 3 and above are ignored.
    /// </summary>
    public void setGuopaiShowOrHide(int playe, bool show) {
        if (playe < 3) {
            z_uiGuopai[playe].SetActive(show);
        }
    }


    // Use this for initialization
    void Awake()
    {
        // Awake runs before any Start in the scene, so other components can rely on getInstance
        // from their own Start.
        instance = this;
    }

    public static UIManage getInstance()
    {
        return instance;
    }
	
    void Start ()
    {
		// The lookups below must finish before HiddenStartBtnPanel and ShowWaiter are called near
		// the end, because both use the cached objects.
		desk = GameManage.getInstance().TableDesk;
        panelSet = uiRoot.FindChild("PanelSet").GetComponent<UIPanel>();

        Waiter = uiRoot.FindChild("WaiterPanel").GetComponent<UIPanel>().transform;

        // Every room slot starts hidden with its collider off, so nothing is clickable until
        // SetRoomInfo fills it.
        for (int i = 0; i < 6; i++)
        {
            Transform room = panelSet.transform.FindChild("LobbyRooms/RoomGrid/Room" + i);
            rooms[i] = room;
            roomBack[i] = room.FindChild("Background").GetComponent<UISprite>();
            rooms[i].gameObject.SetActive(false);

            rooms[i].collider.enabled = false;
        }
        // The extra tip label starts disabled, and ShowPanelSet disables it again each time the
        // panel opens.
        roomTipsJBBG = panelSet.transform.FindChild("tips2").GetComponent<UILabel>();//用于经典豹顶所加屏蔽标签的引入
        roomTipsJBBG.enabled = false;
        panelSet.gameObject.SetActive(false);

        PanelMain = uiRoot.FindChild("mainButton").GetComponent<UIPanel>();
        ButtonKaishi = PanelMain.transform.FindChild("btnKaishi").gameObject;
        ButtonZhunBei = PanelMain.transform.FindChild("btnZhunbei").gameObject;
        ButtonBackToLobby = PanelMain.transform.FindChild("btnBackTolobby").gameObject;
        buttonUnAuto = PanelMain.transform.FindChild("btnUnAuto").gameObject;
        Transform PanelFunction = uiRoot.FindChild("PanelFunction");
        frm_gameSetting = PanelFunction.FindChild("mainbtn").FindChild("SetPanel");

        // The order here sets the index that SettingBtnEnable takes: 0, 1, 2.
        GameSetting_Btn[0] = frm_gameSetting.FindChild("btnSet");
        GameSetting_Btn[1] = frm_gameSetting.FindChild("btnRoom");
        GameSetting_Btn[2] = frm_gameSetting.FindChild("btnClose");


        Transform tran_SysTips = PanelFunction.FindChild("SysTips");

        for (int i = 0; i < 2; i++)
        {
            SystemTips[i] = tran_SysTips.FindChild("tips" + i).GetComponent<UILabel>();
            SystemTips[i].enabled = false;
        }


        Transform PanelRight = PanelFunction.FindChild("mainbtn");

        // Clears the start, ready, back-to-lobby and unauto buttons and switches off the countdown
        // auto flag.
        HiddenStartBtnPanel();

        Obj_FunBtns.SetActive(false);
        InitFunnyTalk();
        SetFunnyTalkBtnsVisible(false);
        InitFunnyTalkTxt();
        InitUI();
        ShowWaiter(false);

		CloseAllHeadPanel();
    }

    /// <summary>
    /// Reads and resets ShowMsg_Type before acting on it, so each request is handled exactly once.
    /// Type 1 shows the back-to-game text and hides the start panel. Type 2 shows the reconnect
    /// text and starts a 1.2-second timer.
    /// </summary>
    private void dealShowMessage()
    {
        if (ShowMsg_Type > 0)
        {
            int type = ShowMsg_Type;
            ShowMsg_Type = 0;
            if (type == 1)
            {
                UIManage.SetNotifyMessage("正回到游戏.....", true);
                HiddenStartBtnPanel();

            }
            else if (type == 2)
            {
                SetNotifyMessage(RECON_MSG_STR, true);
                last_reconmsg_time = Time.time;
            }
        }

        // Example: the reconnect message is shown at Time.time 10.0 and is cleared on the first
        // frame after 11.2. It is cleared only if tips0 still holds the reconnect text, so a newer
        // message is left in place.
        if (last_reconmsg_time > 0 && (last_reconmsg_time + 1.2) < Time.time)
        {
            last_reconmsg_time = 0;
            if (SystemTips[0].text == RECON_MSG_STR)
            {
                SetNotifyMessage(string.Empty, false);
            }
        }
    }



    /// <summary>
    /// The box is shown with msg whatever show holds. Callers hide it by passing an empty string.
    /// The spinner is hidden first so the two never show together.
    /// </summary>
    static internal void SetNotifyMessage(string msg, bool show) {
        // Does nothing while instance is null. The box is hidden first and then redrawn from msg.
        if (instance != null) {
            instance.myMessageBox.SetActive(false);
            ShowWaiterAni(false);
            instance.setMyMessageBoxShowOrNot(msg, true);
        }
    }
    /// <summary>
    /// 小灰盒提示信息
    /// </summary>
    /// <param name="message">消息体</param>
    /// <param name="show">是否显示</param>
    public void setMyMessageBoxShowOrNot(string message, bool show) {
        // The box is always hidden first. It becomes visible again only when show is true and
        // message is non-empty, and a null or empty message leaves it hidden. The network icon is
        // reset each time and turned back on only for RECON_MSG_STR. The spinner is hidden
        // whenever the box appears.
        myMessageBox.SetActive(false);
        if (show) {
            if (message != null && !message.Equals(string.Empty)) {
                ShowWaiter(false);
                myMessageBox.SetActive(true);
                myMessageBox.transform.FindChild("bg/neticon").gameObject.SetActive(false);
                myMessageBox.transform.FindChild("bg/tips").gameObject.GetComponent<UILabel>().text =message;
                if (message.Equals(RECON_MSG_STR)) {
                    myMessageBox.transform.FindChild("bg/neticon").gameObject.SetActive(true);
                }
            }
            else if (message != null && message.Equals(string.Empty)) {
                myMessageBox.SetActive(false);
            }
            else {
                myMessageBox.SetActive(false);
            }
        }
        else {
           myMessageBox.SetActive(false);
        }
    }

    /// <summary>
    /// 处理信息提示框的动作
    /// </summary>
    /// <param name="tar"></param>
    /// <param name="msg"></param>
    public void updateSysTemTipsAction(GameObject tar, string msg) {
        // A non-empty msg slides the target from y -800 to -391, and an empty msg slides it back.
        // A null msg does nothing. Each call adds a new 0.2-second TweenPosition. The
        // exact-equality check skips the tween only when the target already rests on the
        // destination y.
        if (msg != null && !(msg.Equals(string.Empty)))
        {
            if (tar.transform.localPosition.y != -391)
            {
                TweenPosition top = tar.AddComponent<TweenPosition>();
                top.from = new Vector3(0, -800, 0);
                top.to = new Vector3(0, -391, 0);
                top.duration = 0.2f;
            }
        }
        else if (msg != null && msg.Equals(string.Empty))
        {
            if (tar.transform.localPosition.y != -800)
            {
                TweenPosition top = tar.AddComponent<TweenPosition>();
                top.from = new Vector3(0, -391, 0);
                top.to = new Vector3(0, -800, 0);
                top.duration = 0.2f;
            }
        }
    }
   
	// Update is called once per frame
	void Update ()
    {
        // Pending messages are handled first, then the room panel's scale is reset.
        dealShowMessage();
		UpdatePanelSet ();
	}
	
	/// <summary>
	/// Hides the quick-chat buttons, panels and bubbles, and the room panel.
	/// </summary>
	public void InitUI()
	{
		SetFunnyTalkBtnsVisible (false);
		InitFunnyTalkTxt ();
        panelSet.gameObject.SetActive(false);
        
	}

    /// <summary>
    /// The BoxCollider's enabled flag acts as the stored state. Only when it differs from boo are
    /// all child widgets and the collider switched together, so repeating the same call costs
    /// nothing. The button must carry a BoxCollider.
    /// </summary>
    private static void SetButtonObjectAct(GameObject button, bool boo)
    {
        BoxCollider boxCol = button.GetComponent<BoxCollider>();

        if (boxCol.enabled != boo)
        {
            UIWidget[] widgets = button.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgets.Length; i++)
            {
                widgets[i].enabled = boo;
            }
            boxCol.enabled = boo;
        }
    }

    /// <summary>
    /// Shows the main button panel and puts the countdown into auto mode.
    /// </summary>
    public void SetAutoControl() {
        PanelMain.enabled = true;
        ShowDaojishi.SetAutoControl(true);
    }

    /// <summary>
    /// Clears only the countdown's auto flag. It does not touch the panel or notify the server, and
    /// SetPlayerState uses it for state '0'.
    /// </summary>
    public  void SetUnAutoControl2() {
        
        ShowDaojishi.SetAutoControl(false);
    }

    /// <summary>
    /// ClientAction.QuitTuoGuan is sent only when the panel is enabled or the countdown is in auto
    /// mode. Both are cleared here, so a second call straight after sends nothing.
    /// </summary>
    public void SetUnAutoControl()
    {
        if (PanelMain.enabled || ShowDaojishi.isAutoControl) {
            
            PanelMain.enabled = false;
            ShowDaojishi.SetAutoControl(false);
            SetButtonObjectAct(buttonUnAuto, false);
            ClientAction.QuitTuoGuan();

        }
    }


    internal bool StartBtnIsShow()
    {
        return PanelMain.enabled;
    }

    /// <summary>
    /// btntype 0 shows only the start button. Any other value shows ready and back-to-lobby
    /// instead. The unauto button is always hidden.
    /// </summary>
    public void ShowStartBtn(int btntype)
    {
       
        if (btntype == 0)
        {
            SetButtonObjectAct(ButtonKaishi, true);
            SetButtonObjectAct(ButtonZhunBei, false);
            SetButtonObjectAct(ButtonBackToLobby, false);
        }
        else
        {
            SetButtonObjectAct(ButtonZhunBei, true);
            SetButtonObjectAct(ButtonBackToLobby, true);
            SetButtonObjectAct(ButtonKaishi, false);
        }
        SetButtonObjectAct(buttonUnAuto, false);

        ShowDaojishi.SetAutoControl(false);
        PanelMain.enabled = true;
     
    }

    /// <summary>
    /// Disables the panel and every button, and turns off the countdown auto flag.
    /// </summary>
    public void HiddenStartBtnPanel()
    {
        PanelMain.enabled = false;
        SetButtonObjectAct(ButtonZhunBei, false);
        SetButtonObjectAct(ButtonKaishi, false);
        SetButtonObjectAct(buttonUnAuto, false);
        SetButtonObjectAct(ButtonBackToLobby, false);
        ShowDaojishi.SetAutoControl(false);
    }

    private void PlayerShowInfo(bool boo)
    {

    }
    private void PlayerPnlShow(int pidx)
    {
        
    }
    private void PlayerPan0Show()
    {
        PlayerPnlShow(0);
    }
    private void PlayerPan1Show()
    {
        PlayerPnlShow(1);
    }
    private void PlayerPan2Show()
    {
        PlayerPnlShow(2);
    }
    private void PlayerPan3Show()
    {
        PlayerPnlShow(3);
    }
    private void PlayerPan0Hidden()
    {
        PlayerShowInfo(false);
    }

    /// <summary>
    /// Forces the room panel back to scale 1 on every frame, overriding any other scaling.
    /// </summary>
    private void UpdatePanelSet()
    {
        panelSet.transform.localScale = new Vector3(1f,1f,1f);
    }
	/// <summary>
	/// Acts only when isAll is true. Each group is closed only if it is active.
	/// </summary>
	internal void CloseFunToolsBtn(bool isAll)
	{
		if(isAll)
		{
			if(FunnyTalkBtns.activeSelf)
			{
                SetFunnyTalkBtnsVisible(false);
			}
			if(Obj_FunBtns.activeSelf)
			{
                SetFunBtnsVisible(false);
			}
		}
	}


    public void SetFunBtnsVisible(bool boo)
    {
    }

	/// <summary>
	/// Closes the quick-chat buttons, then passes the inverse of Obj_FunBtns' active flag to
	/// SetFunBtnsVisible.
	/// </summary>
	public void Btn_Set_Click()
	{
        SetFunnyTalkBtnsVisible(false);
        SetFunBtnsVisible(!Obj_FunBtns.active);

    }	
	/// <summary>
	/// index is the clicked slot. It matches the RoomListInfo entry because SetRoomInfo fills slot
	/// i from entry i. Field 0 of the entry is parsed as the room id. Room clicks are disabled
	/// before logging in so the same room cannot be entered twice.
	/// </summary>
	public void roomIndexClick(int index)
	{

		SetPanelSetEnable (false);
        int rid = int.Parse(GameManage.RoomListInfo[index][0]);
        setMyMessageBoxShowOrNot("登陆房间，请稍等...", true);
        GameManage.LoginToGameRoom(rid);
		ShowWaiter (false);
		
	}

    public void loginRoomByRid(int rid)
    {
        SetPanelSetEnable(false);
        setMyMessageBoxShowOrNot("登陆房间，请稍等...", true);
        GameManage.LoginToGameRoom(rid);
    }
    /// <summary>
    /// Disabling also closes every UIGameTools panel, and enabling hides the spinner. Null room
    /// slots are skipped.
    /// </summary>
    internal void SetPanelSetEnable(bool enable)
    {
        for (int i = 0; i < rooms.Length; i++)
        {
            if (rooms[i] != null)
            {
                rooms[i].collider.enabled = enable;
            }
        }
        if(!enable)
        {
            UIGameTools.getInstance().CloseAllPanel();
        }
        else
        {
            ShowWaiter(false);
        }
        if (panelSet)
        {
            Transform toolsbtnPan = panelSet.transform.FindChild("toolsbtn_pnl");
            if (toolsbtnPan != null)
            {
                int count = toolsbtnPan.childCount;
                for (int i = 0; i < count; i++)
                {
                    Transform child = toolsbtnPan.GetChild(i);
                    // Only active tool buttons that have a collider are switched. Inactive ones
                    // keep their current collider state.
                    if (child != null && child.collider != null && child.gameObject.activeSelf)
                    {
                        child.collider.enabled = enable;
                    }
                }
            }
        }
    }
	/// <summary>
	/// This handler and the five after it each forward a fixed slot number, 0 to 5, to
	/// roomIndexClick.
	/// </summary>
	private void roomClick0()
	{
		roomIndexClick(0);
	}

	private void roomClick1()
	{
		roomIndexClick(1);
	}
	private void roomClick2()
	{
		roomIndexClick(2);
	}
	private void roomClick3()
	{
		roomIndexClick(3);
	}
	private void roomClick4()
	{
		roomIndexClick(4);
	}
	private void roomClick5()
	{
		roomIndexClick(5);
	}
    
    private void ShowPanelSet_ui()
    {
    }


    /// <summary>
    /// Rebuilds the room list with ShowPanelSet(true). A notifymsg longer than three characters
    /// leaves tips0's text as it is; otherwise the text is cleared.
    /// </summary>
    internal void ShowRoomList(string notifymsg)
    {

        ShowWaiterAni(false);

        HiddenStartBtnPanel();
        SetRoomListInfo(true);

        SystemTips[0].enabled = true;

        if (notifymsg != null && notifymsg.Length > 3)
        {
        }
        else
        {
            SystemTips[0].text = string.Empty;
        }
        GameManage.gamescene_type = 1;
    }

    /// <summary>
    /// The panel is activated only when desk.Deskid is 0. In that case gamescene_type becomes 1.
    /// Hiding switches gamescene_type from 1 to 2 and leaves any other value unchanged.
    /// </summary>
    public void ShowPanelSet(bool boo)
    {

        if (boo)
        {
            this.roomTipsJBBG.enabled = false;
            if (this.desk.Deskid == 0)
            {
                GameManage.gamescene_type = 1;
                this.panelSet.gameObject.SetActive(true);
            }
            //防止重复登录
            panelSet.collider.enabled = true;
           
        }
        else
        {
            if (GameManage.gamescene_type == 1)
            {
                GameManage.gamescene_type = 2;
            }
            this.panelSet.gameObject.SetActive(false);
        }
    }

  
	private void ui_hideDibaoFrm()
	{
		
	}
	
	
	
    /// <summary>
    /// Index 0 is btnSet, 1 is btnRoom and 2 is btnClose. Only the collider is switched.
    /// </summary>
    public void SettingBtnEnable(int index, bool val)
    {
 
        Color color = new Color32( 128, 128, 128 ,255);

        if (val)
            color = new Color32( 255, 255, 255 ,255);
 
        GameSetting_Btn[index].collider.enabled =val;
    }

    /// <summary>
    /// Runs 10 frames, each lerping from the current value with t = i/10, so t goes 0, 0.1 … 0.9.
    /// The remaining distance shrinks by the product 1·0.9·…·0.1 ≈ 0.00036, which is close to the
    /// target without being set exactly to it. Hiding deactivates the object at the end.
    /// </summary>
    IEnumerator show_hide_frm(Transform frm,Vector3 topos,bool visible)
    {

        int i = 0;
        float speed = 10;
        Vector3 fromscale = frm.localScale;
        Vector3 toscale = new Vector3(1, 1, 1);
        
        if (!visible)
        {
            toscale = new Vector3(0.01f,0.01f,0.01f);
        }
        while (i < speed)
        {
            frm.localScale = Vector3.Lerp(frm.localScale, toscale, i / speed);
            frm.position = Vector3.Lerp(frm.position, topos, i / speed);
            i++;
            yield return 1;
        }
        if(!visible)
             frm.gameObject.SetActive(false);
        
        
    }
	private void testSend()
	{
		
	}
	public  bool setOperBtnval(string[] op_vals) {

        return true;
	}
     
    private  void SetOpBtnMajiangVal(Transform temp, string op, string index, int mjcount, string paival, string[] a_paival)
    {
        
    }


	public void ShowOperBtns()
	{

	}

    public void HideOperBtns()
    {
        
    }

    private static void SetButtonObjectVisiable(UIPanel panel, bool boo)
    {
        panel.gameObject.SetActive(boo);
    }

	/// <summary>
	/// Passes an empty seat string and false to GameManage's SetPlayerReady.
	/// </summary>
	public static void HideReady()
	{
		GameManage.getInstance ().SetPlayerReady (string.Empty, false);
	}

	/// <summary>
	/// Entry layout: field 0 is the room id, field 2 the state, field 3 the base value shown with
	/// the 底注 suffix, and fields 4 and 5 are label text. All slots are hidden and bCount is reset
	/// before the list is walked.
	/// </summary>
	public void SetRoomInfo(List<string[]> info)
    {
        int state = 0;
        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].gameObject.SetActive(false);
        }
        bCount = 0;
        updateLobbylist();
        for (int i = 0; i <info.Count; i++)
        {
            state = int.Parse(info[i][2]);
			rooms[i].gameObject.SetActive(true);
            rooms[i].collider.enabled = true;
            
            // State 4 passes the filter in SetRoomListInfo but is hidden here. Its labels are
            // emptied and it does not count toward bCount.
            if (state >= 4) //显示为维护状态
            {
                roomBack[i].spriteName = "lobby_roombtn_BG_3";
                rooms[i].Find("diFen").GetComponent<UILabel>().text = string.Empty;
                rooms[i].Find("fengDing").GetComponent<UILabel>().text = string.Empty;
                rooms[i].Find("xianZhi").GetComponent<UILabel>().text = string.Empty;
                rooms[i].Find("xianZhi").GetComponent<UILabel>().enabled = false;
                rooms[i].gameObject.SetActive(false);//维护状态下屏蔽房间
            }
            else
            {
                rooms[i].gameObject.SetActive(true);
                // Example: state 2 selects the sprite lobby_roombtn_BG_2, and field 3 "100" shows
                // as "100底注".
                roomBack[i].spriteName = "lobby_roombtn_BG_" + state;

                rooms[i].Find("diFen").GetComponent<UILabel>().text = info[i][3] + "底注";//step
                rooms[i].Find("fengDing").GetComponent<UILabel>().text = info[i][4];
                rooms[i].Find("xianZhi").GetComponent<UILabel>().text = info[i][5];
                bCount++;
            }
        } 
        updateLobbylist();
        // Asks the grid to lay out the slots again after their visibility changed.
        scorllViewpan.GetComponentInChildren<UIGrid>().repositionNow = true ;
    }
    private void updateLobbylist() {
        
        // With more than three visible rooms the grid pivots top-left and the bar starts at 0.
        // Otherwise the grid is centred and the bar is set to 0.5. The bar is shown in both cases.
        if (bCount > 3) {
            panelsetBar.gameObject.SetActive(true);
            panelSet.GetComponentInChildren<UIGrid>().pivot = UIWidget.Pivot.TopLeft;
            panelsetBar.value = 0;
            
        }
        else {
            panelsetBar.gameObject.SetActive(true);
            panelSet.GetComponentInChildren<UIGrid>().pivot = UIWidget.Pivot.Center;
            panelsetBar.value= 0.5f;
        }
        panelsetBar.ForceUpdate();
        // Resetting the clip offset brings the scroll view back to its start whenever the list is
        // rebuilt.
        scorllViewpan.clipOffset = new Vector2(0, 0);//修复可滑动区域的大小为房间的显示>3时房间滑倒房间最大值时的位置	
    }
    /// <summary>
    /// Only seat 0 is handled. '0' clears the auto flag and '1' enables auto control. Other
    /// characters are ignored.
    /// </summary>
    public void SetPlayerState(int playerIndex,char state) 
    {
        if (playerIndex == 0) {
            if (state == '0') {
                SetUnAutoControl2();
            }
            else if (state == '1') {
                SetAutoControl();
            }
            
        }
        
    }
	public void SetRoomListInfo(bool isReset)
	{
		// Does nothing when RecRoomInfo is null or empty. Otherwise RoomListInfo is replaced, and
		// the panel is shown or hidden before parsing.
		if (GameManage.RecRoomInfo != null && GameManage.RecRoomInfo.Length > 0)
		{
            GameManage.RoomListInfo = new List<string[]>();
			ShowPanelSet (isReset);
			// Rooms are separated by ';' and fields by ','. Every entry, including any after the
			// last ';', needs at least three fields, and SetRoomInfo reads up to field 5.
			string[] roomArr = GameManage.RecRoomInfo.Split (';');
            if (roomArr.Length > 0)
            {
                for (int i = 0; i < roomArr.Length; i++)
                {
                    string[] fields = roomArr[i].Split(',');
                    int state = int.Parse(fields[2]);
                    // Example: "101,a,1,50,x,y;102,b,5,50,x,y" keeps only room 101, because state
                    // 5 and above is dropped.
                    if (state < 5) {

                        GameManage.RoomListInfo.Add(roomArr[i].Split(','));    
                    }
                    
                }
                SetRoomInfo(GameManage.RoomListInfo);
            }
			// Room and tool-button clicks are switched back on once the list is rebuilt.
			SetPanelSetEnable(true);
        }
	}


    public void SetBeiBao(string num1, string num2)
    {
              
    }

    public static void SetPlayerInfo(int usite, int amoney,int pxie,int ticket)
    {
        // Only seat 0 updates the labels. The values come from GameManage.hall_userinfo indexes 6
        // and 0, not from the arguments.
        if (usite >= 0 && usite == 0)
        {
            showPlayerPangxieAndDou(GameManage.hall_userinfo[6].ToString(), GameManage.hall_userinfo[0].ToString());
        }
    }
   

    public static void SetUSiteVisable(int usite,bool boo)
    {
       

    }

    public static void SetLevel(int pos, int lv) 
    {
        if (pos >= 0)
        {
          
        }
    }

    public static void HideLevel(int pos) 
    {
        
    }

    public static void SetHailFrom(int pos, string name) 
    {
       
       
    } 

    public static void SetSiteUName(int pos, string uname, string s_uname)
    {
      
    }

	public void ShowXinShouRenWuPanel(string str)
	{

	}
	public void GetOneTile(int index)
	{
	}
	public void UpdateGetTile(string str)
	{
		// Reads the first two comma fields, so str needs at least two. A field equal to "1"
		// triggers GetOneTile for that index.
		string[] strTile = str.Split (',');
		for (int i = 0; i < 2; i++) 
		{
			if(strTile[i] == "1")
			{
				GetOneTile(i);
			}
		}
	
	}

   // 清理各种新手任务界面
	public void CloseAllHeadPanel()
	{
		// Hides every task panel and stops the tip animation. It then resets the tile display and
		// clears the daily-task display through ShowJuBaoPen(null).
		ZhuaPai_RenWu.gameObject.SetActive (false);
		ZheZhao_RenWu.gameObject.SetActive (false);
		XinShou_RenWu.gameObject.SetActive (false);
        renwuPanel.SetActive(false);
		ZheZhao_RenWu.Find("tip").GetComponent<Animation> ().Stop ();
		ResetGetTilePanel ();
		ShowJuBaoPen (null);
	}
    // 重置斗地主界面上的麻将牌
	public void ResetGetTilePanel()
	{
		// Only acts while the game panel is active.
		if (GameManage.getInstance ().myddzpanel.activeSelf) {
            PokerManager.getIntence().HideZhuaPairenwu();
		} 
	}
    //设置每日任务进度
	public void ShowJuBaoPen(string str)
	{
        // A null string, or one shorter than two characters, clears the task display (only when
        // the game panel is active). Otherwise the first two comma fields are passed on, so a
        // comma is required.
        if (str == null || str.Length <2)
        {

            if (GameManage.getInstance().myddzpanel.activeSelf)
            {
                PokerManager.getIntence().showCaiChiRenWu(string.Empty, string.Empty,false,false);
            }
            return;

		}
        string[] strs = str.Split(',');
        PokerManager.getIntence().showCaiChiRenWu(strs[0], strs[1], true,false);
	}
	public void FinishRenWu(string str)
	{
        // str is "a,b,type" with three integer fields.
        string[] strs = str.Split(',');
        int PangxieIndex = int.Parse(strs[0]);
        int PangxieTime = int.Parse(strs[1]);
        int type = int.Parse(strs[2]); 

        // Example: "2,3,0" gives 2 + 3 = 5 pangxie. "4,3,1" gives 3 pangxie and ignores the 4.
        // "4,0,1" falls to the branch below and gives 4 比赛牌. "0,0,0" gives nothing.
        if (type == 0 || PangxieTime > 0)
        {
            int num = 0;
            if (type == 0) {
                num = PangxieIndex + PangxieTime;
            }
            else {
                num = PangxieTime;
            }
            if (num > 0)
            {
                GameManage.getInstance().GetRenWuJiangli(num, 0);
                RenWuTip.text = string.Empty;
				PokerManager.renwuJianliType = 0;
				PokerManager.zhuapaiJIangli = num;
                showGetJiangli("恭喜你获得" + num + "个螃蟹", 0);
                PokerManager.getIntence().tishiGetPangXie(num);
            }
        }
        else if (PangxieIndex > 0)
        {
            GameManage.getInstance().GetRenWuJiangli(0, PangxieIndex);
            RenWuTip.text = string.Empty;
			PokerManager.renwuJianliType = 1;
			PokerManager.zhuapaiJIangli = PangxieIndex;
            showGetJiangli("恭喜你获得" + PangxieIndex + "个比赛牌", 1);
		}
	}

	/// <summary>
	/// Places the tip at x 1150 and scales it up from 0 over 0.2 seconds. nType 0 shows the pangxie
	/// icon and any other value shows the bisaijuan icon. The tip leaves after 3 seconds through
	/// ClearZhuaRenWuTips.
	/// </summary>
	public void showGetJiangli(string msg, int nType) {
        ZhuaiPaiRenWuTips.SetActive(true);
        ZhuaiPaiRenWuTips.transform.localPosition = new Vector3(1150, -183, 0);
		if (nType == 0) {
			ZhuaiPaiRenWuTips.transform.FindChild ("pangxieicon").gameObject.SetActive (true);
			ZhuaiPaiRenWuTips.transform.FindChild ("bisaijuanIcon").gameObject.SetActive (false);
		} else {
			ZhuaiPaiRenWuTips.transform.FindChild ("pangxieicon").gameObject.SetActive (false);
			ZhuaiPaiRenWuTips.transform.FindChild ("bisaijuanIcon").gameObject.SetActive (true);
		}

        TweenScale topp = ZhuaiPaiRenWuTips.AddComponent<TweenScale>();
        topp.from = new Vector3(0, 0, 0);
        topp.to = new Vector3(1, 1, 1);
        topp.duration = 0.2f;

        UILabel lb = ZhuaiPaiRenWuTips.GetComponent<UILabel>();
        lb.text = msg;

        // Invoke finds the method by its name string, so renaming ClearZhuaRenWuTips breaks this
        // call.
        Invoke("ClearZhuaRenWuTips",3);

    }
    /// <summary>
    /// Moves the tip from (1268,-183) to (2213,-357) while it shrinks to zero, both over 0.2
    /// seconds. When the position tween finishes it calls OverFinshrenwu, found by name.
    /// </summary>
    private void ClearZhuaRenWuTips() {

        TweenPosition topp = ZhuaiPaiRenWuTips.AddComponent<TweenPosition>();
        topp.from = new Vector3(1268, -183, 0);
        topp.to = new Vector3(2213, -357, 0);
        topp.duration = 0.2f;

        TweenScale scaletop = ZhuaiPaiRenWuTips.AddComponent<TweenScale>();
        scaletop.from = new Vector3(1, 1, 1);
        scaletop.to = new Vector3(0, 0, 0);
        scaletop.duration = 0.2f;

        EventDelegate onfinish = new EventDelegate();
        onfinish.methodName = "OverFinshrenwu";
        onfinish.target = this;
        topp.onFinished.Add(onfinish);


    }


    /// <summary>
    /// Restores the hidden tip's position, scale and icons so the next show starts from a known
    /// state, then tells PokerManager that the tip has finished.
    /// </summary>
    private void OverFinshrenwu()
    {

        ZhuaiPaiRenWuTips.SetActive(false);
		ZhuaiPaiRenWuTips.transform.FindChild ("pangxieicon").gameObject.SetActive (false);
		ZhuaiPaiRenWuTips.transform.FindChild ("bisaijuanIcon").gameObject.SetActive (false);

        ZhuaiPaiRenWuTips.transform.localPosition = new Vector3(1268, -183, 0);
        ZhuaiPaiRenWuTips.transform.localScale = new Vector3(1,1,1);

        PokerManager.getIntence().ZhuaPaiRenWu(true);

    }

    /// <summary>
    /// Same display as showGetJiangli, but it chains to its own clear step and end callback.
    /// </summary>
    public void showCompleteGreenHandRenwu(string msg, int nType)
    {
        ZhuaiPaiRenWuTips.SetActive(true);
        ZhuaiPaiRenWuTips.transform.localPosition = new Vector3(1150, -183, 0);
        if (nType == 0) {
            ZhuaiPaiRenWuTips.transform.FindChild("pangxieicon").gameObject.SetActive(true);
            ZhuaiPaiRenWuTips.transform.FindChild("bisaijuanIcon").gameObject.SetActive(false);
        }
        else {
            ZhuaiPaiRenWuTips.transform.FindChild("pangxieicon").gameObject.SetActive(false);
            ZhuaiPaiRenWuTips.transform.FindChild("bisaijuanIcon").gameObject.SetActive(true);
        }
        TweenScale topp = ZhuaiPaiRenWuTips.AddComponent<TweenScale>();
       
        topp.from = new Vector3(0, 0, 0);
        topp.to = new Vector3(1,1,1);
        topp.duration = 0.2f;

        UILabel lb = ZhuaiPaiRenWuTips.GetComponent<UILabel>();
        lb.text = msg;

        Invoke("ClearGreenHandRenwuWuTips", 3);

    }
    /// <summary>
    /// Drops the tip down to y -690 instead of moving it to the right, then calls
    /// OverGreenHandRenwu by name.
    /// </summary>
    private void ClearGreenHandRenwuWuTips()
    {

        TweenPosition topp = ZhuaiPaiRenWuTips.AddComponent<TweenPosition>();
        topp.from = new Vector3(1268, -183, 0);
        topp.to = new Vector3(1268, -690, 0);
        topp.duration = 0.2f;

        TweenScale scaletop = ZhuaiPaiRenWuTips.AddComponent<TweenScale>();
        scaletop.from = new Vector3(1, 1, 1);
        scaletop.to = new Vector3(0, 0, 0);
        scaletop.duration = 0.2f;

        EventDelegate onfinish = new EventDelegate();
        onfinish.methodName = "OverGreenHandRenwu";
        onfinish.target = this;
        topp.onFinished.Add(onfinish);


    }

   


    /// <summary>
    /// Resets the tip like OverFinshrenwu, but ends with PokerManager's OverTpPhoneRenwuAnmi.
    /// </summary>
    private void OverGreenHandRenwu()
    {

        ZhuaiPaiRenWuTips.SetActive(false);
		ZhuaiPaiRenWuTips.transform.FindChild ("pangxieicon").gameObject.SetActive (false);
		ZhuaiPaiRenWuTips.transform.FindChild ("bisaijuanIcon").gameObject.SetActive (false);

        ZhuaiPaiRenWuTips.transform.localPosition = new Vector3(1268, -183, 0);
        ZhuaiPaiRenWuTips.transform.localScale = new Vector3(1, 1, 1);
       
        PokerManager.getIntence().OverTpPhoneRenwuAnmi();

    }

	/// <summary>
	/// Closes the other function buttons, then toggles the quick-chat buttons.
	/// </summary>
	public void Click_FunnyTalkBtn()
	{
        SetFunBtnsVisible(false);
		SetFunnyTalkBtnsVisible (!FunnyTalkBtns.activeSelf);
	}
	public void SetFunnyTalkBtnsVisible(bool boo)
	{
        // Showing switches the button to its back icon and selects tab 0. Hiding restores the icon
        // and hides every quick-chat panel.
        FunnyTalkBtns.SetActive(boo);
        if (boo)
        {
            FunnyTalkBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "funBtnFanhui_press";
            OnFunnyTalkBtn0Click();
        }
        else
        {
            FunnyTalkBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "funnyTalk";
           HideFunnyTalkPanels(boo);
        }
        
        
	}
	private void HideFunnyTalkPanels(bool boo)
	{
		for(int i = 0;i < FunnyTalkPanels.Length ;i ++)
		{
			FunnyTalkPanels[i].gameObject.SetActive(boo);
		}
	}
	/// <summary>
	/// Leaves only the panel at index item active. An index outside the array hides them all.
	/// </summary>
	private void ShowFunnyTalkItem(int item)
	{
        for (int i = 0; i < FunnyTalkPanels.Length; i++)
        {
            if (i == item)
            {
                FunnyTalkPanels[i].gameObject.SetActive(true);
            }
            else
            {
                FunnyTalkPanels[i].gameObject.SetActive(false);
            }
        }
	}
	private void OnFunnyTalkBtn0Click()
	{
        // Sprites are collected in hierarchy order and the last one is never renamed. Sprite i
        // becomes "funnytalk"+i, and the selected tab also gets "_sel". Example with six sprites:
        // sprite 0 becomes funnytalk0_sel, sprites 1 to 4 become funnytalk1 to funnytalk4, and
        // sprite 5 is untouched.
        UISprite[] sprites = FunnyTalkBtns.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (i != 0 && i != (sprites.Length-1))
            {
                sprites[i].spriteName = "funnytalk" + i;
            }
            else if(i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i + "_sel";
            }
            sprites[i].MakePixelPerfect();
        }
		ShowFunnyTalkItem (0);
	}
	/// <summary>
	/// Same renaming as tab 0, with index 1 selected. Tab indices rely on the child order of
	/// FunnyTalkBtns.
	/// </summary>
	private void OnFunnyTalkBtn1Click()
	{
        UISprite[] sprites = FunnyTalkBtns.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {

            if (i != 1 && i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i;
            }
            else if (i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i + "_sel";
            }
            sprites[i].MakePixelPerfect();
        }
        ShowFunnyTalkItem(1);
	}
	private void OnFunnyTalkBtn2Click()
	{
        UISprite[] sprites = FunnyTalkBtns.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {

            if (i != 2 && i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i;
            }
            else if (i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i + "_sel";
            }
            sprites[i].MakePixelPerfect();
        }
        ShowFunnyTalkItem(2);
	}
	/// <summary>
	/// Same renaming pattern, with index 3 selected.
	/// </summary>
	private void OnFunnyTalkBtn3Click()
	{
        UISprite[] sprites = FunnyTalkBtns.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {

            if (i != 3 && i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i;
            }
            else if (i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i + "_sel";
            }
            sprites[i].MakePixelPerfect();
        }
        ShowFunnyTalkItem(3);
	}
	/// <summary>
	/// Same renaming pattern, with index 4 selected, which is the last tab InitFunnyTalk fills.
	/// </summary>
	private void OnFunnyTalkBtn4Click()
	{
        UISprite[] sprites = FunnyTalkBtns.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {

            if (i != 4 && i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i;
            }
            else if (i != (sprites.Length - 1))
            {
                sprites[i].spriteName = "funnytalk" + i + "_sel";
            }
            sprites[i].MakePixelPerfect();
        }
        ShowFunnyTalkItem(4);
	}
	/// <summary>
	/// 界面初始化时确定每个界面每个按钮的指令编码
	/// </summary>
	public void InitFunnyTalk()
	{
		// FunnyTalkPanels and SoundHelper.funnysnd_item must each hold at least five entries.
		for(int i = 0;i < 5;i ++)
		{
			SetFunnyTalkInfo(i);
		}
	}
	/// <summary>
	/// 每个界面每个按钮的指令编码赋值
	/// </summary>
	/// <param name="index"></param>
	public void SetFunnyTalkInfo(int index)
	{
		// Fills the buttons talkList/Button0 to Button5 of one panel. Each entry is "id=text":
		// "a12=Hello" gives the id "a12" and the label "Hello". Null entries, or entries shorter
		// than three characters, leave the button blank. Longer entries must contain '=', or
		// Substring throws.
		Transform tf = FunnyTalkPanels [index];
		for(int i = 0;i < 6 ;i ++)
		{
			string tempinfo = SoundHelper.funnysnd_item[index][i];
            string path = "talkList/Button" + i;
            if (tempinfo == null || tempinfo.Length<3)
            {
                tf.FindChild(path).GetComponent<FunnyTalkOperBtn>().funnyTalkID = string.Empty;
                tf.FindChild(path).GetComponent<FunnyTalkOperBtn>().funnyTalkLabel.text = string.Empty;
			}
			else
			{
				int eqPos = tempinfo.IndexOf('=');
                tf.FindChild(path).GetComponent<FunnyTalkOperBtn>().funnyTalkID = tempinfo.Substring(0, eqPos);
                tf.FindChild(path).GetComponent<FunnyTalkOperBtn>().funnyTalkLabel.text = tempinfo.Substring(eqPos + 1);
			}
		}
	}
	/// <summary>
	/// 快捷话语气护池内容初始化
	/// </summary>
	public void InitFunnyTalkTxt()
	{
		// Hides every speech bubble.
		for(int i =  0;i < FunnyTalkTxts.Length;i ++)
		{
            FunnyTalkTxts[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 显示气护池
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="info"></param>
	/// <param name="fcolor"></param>
	public void ShowFunnyTalkTxt(int pos,string info,int fcolor)
	{
        // pos indexes FunnyTalkBtns' counterpart bubbles in FunnyTalkTxts, so it must be a valid
        // display seat.
        FunnyTalkTxts[pos].gameObject.SetActive(true);
        UILabel lb = FunnyTalkTxts[pos].FindChild("offset/Label").GetComponent<UILabel>();
		lb.text = info;
	}
	/// <summary>
	/// 隐藏气护池
	/// </summary>
	/// <param name="pos"></param>
	public void HideFunnyTalkTxt(int pos)
	{
        FunnyTalkTxts[pos].gameObject.SetActive(false);
	}
	/// <summary>
	/// 依次播放语音和气泡
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="id"></param>
	/// <param name="info"></param>
	/// <returns></returns>
	public IEnumerator PlayFunnyTalkSound(int pos,string id,string info)
	{
		// A null id skips the sound but still shows the bubble. The bubble is hidden 3 seconds
		// after this coroutine starts.
		if(id != null){
			SoundHelper.PlayFunnyTalkSound(id,pos);
		}
		ShowFunnyTalkTxt (pos,info,0);
		yield return new WaitForSeconds (3f);
		HideFunnyTalkTxt (pos);
	}
	/// <summary>
	/// 判断快捷聊天的语音是否存在文本，并获取文本
	/// </summary>
	/// <param name="msg"></param>
	public void GetFunnyTalkMsg(string msg)
	{
		// The first character of msg is a one-digit seat and the rest is the id. For example,
		// "2abc" gives seat 2 and id "abc". The seat is mapped to a display position through
		// GameSdkConfig.GetDisplaySite. Nothing plays when no text exists for the id.
		int usite = int.Parse (msg.Substring (0, 1));
		int pos = GameSdkConfig.GetDisplaySite (usite);
		string id = msg.Substring (1);
		string info =SoundHelper.GetFunnyText (id);
		if(info != null){
			doPlayFunnyTalkSound (pos,id,info);
		}

	}

	public void doPlayFunnyTalkSound(int pos,string id,string info)
	{
		// Runs the sound-and-bubble sequence as a coroutine on this component.
		StartCoroutine_Auto(PlayFunnyTalkSound(pos,id,info));

	}

    public static void ShowWaiterAni(bool boo)
    {
        if (instance != null)
        { 
        
           instance.ShowWaiter(boo); 
        }
    
    }


    public static bool WaiterIsShow() {
        
        // True only when the flag is set and the Waiter object is really active.
        if (b_WaiterIsShow &&  instance != null) {
             return instance.Waiter.gameObject.activeSelf;
        }
        return false;
      
    
    }

    private void ShowWaiter(bool boo)
    {
        // The flag is recorded even when Waiter is missing. The loading animation is switched
        // together with the panel.
        b_WaiterIsShow = boo;
        if (Waiter)
        {
            Waiter.FindChild("offset/loading").GetComponent<btnAni>().enable = boo;
            Waiter.gameObject.SetActive(boo);
        }
    }

    public static bool RoomIsShow()
    {
        // Reports whether the room panel is active. Returns false before Awake has run.
        if (instance != null)
        {
            return instance.panelSet.gameObject.active;
        }
        return false;
    
    }
	
}
