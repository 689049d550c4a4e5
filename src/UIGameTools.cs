/*
 * Runs the hall's safe box, crab-to-dou exchange and recharge windows, all driven by form POSTs
 * sent through HttpConnect and by Re_* handlers that take a result character plus a
 * comma-separated reply. Button handlers check the typed input, go through the shared CanSumitForm
 * throttle and post a form. The Re_* handlers parse the reply into mySafe_value and copy it into
 * GameManage.hall_userinfo before repainting labels. mySafe_value is the shared cache: carried
 * dou, carried crabs, safe dou, safe crabs, and a flag that is 0 while no safe password is set.
 * Awake must run before any caller uses getInstance, and Start must finish its child lookups
 * before any page is opened.
 */
using UnityEngine;

using System.Collections.Generic;


public class UIGameTools : uiControl
{
    /// <summary>
    /// Set in Awake and returned by getInstance; the last instance to wake wins.
    /// </summary>
    public static UIGameTools instance;
    public Transform SafePanel;
    public Transform RechangePanel;
	public Transform ExchangePanel;

    Transform SafeMainPanel;
    Transform SafeItemPanel;

    Transform RechangeDapai8Panel;
    Transform RechangeOtherPanel;

    Transform ExchangeMainPanel;

	public Transform RoomNamePanel;

    HttpConnect httpconnect;

    /// <summary>
    /// Main-panel label names; SetSafeLabelText uses index i to write mySafe_value[i], so the order
    /// must match the cache layout for indices 0 to 3.
    /// </summary>
    static string[] mySafe_LableName = { "LabelOutDou", "LabelOutXie", "LabelInDou", "LabelInXie" };

    /// <summary>
    /// Cache filled by SetSafeItemValue and seeded from hall_userinfo: [0] carried dou, [1] carried
    /// crabs, [2] safe dou, [3] safe crabs, [4] password-set flag (0 means none). Index 5 is only
    /// ever written.
    /// </summary>
    int[] mySafe_value=new int[6];


    static string SafePagePath = GameSdkConfig.BaseHome_Url+"bank/";
    /// <summary>
    /// Index 0 loads the main safe page, 1 and 2 are deposits, 3 and 4 are withdrawals, and 5
    /// serves both the new-password and change-password forms.
    /// </summary>
    static string[] SafePageSubUrl = { "index.asp", "put_money.asp", "put_pxie.asp", "get_money.asp", "get_pxie.asp", "setpsw.asp" };

    static string HdouPagePath = GameSdkConfig.BaseHome_Url + "pxtdou/";
    static string[] HdouPageSubUrl = { "index.asp", "ptdou.asp" };

    static string CzPagePath = GameSdkConfig.BaseHome_Url + "cz/";
    static string[] CzPageSubUrl = { "card_pay_0.asp", "card_pay_1.asp", "pay_other.asp" };

    /// <summary>
    /// One entry per safe page, indexed by cur_safeItem. Each entry is split on commas into up to
    /// four labels, and "N" or a missing entry hides that slot. Page 0 splits into 3 labels, so
    /// slot 3 ends up empty. Text after each comma keeps its leading space.
    /// </summary>
    static string[] SafeItemLBL = {"随身携带快乐豆：, 保险箱中快乐豆：,要存入的快乐豆",
                                   "随身携带螃蟹：, 保险箱中螃蟹：,要存入的螃蟹",
                                   "随身携带快乐豆：, 保险箱中快乐豆：,要取出的快乐豆,保险箱密码",
                                   "随身携带螃蟹：, 保险箱中螃蟹：,要取出的螃蟹,保险箱密码",
                                   "N,旧密码：,新密码：,重复新密码：",
                                   "N,新密码：,确认新密码："};
    /// <summary>
    /// The title, icon and button-label tables share the page index with SafeItemLBL.
    /// </summary>
    static string[] SafeItemTITLE = { "存入快乐豆", "存入螃蟹", "取出快乐豆", "取出螃蟹", "设置保险箱密码", "设置保险箱密码" };
    static string[] SafeItemIcon = { "icon_cdou", "icon_cpxie", "icon_cdou", "icon_cpxie", "icon_psw", "icon_psw" };
    /// <summary>
    /// One character per slot 0 to 3. A '1' shows the read-only text label for slots 0 and 1, and a
    /// '2' shows the input box for slots 1 to 3. For example, "1122" on page 2 shows both balances
    /// plus the amount and password inputs.
    /// </summary>
    static string[] SafeItemINPUT = { "1120", "1120", "1122", "1122", "0222", "0220" };
    static string[] SafeBtnLABEL = { "存 入", "存 入", "取 出", "取 出", "设 置", "设 置" };

    /// <summary>
    /// Static so that every instance shares the widgets found in Start. Only indices 1 to 3 of the
    /// input arrays are ever filled, and index 0 stays null.
    /// </summary>
    static UILabel[] safeItem_Lbl = new UILabel[4];
    static UISprite[] safeInput_Bg = new UISprite[4];
    static UIInput[] safeInput_Txt = new UIInput[4];

    /// <summary>
    /// [0] shows the carried balance and [1] the balance in the safe; which currency they show is
    /// chosen by SetSafePanelValue.
    /// </summary>
    static UILabel[] safeItem_Txt = new UILabel[2];
    static UIButton[] safeBtn = new UIButton[2];

    /// <summary>
    /// [0] is resized per page in changeSafeItemPage; [1] is only looked up.
    /// </summary>
    static UISprite[] bg = new UISprite[2];

    

    static UISprite safeItemLogo;
    static UILabel safe_okBtn_lbl;
    static UILabel safePnl_Err;

    static UILabel safePnl_Title;
    static UILabel safeInput2_lbl;



    /// <summary>
    /// Holds the current item page (0 to 5), or -1 while the main panel is showing, in which case
    /// Safe_Ok_OnClick does nothing.
    /// </summary>
    static int cur_safeItem = -1;

    /// <summary>
    /// Exchange table: [0] and [1] are the crab costs of options A and B, [2] and [3] the dou they
    /// yield, and [4] the hours shown in the cooldown text. Re_HdouMain overwrites all five from
    /// the server.
    /// </summary>
    static int[] P_TO_DOU_V = new int[] {300, 800,50000, 160000, 24};
    static string[] CZ_TAB_NAME = { "Btn_dapai8", "Btn_tianXing" };
    static string[] CZ_TAB_BG_NAME = { "dapai8_", "tianXin_", "other_" };
    static string[] CZ_C_PNAME = { "打牌吧充值卡", "天星/天宏充值卡" };
    /// <summary>
    /// Enable mask for the recharge buttons, where character i equal to '1' enables chongzhibtn[i].
    /// flushRechangeItem reads only the first 8 characters, and Re_Cz_Main can replace the mask.
    /// </summary>
    static string CZ_ITEM_ENABLE = "110000000000";

    /// <summary>
    /// Publishes this component as the static instance before any Start runs.
    /// </summary>
    void Awake()
    {
        instance = this;

    }

    public static UIGameTools getInstance()
    {
        return instance;
    }
    /// <summary>
    /// Finds every child widget, then hides all three panels. The lookups come first because the
    /// open routines rely on these static references. The loop fills labels 0 to 3, text labels 0
    /// and 1, and inputs 1 to 3.
    /// </summary>
    void Start()
    {
        SafeItemPanel = SafePanel.FindChild("itemPanel");
        safeItemLogo = SafeItemPanel.Find("tab_logo").GetComponent<UISprite>();
        safePnl_Err = SafeItemPanel.Find("Error").GetComponent<UILabel>();
        safeBtn[0] = SafeItemPanel.Find("btn_ok").GetComponent<UIButton>();
        safeBtn[1] = SafeItemPanel.Find("btn_cancel").GetComponent<UIButton>();
        for (int i = 0; i < 4; i++)
        {
            safeItem_Lbl[i] = SafeItemPanel.Find("item_lbl_" + i).GetComponent<UILabel>();
            if (i < 2)
            {
                safeItem_Txt[i] = SafeItemPanel.Find("lbltxt_" + i).GetComponent<UILabel>();
            }
            if (i > 0)
            {
                safeInput_Bg[i] = SafeItemPanel.Find("input_bg_" + i).GetComponent<UISprite>();
                safeInput_Txt[i] = SafeItemPanel.Find("input_txt_" + i).GetComponent<UIInput>();
            }
        }
        bg[0] = SafeItemPanel.Find("bg").GetComponent<UISprite>();
        bg[1] = SafeItemPanel.Find("bg_di").GetComponent<UISprite>();

        safeInput2_lbl=SafeItemPanel.Find("input_txt_2/Label").GetComponent<UILabel>();
        #region 主界面
        SafeMainPanel = SafePanel.FindChild("main");

        #endregion
        SafePanel.gameObject.SetActive(false);


        RechangeDapai8Panel = RechangePanel.FindChild("dapai8");
        RechangeOtherPanel = RechangePanel.FindChild("other");

        ExchangeMainPanel = ExchangePanel.FindChild("offset");
        RechangePanel.gameObject.SetActive(false);
        ExchangePanel.gameObject.SetActive(false);

        // Pressing either card field clears the recharge error text through OnCardInputClick; the
        // parameter records the pressed object.
        GameObject inputObj = RechangeDapai8Panel.Find("Input_CardNum").gameObject;
        UIEventListener inputlistener = UIEventListener.Get(inputObj);
        inputlistener.onPress = OnCardInputClick;
        inputlistener.parameter = inputObj;

        GameObject pswObj = RechangeDapai8Panel.Find("Input_CardPsw").gameObject;
        UIEventListener pswlistener = UIEventListener.Get(pswObj);
        pswlistener.onPress = OnCardInputClick;
        pswlistener.parameter = pswObj;

        // On pads all three windows are forced to unit scale, which overrides whatever scale the
        // scene gave them.
        if (GameSdkConfig.isPad())
        {
            Vector3 scale = new Vector3(1, 1, 1);
            SafePanel.localScale = scale;
            RechangePanel.localScale = scale;
            ExchangePanel.localScale = scale;
        }
        // Cached here; the senders still re-fetch it when it is null, because they may run before
        // Start.
        httpconnect = HttpConnect.getInstance();
    }
    void Update()
    {

    }

    /// <summary>
    /// Writes mySafe_value[idx] into the matching main-panel label; idx must be 0 to 3 to stay
    /// inside mySafe_LableName.
    /// </summary>
    private void SetSafeLabelText(int idx)
    {
        SafeMainPanel.FindChild(mySafe_LableName[idx]).GetComponent<UILabel>().text = mySafe_value[idx].ToString();
        string s_dou=string.Empty, s_pxie=string.Empty;
        if(idx==0){s_dou=mySafe_value[idx].ToString();}
        if(idx==1){s_pxie=mySafe_value[idx].ToString();}
        if (!s_dou.Equals(string.Empty) && !s_pxie.Equals(string.Empty))
        {
			UIManage.showPlayerPangxieAndDou(s_dou,s_pxie);
        }
        

    }
    /// <summary>
    /// With ismoney true the two text labels show carried and safe dou (cache [0] and [2]);
    /// otherwise they show carried and safe crabs ([1] and [3]). The carried pair is always pushed
    /// to UIManage.
    /// </summary>
    private void SetSafePanelValue(bool ismoney)
    {
        if (ismoney)
        {
            safeItem_Txt[0].text = mySafe_value[0].ToString();
            safeItem_Txt[1].text = mySafe_value[2].ToString();
        }
        else
        {
            safeItem_Txt[0].text = mySafe_value[1].ToString();
            safeItem_Txt[1].text = mySafe_value[3].ToString();
        }
		UIManage.showPlayerPangxieAndDou(mySafe_value[0].ToString(),mySafe_value[1].ToString());
    }
    /// <summary>
    /// Writes to the item panel's Error label; the overload below targets any panel that has an
    /// "Error" child.
    /// </summary>
    private void SetErrorMssage(string errtxt)
    {
        safePnl_Err.text = errtxt;
    }
    private void SetErrorMssage(Transform pnl,string errtxt)
    {
        pnl.FindChild("Error").GetComponent<UILabel>().text = errtxt;
    }
    #region 界面事件处理
    /// <summary>
    /// Hides the three windows without touching game state; each null check lets it run before the
    /// inspector references are set.
    /// </summary>
    internal void CloseAllPanel()
    {
        if (SafePanel){SafePanel.gameObject.SetActive(false); }
        if (RechangePanel) { RechangePanel.gameObject.SetActive(false); }
        if (ExchangePanel) { ExchangePanel.gameObject.SetActive(false); }
    }

    /// <summary>
    /// Copies the first scount comma fields into the cache, and a "-" keeps the old value. For
    /// example, "500,20,-,7" with scount 4 sets [0]=500, [1]=20 and [3]=7, and keeps [2]. A
    /// non-numeric field or fewer than scount fields throws. It then mirrors carried crabs, carried
    /// dou and safe dou into hall_userinfo [0], [6] and [2] and asks GameManage to refresh.
    /// </summary>
    private void SetSafeItemValue(string msg,int scount)
    {
        string[] values=msg.Split(',');
        for(int i=0;i<scount;i++)
        {
            if (values[i] != "-")
            {
                mySafe_value[i] = int.Parse(values[i]);
            }
        }
        int[] uinfo=GameManage.hall_userinfo;
        uinfo[0] = mySafe_value[1];
        uinfo[6] = mySafe_value[0];
        uinfo[2] = mySafe_value[2];
        GameManage.getInstance().FlushMyUInfo();
    }
    /// <summary>
    /// A success reply carries all six fields. If field 4 is 0, no safe password exists yet, so the
    /// new-password page opens instead of the balances.
    /// </summary>
    internal void Re_OpenSafe(char opresult, string msg)
    {
        if(opresult=='1')
        {
            SetSafeItemValue(msg, 6);
            if (mySafe_value[4] == 0)
            {
                Safe_NewPassWord_OnClick();
            }
            else
            {
                SetMainPnlLabelVal();

            }
        }
    }
    /// <summary>
    /// Clears inputs 1 to 3 only; index 0 was never looked up.
    /// </summary>
    private void clearInpuText()
    {
        for (int i = 1; i < 4; i++)
        {
            safeInput_Txt[i].text = string.Empty;
        }
    }
    /// <summary>
    /// The four deposit and withdraw handlers share one shape: on '1' they apply the first four
    /// fields, clear the inputs and repaint the dou or crab pair; otherwise they show the server
    /// text. Every path resets the throttle so the next submit goes through at once.
    /// </summary>
    internal void Re_GetMoney(char opresult, string msg)
    {
        if (opresult == '1')
        {
            SetSafeItemValue(msg, 4);
            clearInpuText();
            SetErrorMssage("取出快乐豆成功！");
            SetSafePanelValue(true);
        }
        else
        {
            SetErrorMssage(msg);
        }
        last_sumit_form = 0;

    }
    internal void Re_PutMoney(char opresult, string msg)
    {
        if (opresult == '1')
        {
            SetSafeItemValue(msg, 4);
            clearInpuText();
            SetErrorMssage("存入快乐豆成功！");
            SetSafePanelValue(true);
        }
        else
        {
            SetErrorMssage(msg);
        }
        last_sumit_form = 0;

    }
    internal void Re_PutPxie(char opresult, string msg)
    {
        if (opresult == '1')
        {
            SetSafeItemValue(msg, 4);
            clearInpuText();
            SetErrorMssage("存入螃蟹成功！");      
            SetSafePanelValue(false);
        }
        else
        {
            SetErrorMssage(msg);
        }
        last_sumit_form = 0;

    }
    internal void Re_GetPxie(char opresult, string msg)
    {
        if (opresult == '1')
        {
            SetSafeItemValue(msg, 4);
            clearInpuText();
            SetErrorMssage("取出螃蟹成功！");
            SetSafePanelValue(false);
        }
        else
        {
            SetErrorMssage(msg);
        }
        last_sumit_form = 0;

    }
    /// <summary>
    /// On success the cache flag is set so later opens skip the forced password page, and the view
    /// returns to the main panel. The message is still written afterwards to the now-hidden item
    /// panel label.
    /// </summary>
    internal void Re_NewPsw(char opresult, string msg)
    {
        if (opresult == '1')
        {
            mySafe_value[4] = 1;
            clearInpuText();
            Safe_Return_OnClick();
        }
        SetErrorMssage(msg);
        last_sumit_form = 0;
    }
    internal void Re_SetPsw(char opresult, string msg)
    {
        if (opresult == '1')
        {
            clearInpuText();
        }
        SetErrorMssage(msg);
        last_sumit_form = 0;
    }
    //打开保险箱
    private void SafeBtnClick()
    {
        UIManage.SetNotifyMessage(null, false);
        ShowSafePanel(true);      
    }

    //关闭所有界面
    public void CloseAllPanel_OnClick()
    {
        last_sumit_form = 0;
        UIManage.getInstance().SetPanelSetEnable(true);
        CloseAllPanel();
        GameManage.GameState = GameManage.GameStateType.LoginHallSuccess;

    }
    //保险箱界面打开关闭
    private void ShowSafePanel(bool isOpen)
    {
        UIManage.getInstance().SetPanelSetEnable(!isOpen);
        if (isOpen)
        {
            OpenSafe(true);//初始化可见界面
        }
        else
        {
            SafePanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Page 0 shows the main balance view and any other value shows the item form. Resetting
    /// cur_safeItem here means the OK button is inert until changeSafeItemPage picks a page.
    /// </summary>
    public void SafePanelInit(int initpage)
    {
        SafePanel.gameObject.SetActive(true);
        cur_safeItem = -1;
        if (initpage == 0)
        {
            SafeMainPanel.gameObject.SetActive(true);
            SafeItemPanel.gameObject.SetActive(false);
        }
        else
        {
            SafeMainPanel.gameObject.SetActive(false);
            SafeItemPanel.gameObject.SetActive(true);
        }
    }


    //显示保险箱的快乐豆和螃蟹
    private void SetMainPnlLabelVal()
    {
        for (int i = 0; i < 4; i++)
        {
            SetSafeLabelText(i);
        }
    }

    

    //打开保险柜界面
    private void OpenSafe(bool flushVal)
    {
        RechangePanel.gameObject.SetActive(false);
        ExchangePanel.gameObject.SetActive(false);
        SafePanelInit(0);

        SetMainPnlLabelVal();
        if (flushVal == true)
        {
            Dictionary<string, string> postparam = GetPostParam();

            string posturl= SafePagePath + SafePageSubUrl[0];
            if (httpconnect == null)
            {
                httpconnect = HttpConnect.getInstance();
            }
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_Main);
        }
    }
    #region 改变程式界面为对应的页面
    /// <summary>
    /// Every case sets fixed positions, sprites and input types for one page. Only cases 2 and 3
    /// assign bg[0].spriteName, so other pages keep whatever sprite was set last. Cases 4 and 5
    /// size the logo explicitly instead of calling MakePixelPerfect.
    /// </summary>
    private void changeSafeItemPage(int item)
    {
        cur_safeItem = item;
        switch (item)
        {

            case 0:
                bg[0].width = 697;
                bg[0].height = 505;
                bg[0].gameObject.transform.localPosition = new Vector3(0, 21.2f, 0);
                safeItemLogo.transform.localPosition = new Vector3(-322.55f, 234.1f, 0);
                safeItemLogo.spriteName = "safe_cundouText";
                safeItemLogo.MakePixelPerfect();
                safeItem_Lbl[0].transform.localPosition = new Vector3(-49, 153.13f, 0);
                safeItem_Lbl[1].transform.localPosition = new Vector3(-50.8f, 61, 0);
                safeItem_Lbl[2].transform.localPosition = new Vector3(-79, -29, 0);
                safeItem_Lbl[3].transform.localPosition = new Vector3(-143, -203, 0);
                safeItem_Txt[0].transform.localPosition = new Vector3(-32.28f, 152.7f, 0);
                safeItem_Txt[1].transform.localPosition = new Vector3(-26.19f, 61.5f, 0);
                safeInput_Bg[1].transform.localPosition = new Vector3(195, 190, 0);
                safeInput_Bg[2].transform.localPosition = new Vector3(116, -29, 0);
                safeInput_Bg[3].transform.localPosition = new Vector3(195, -110, 0);
                safeInput_Txt[1].inputType = UIInput.InputType.Standard;
                safeInput_Txt[2].inputType = UIInput.InputType.Standard;
                safeInput_Txt[3].inputType = UIInput.InputType.Standard;
                safeInput_Txt[1].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[2].validation = UIInput.Validation.Integer;
                safeInput_Txt[3].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[1].transform.localPosition = new Vector3(-360, -61, 0);
                safeInput_Txt[2].transform.localPosition = new Vector3(-325, 65, 0);
                safeInput_Txt[3].transform.localPosition = new Vector3(-360, 113, 0);
                safeBtn[0].transform.localPosition = new Vector3(161, -154.56f, 0);
                safeBtn[1].transform.localPosition = new Vector3(-157.58f, -157.58f, 0);
                safeBtn[0].normalSprite = "cunrubtn_nomal";
                safeBtn[0].pressedSprite = "cunrubtn_press";
                safeBtn[1].normalSprite = "safe_backbtn_nomal";
                safeBtn[1].pressedSprite = "safe_backbtn_press";
                break;
            case 1:
                bg[0].width = 697;
                bg[0].height = 505;
                bg[0].gameObject.transform.localPosition = new Vector3(0, 21.2f, 0);
                safeItemLogo.spriteName = "safe_pangxieText";
                safeItemLogo.transform.localPosition = new Vector3(-323f, 234.44f, 0);
                safeItemLogo.MakePixelPerfect();
                safeItem_Lbl[0].transform.localPosition = new Vector3(-65.16f, 152.3f, 0);
                safeItem_Lbl[1].transform.localPosition = new Vector3(-68.8f, 61.8f, 0);
                safeItem_Lbl[2].transform.localPosition = new Vector3(-96.3f, -30.9f, 0);
                safeItem_Txt[0].transform.localPosition = new Vector3(-30, 150.07f, 0);
                safeItem_Txt[1].transform.localPosition = new Vector3(-28.06f, 60, 0);
                safeInput_Bg[1].transform.localPosition = new Vector3(190, 190, 0);
                safeInput_Bg[2].transform.localPosition = new Vector3(112, -31, 0);
                safeInput_Bg[3].transform.localPosition = new Vector3(190, -110, 0);
                safeInput_Txt[1].inputType = UIInput.InputType.Standard;
                safeInput_Txt[2].inputType = UIInput.InputType.Standard;
                safeInput_Txt[3].inputType = UIInput.InputType.Standard;
                safeInput_Txt[1].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[2].validation = UIInput.Validation.Integer;
                safeInput_Txt[3].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[1].transform.localPosition = new Vector3(-338, -61, 0);
                safeInput_Txt[2].transform.localPosition = new Vector3(-330, 62, 0);
                safeInput_Txt[3].transform.localPosition = new Vector3(-338, 113, 0);
                safeBtn[0].transform.localPosition = new Vector3(162, -155, 0);
                safeBtn[1].transform.localPosition = new Vector3(-155, -152, 0);
                safeBtn[0].normalSprite = "cunrubtn_nomal";
                safeBtn[0].pressedSprite = "cunrubtn_press";
                safeBtn[1].normalSprite = "safe_backbtn_nomal";
                safeBtn[1].pressedSprite = "safe_backbtn_press";
                break;
            case 2:
                bg[0].spriteName = "ex_bg1";
                bg[0].width = 697;
                bg[0].height = 582;
                bg[0].gameObject.transform.localPosition = new Vector3(0, -4, 0);
                safeItemLogo.spriteName = "safe_qudoutext";
                safeItemLogo.transform.localPosition = new Vector3(-321.3f, 245.6f, 0);
                safeItemLogo.MakePixelPerfect();
                safeItem_Lbl[0].transform.localPosition = new Vector3(-65, 165.13f, 0);
                safeItem_Lbl[1].transform.localPosition = new Vector3(-65, 74.2f, 0);
                safeItem_Lbl[2].transform.localPosition = new Vector3(-95, -20, 0);
                safeItem_Lbl[3].transform.localPosition = new Vector3(-95, -110, 0);
                safeItem_Txt[0].transform.localPosition = new Vector3(-26, 165, 0);
                safeItem_Txt[1].transform.localPosition = new Vector3(-26, 72, 0);
                safeInput_Bg[1].transform.localPosition = new Vector3(116, -16.96f, 0);
                safeInput_Bg[2].transform.localPosition = new Vector3(116, -16.96f, 0);
                safeInput_Bg[3].transform.localPosition = new Vector3(116, -110, 0);
                safeInput_Txt[1].inputType = UIInput.InputType.Standard;
                safeInput_Txt[2].inputType = UIInput.InputType.Standard;
                safeInput_Txt[3].inputType = UIInput.InputType.Password;
                safeInput_Txt[1].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[2].validation = UIInput.Validation.Integer;
                safeInput_Txt[3].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[1].transform.localPosition = new Vector3(-360, -61, 0);
                safeInput_Txt[2].transform.localPosition = new Vector3(-335, 77, 0);
                safeInput_Txt[3].transform.localPosition = new Vector3(-335, 133, 0);
                safeBtn[0].transform.localPosition = new Vector3(163, -231, 0);
                safeBtn[1].transform.localPosition = new Vector3(-160, -231, 0);
                safeBtn[0].normalSprite = "quchubtn_nomal";
                safeBtn[0].pressedSprite = "quchubtn_press";
                safeBtn[1].normalSprite = "safe_backbtn_nomal";
                safeBtn[1].pressedSprite = "safe_backbtn_press";
                break;
            case 3:
                bg[0].spriteName = "ex_bg1";
                bg[0].width = 697;
                bg[0].height = 582;
                bg[0].gameObject.transform.localPosition = new Vector3(0, -4, 0);
                safeItemLogo.spriteName = "safe_qupangxieText";
                safeItemLogo.transform.localPosition = new Vector3(-319.7f, 245.9f, 0);
                safeItemLogo.MakePixelPerfect();
                safeItem_Lbl[0].transform.localPosition = new Vector3(-65, 165, 0);
                safeItem_Lbl[1].transform.localPosition = new Vector3(-65, 72, 0);
                safeItem_Lbl[2].transform.localPosition = new Vector3(-95, -20, 0);
                safeItem_Lbl[3].transform.localPosition = new Vector3(-95, -110, 0);
                safeItem_Txt[0].transform.localPosition = new Vector3(-26, 165, 0);
                safeItem_Txt[1].transform.localPosition = new Vector3(-26, 72, 0);
                safeInput_Txt[1].inputType = UIInput.InputType.Standard;
                safeInput_Txt[2].inputType = UIInput.InputType.Standard;
                safeInput_Txt[3].inputType = UIInput.InputType.Password;
                safeInput_Txt[1].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[2].validation = UIInput.Validation.Integer;
                safeInput_Txt[3].validation = UIInput.Validation.Alphanumeric;
                safeInput_Bg[1].transform.localPosition = new Vector3(170, 190, 0);
                safeInput_Bg[2].transform.localPosition = new Vector3(116, -18.4f, 0);
                safeInput_Bg[3].transform.localPosition = new Vector3(116, -110, 0);
                safeInput_Txt[1].transform.localPosition = new Vector3(-360, -61, 0);
                safeInput_Txt[2].transform.localPosition = new Vector3(-335, 77, 0);
                safeInput_Txt[3].transform.localPosition = new Vector3(-335, 134, 0);
                safeBtn[0].transform.localPosition = new Vector3(162, -230, 0);
                safeBtn[1].transform.localPosition = new Vector3(-159, -230, 0);
                safeBtn[0].normalSprite = "quchubtn_nomal";
                safeBtn[0].pressedSprite = "quchubtn_press";
                safeBtn[1].normalSprite = "safe_backbtn_nomal";
                safeBtn[1].pressedSprite = "safe_backbtn_press";
                break;
            case 4:
                bg[0].width = 697;
                bg[0].height = 505;
                bg[0].gameObject.transform.localPosition = new Vector3(0, 18.6f, 0);

                safeItemLogo.transform.localPosition = new Vector3(-324f, 229f, 0);
                safeItemLogo.width = 180;
                safeItemLogo.height = 28;
                safeItem_Lbl[1].transform.localPosition = new Vector3(-100f, 152f, 0);
                safeItem_Lbl[2].transform.localPosition = new Vector3(-100f, 60f, 0);
                safeItem_Lbl[3].transform.localPosition = new Vector3(-101f, -30f, 0);
                safeItemLogo.spriteName = "safe_setpasswordText";
                safeInput_Bg[1].transform.localPosition = new Vector3(89, 153, 0);
                safeInput_Bg[2].transform.localPosition = new Vector3(89, 61, 0);
                safeInput_Bg[3].transform.localPosition = new Vector3(89, -28.4f, 0);
                safeInput_Txt[1].inputType = UIInput.InputType.Password;
                safeInput_Txt[2].inputType = UIInput.InputType.Password;
                safeInput_Txt[3].inputType = UIInput.InputType.Password;
                safeInput_Txt[1].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[2].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[3].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[1].transform.localPosition = new Vector3(-353, -88, 0);
                safeInput_Txt[2].transform.localPosition = new Vector3(-353, 155, 0);
                safeInput_Txt[3].transform.localPosition = new Vector3(-365, 215, 0);
                safeBtn[0].transform.localPosition = new Vector3(161, -155, 0);
                safeBtn[1].transform.localPosition = new Vector3(-158, -155, 0);
                safeBtn[0].normalSprite = "setConfirm_nomal";
                safeBtn[0].pressedSprite = "setConfirm_press";
                safeBtn[1].normalSprite = "setcancer_nomal";
                safeBtn[1].pressedSprite = "setcancer_press";
                break;
            case 5:
                bg[0].width = 697;
                bg[0].height = 470;
                bg[0].gameObject.transform.localPosition = new Vector3(0, -4, 0);
                safeItemLogo.transform.localPosition = new Vector3(-317f, 188f, 0);
                safeItem_Lbl[1].transform.localPosition = new Vector3(-108f, 92f, 0);
                safeItem_Lbl[2].transform.localPosition = new Vector3(-108f, -20f, 0);
                safeItem_Lbl[3].transform.localPosition = new Vector3(-173f, -82.7f, 0);
                safeItemLogo.spriteName = "safe_setpasswordText";
                safeItemLogo.width = 180;
                safeItemLogo.height = 28;
                safeInput_Bg[1].transform.localPosition = new Vector3(112f, 92f, 0);
                safeInput_Bg[2].transform.localPosition = new Vector3(112f, -20f, 0);
                safeInput_Bg[3].transform.localPosition = new Vector3(152f, -79f, 0);
                safeInput_Txt[1].inputType = UIInput.InputType.Password;
                safeInput_Txt[2].inputType = UIInput.InputType.Password;
                safeInput_Txt[3].inputType = UIInput.InputType.Password;
                safeInput_Txt[1].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[2].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[3].validation = UIInput.Validation.Alphanumeric;
                safeInput_Txt[1].transform.localPosition = new Vector3(-324f, -149f, 0);
                safeInput_Txt[2].transform.localPosition = new Vector3(-326f, 74f, 0);
                safeInput_Txt[3].transform.localPosition = new Vector3(-378f, 156f, 0);
                safeBtn[0].transform.localPosition = new Vector3(139f, -159f, 0);
                safeBtn[1].transform.localPosition = new Vector3(-147f, -159f, 0);
                safeBtn[0].normalSprite = "setConfirm_nomal";
                safeBtn[0].pressedSprite = "setConfirm_press";
                safeBtn[1].normalSprite = "setcancer_nomal";
                safeBtn[1].pressedSprite = "setcancer_press";
                break;
        }
        // Shared pass: for each slot it sets label text from SafeItemLBL and visibility from
        // SafeItemINPUT, and a slot is shown only if its label exists and is not "N". For example,
        // on page 5 ("0220") slot 3 has no label, so input 3 is hidden even though the layout
        // placed it. Inputs are emptied every time the page changes.
        string labelSpec = SafeItemLBL[item];
        string[] labels = labelSpec.Split(',');
        string inputSpec = SafeItemINPUT[item];
        for (int i = 0; i < 4; i++)
        {
            string label=null;
            if (i < labels.Length)
            {
                label = labels[i];
            }
            bool isAcitve=true;
            if (label == null||label=="N")
            {
                isAcitve = false;
                safeItem_Lbl[i].text =  string.Empty;
            }
            else
            {
                safeItem_Lbl[i].text = label;
            }
            if (i < 2)
            {
                bool visible = isAcitve;
                if ( inputSpec[i] != '1')
                {
                    visible = false;
                }
                safeItem_Txt[i].gameObject.SetActive(visible);
            }
            if (i > 0)
            {
                
                bool visible = isAcitve;
                if ( inputSpec[i] != '2')
                {
                    visible = false;
                }
                safeInput_Txt[i].gameObject.SetActive(visible);
                safeInput_Bg[i].gameObject.SetActive(visible);
                safeInput_Txt[i].text = string.Empty;
            }
        }
        // Clears leftover status text from the previous page.
        SetErrorMssage( string.Empty);
      
    }

    //存入快乐豆
    private void Safe_OpenInDouPanel()
    {
        SafePanelInit(1);

        changeSafeItemPage(0);
        SetSafePanelValue(true);
    }
    //取出快乐豆
    private void Safe_OpenOutDouPanel()
    {
        SafePanelInit(1);

        changeSafeItemPage(2);
        SetSafePanelValue(true);
    }
    //存入螃蟹
    private void Safe_OpenInXiePanel()
    {
        SafePanelInit(1);

        changeSafeItemPage(1);
        SetSafePanelValue(false);
    }
    //取出螃蟹
    private void Safe_OpenOutXiePanel()
    {
        SafePanelInit(1);

        changeSafeItemPage(3);
        SetSafePanelValue(false);
    }
    //设置密码
    private void Safe_SetPassWord_OnClick()
    {
        if (mySafe_value[4] == 0)
        {
            Safe_NewPassWord_OnClick();
        }
        else
        {
            SafePanelInit(1);

            changeSafeItemPage(4);
        }
    }
    //没有密码的时候先设置密码
    private void Safe_NewPassWord_OnClick()
    {
        SafePanelInit(1);

        changeSafeItemPage(5);
        SetErrorMssage("您还没设置保险箱密码，请设置保险箱密码！");
    }
    #endregion
    //程序界面返回
    public void Safe_Return_OnClick()
    {
        if (mySafe_value[4] == 0)
        {
            CloseAllPanel_OnClick();
        }
        else
        {
            OpenSafe(false);
        }
    }
    #region 确定事件
    /// <summary>
    /// Dispatches on the page set by changeSafeItemPage; -1 (the main view) falls through and does
    /// nothing.
    /// </summary>
    private void Safe_Ok_OnClick()
    {

        switch (cur_safeItem)
        {
            case 0:
                Safe_InDouEnter();
                break;
            case 1:
                Safe_InXieEnter();
                break;
            case 2:
                Safe_OutDouEnter();
                break;
            case 3:
                Safe_OutXieEnter();
                break;
            case 4:
                Safe_PassWordResetEnter();
                break;
            case 5:
                Safe_PassWordNewEnter();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Base form for every bank and exchange request; callers add their own fields to the fresh
    /// dictionary it returns.
    /// </summary>
    private Dictionary<string, string> GetPostParam()
    {
        Dictionary<string, string> postparam = new Dictionary<string, string>();
        postparam.Add("userid", GameSdkConfig.my_userid);
        postparam.Add("userpsw", GameSdkConfig.my_md5psw);
        return postparam;
    }
    //获取输入的数值(允许输入空串，-1-格式不正确)
    private int GetInputValue(string inpstr)
    {
        if (inpstr.Length == 0)
        {
            return -2;
        }
        int value = -1;
        try
        {
            value = int.Parse(inpstr);
        }
        catch { }
        return value;
    }
    /// <summary>
    /// Time of the last accepted submit, where 0 means none is pending; the response handlers and
    /// CloseAllPanel_OnClick set it back to 0.
    /// </summary>
    float last_sumit_form=0;
    /// <summary>
    /// Accepts a submit when none is pending or more than 2 seconds have passed. For example, with
    /// a value of 10.3, a click at Time.time 11.0 is refused (12.3 is not less than 11.0) and one
    /// at 12.5 is accepted. Accepting stores the current time.
    /// </summary>
    private bool CanSumitForm()
    {

        if ((last_sumit_form < 1) || (last_sumit_form + 2 < Time.time))
        {
            last_sumit_form = Time.time;
            return true;
        }
        return false;
    }
    /// <summary>
    /// A dou deposit needs a whole number of at least 100, so negative or failed parses stop at the
    /// checks above the throttle. Only an accepted submit changes the status text to the
    /// in-progress message.
    /// </summary>
    private void Safe_InDouEnter()
    {
        
        string str_putMoney = safeInput_Txt[2].text.Trim();
        int putMoney = GetInputValue(str_putMoney);
        if (putMoney == -2)
        {
            SetErrorMssage("请输入要存入的快乐豆数");

        }
        else if (putMoney == -1)
        {
            SetErrorMssage("输入的存入快乐豆格式不对");
        }
        else if(putMoney<100)
        {
            SetErrorMssage("存入金额不能少于100");
        }
        else if (CanSumitForm())
        {
            SetErrorMssage("存入中.....");

            Dictionary<string, string> postparam = GetPostParam();
            postparam.Add("putmoney", putMoney.ToString());
            string posturl = SafePagePath + SafePageSubUrl[1];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_PutMoney);
        }
    }
    /// <summary>
    /// A withdrawal also needs the safe password from input 3, at least 6 characters. Only the
    /// ZXBase.getMD5String result goes into the form as bankpsw, never the typed text.
    /// </summary>
    private void Safe_OutDouEnter()
    {
        string psw = safeInput_Txt[3].text;
        string str_putMoney = safeInput_Txt[2].text.Trim();
        int putMoney = GetInputValue(str_putMoney);
        if (putMoney == -2)
        {
            SetErrorMssage("请输入要取出的快乐豆数");
        }
        else if (putMoney == -1)
        {
            SetErrorMssage("输入的取出快乐豆格式不对");
        }
        else if (putMoney < 100)
        {
            SetErrorMssage("取出金额不能少于100");
        }
        else if (psw.Length < 6)
        {
            SetErrorMssage("请输入保险箱密码，不少于6位");
        }
        else if (CanSumitForm())
        {
            SetErrorMssage("取出中.....");
            string md5psw = ZXBase.getMD5String(psw);
            Dictionary<string, string> postparam = GetPostParam();
            postparam.Add("bankpsw", md5psw);
            postparam.Add("putmoney", putMoney.ToString());
            string posturl = SafePagePath + SafePageSubUrl[3];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_GetMoney);
        }
    }
    /// <summary>
    /// Same as the dou deposit but with a floor of 10 crabs and the crab deposit page.
    /// </summary>
    private void Safe_InXieEnter()
    {
        string str_putMoney = safeInput_Txt[2].text.Trim();
        int putMoney = GetInputValue(str_putMoney);
        if (putMoney == -2)
        {
            SetErrorMssage("请输入要存入的螃蟹数");
        }
        else if (putMoney == -1)
        {
            SetErrorMssage("输入的存入螃蟹格式不对");
        }
        else if (putMoney < 10)
        {
            SetErrorMssage("存入金额不能少于10");
        }
        else if (CanSumitForm())
        {
            SetErrorMssage("存入中.....");
            Dictionary<string, string> postparam = GetPostParam();
            postparam.Add("putmoney", putMoney.ToString());
            string posturl = SafePagePath + SafePageSubUrl[2];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_PutPxie);
        }
    }
    /// <summary>
    /// Crab withdrawal, with the same floor of 10 and the same password rule as the dou withdrawal.
    /// </summary>
    private void Safe_OutXieEnter()
    {
        string psw = safeInput_Txt[3].text;
        string str_putMoney = safeInput_Txt[2].text.Trim();
        int putMoney = GetInputValue(str_putMoney);
        if (putMoney == -2)
        {
            SetErrorMssage("请输入要取出的螃蟹数");
        }
        else if (putMoney == -1)
        {
            SetErrorMssage("输入的取出螃蟹格式不对");
        }
        else if (putMoney < 10)
        {
            SetErrorMssage("取出金额不能少于10");
        }
        else if (psw.Length < 6)
        {
            SetErrorMssage("请输入保险箱密码，不少于6位");
        }
        else if (CanSumitForm())
        {
            SetErrorMssage("取出中.....");
            string md5psw = ZXBase.getMD5String(psw);
            Dictionary<string, string> postparam = GetPostParam();
            postparam.Add("bankpsw", md5psw);
            postparam.Add("putmoney", putMoney.ToString());
            string posturl = SafePagePath + SafePageSubUrl[4];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_GetPxie);
        }
        
    }
    /// <summary>
    /// A new password must be 6 to 12 characters and match the repeat box. Comparing it with its
    /// Trim() result rejects only leading or trailing whitespace.
    /// </summary>
    private void Safe_PassWordNewEnter()
    {
        string newpsw = safeInput_Txt[1].text;
        string pswok = safeInput_Txt[2].text;

        string newpsw_nospace = newpsw.Trim();
        if (newpsw.Length < 6)
        {
            SetErrorMssage("保险箱密码不能少于6位");
        }
        else if (newpsw.Length > 12)
        {
            SetErrorMssage("保险箱密码不能大于12位");
        }
        else if (!newpsw.Equals(newpsw_nospace))
        {
            SetErrorMssage("保险箱密码不能包含有空格");
        }
        else if (!newpsw.Equals(pswok))
        {
            SetErrorMssage("输入的新保险箱密码跟重复密码不一致");
        }
        else if (CanSumitForm())
        {
            string md5psw = ZXBase.getMD5String(newpsw);
            Dictionary<string, string> postparam = GetPostParam();
            postparam.Add("bankpsw", md5psw);
            string posturl = SafePagePath + SafePageSubUrl[5];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_NewPsw);
        }
    }
    /// <summary>
    /// Checks the old password for at least 6 characters, then applies the new-password rules to
    /// input 2. Both values are converted with getMD5String, and the form goes to the same page as
    /// a new password but with oldbankpsw added and a different action type.
    /// </summary>
    private void Safe_PassWordResetEnter()
    {
        string oldpsw = safeInput_Txt[1].text;
        string psw = safeInput_Txt[2].text;
        string pswok = safeInput_Txt[3].text;
        string psw_nospace = psw.Trim();
        if (oldpsw.Length < 6)
        {
            SetErrorMssage("请输入旧保险箱密码，不少于6位");
        }
        else if (psw.Length < 6)
        {
            SetErrorMssage("新保险箱密码不能少于6位");
        }
        else if (psw.Length > 12)
        {
            SetErrorMssage("新保险箱密码不能大于12位");
        }
        else if (!psw.Equals(psw_nospace))
        {
            SetErrorMssage("新保险箱密码不能包含有空格");
        }
        else if (!psw.Equals(pswok))
        {
            SetErrorMssage("输入的新保险箱密码跟重复密码不一致");
        }
        else if (CanSumitForm())
        {
            string md5psw = ZXBase.getMD5String(psw);
            string oldmd5psw = ZXBase.getMD5String(oldpsw);
            Dictionary<string, string> postparam = GetPostParam();
            postparam.Add("oldbankpsw", oldmd5psw);
            postparam.Add("bankpsw", md5psw);
            string posturl = SafePagePath + SafePageSubUrl[5];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.Bank_SetPsw);
        }
    }
    #endregion

    #region 兑换界面
    //打开快乐豆页面
    public void OnExchangeClick()
    {
        UIManage.SetNotifyMessage(null, false);
        ShowExchangePanel(true);

        int[] uinfo = GameManage.hall_userinfo;
        mySafe_value[0] = uinfo[6];
        mySafe_value[1] = uinfo[0];
        flushPangxieAndDou();

        
        Dictionary<string, string> postparam = GetPostParam();
        string posturl = HdouPagePath + HdouPageSubUrl[0];
        if (httpconnect == null)
        {
            httpconnect = HttpConnect.getInstance();
        }
        httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.P2Money_Main);

    }
    //显示快乐豆界面
    public void ShowExchangePanel(bool isOpen)
    {
        UIManage.getInstance().SetPanelSetEnable(!isOpen);
        ExchangePanel.gameObject.SetActive(isOpen);

        SetHdouLabelTxt();
    }

    /// <summary>
    /// Rates use integer division. With the defaults, 50000/300 gives 166 for option A and
    /// 160000/800 gives 200 for option B.
    /// </summary>
    private void SetHdouLabelTxt()
    {
        int[] uinfo = GameManage.hall_userinfo;
        int rateA = P_TO_DOU_V[2]/P_TO_DOU_V[0];
        int rateB = P_TO_DOU_V[3] / P_TO_DOU_V[1];
        string sA = "1只螃蟹=" + rateA + "快乐豆";
        string sB = "1只螃蟹="+rateB+"快乐豆";
        string s_lbl = "快乐豆" + P_TO_DOU_V[4] + "小时才能换一次，所得快乐豆会自动增加到您随身所带中。";
        ExchangePanel.FindChild("offset/huandou1").GetComponent<UILabel>().text = sA;
        ExchangePanel.FindChild("offset/huandou2").GetComponent<UILabel>().text = sB;
        ExchangePanel.FindChild("offset/item_lbl_2").GetComponent<UILabel>().text = s_lbl;
    }

    /// <summary>
    /// Option chosen in Click_HuanDou and sent later by cofirmDuihuan, because the confirmation box
    /// callback takes no arguments.
    /// </summary>
    int duihuanType = -1;

    /// <summary>
    /// Checks crabs from hall_userinfo[0] against the option's cost. Passing CanSumitForm before
    /// the confirmation box blocks a second click for 2 seconds or until a reply resets the
    /// throttle.
    /// </summary>
    private void Click_HuanDou(int actype)
    {
        int pxieCount = GameManage.hall_userinfo[0];
        int pxieCost = P_TO_DOU_V[actype];
        if (pxieCount < pxieCost)
        {
            UIMsgBox.ShowMsxBox("您随身所带螃蟹不够" + pxieCost + "，不能兑换。", null);
        }
        else if (CanSumitForm())
        {
            duihuanType = actype;
            if (actype == 0)
            {
                UIMsgBox.ShowMsxBox("确定使用" + P_TO_DOU_V[0] + "只螃蟹兑换" + P_TO_DOU_V[2] + "快乐豆吗？", cofirmDuihuan, null);
            }
            else
            {
                UIMsgBox.ShowMsxBox("确定使用" + P_TO_DOU_V[1] + "只螃蟹兑换" + P_TO_DOU_V[3] + "快乐豆吗？", cofirmDuihuan, null);
            }
        }
    }
    /// <summary>
    /// Posts the stored option as actype; if the user dismisses the box nothing is posted, and the
    /// throttle clears after 2 seconds.
    /// </summary>
    public void cofirmDuihuan()
    {

        Dictionary<string, string> postparam = GetPostParam();
        string posturl = HdouPagePath + HdouPageSubUrl[1];
        postparam.Add("actype", duihuanType.ToString());
        httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.P2Money_Act);

    }
    public void cancerDuihuan()
    {
        
    }
    private void OnExBtnAClick()
    {
       
        Click_HuanDou(0);
    }
    private void OnExBtnBClick()
    {

        Click_HuanDou(1);
    }
    /// <summary>
    /// Label i gets P_TO_DOU_V[i], so button A shows cost [0] and yield [2], and button B shows
    /// cost [1] and yield [3].
    /// </summary>
    private void reSetHdouLabel()
    {
        string pathList = "offset/btnA/hnum_0,offset/btnB/hnum_0,offset/btnA/hnum_1,offset/btnB/hnum_1";
        string[] paths = pathList.Split(',');
        for (int i = 0; i < 4; i++)
        {
            ExchangePanel.FindChild(paths[i]).GetComponent<UILabel>().text = P_TO_DOU_V[i].ToString();
        }
        ExchangePanel.FindChild("offset/item_lbl_2").GetComponent<UILabel>().text = "快乐豆" + P_TO_DOU_V[4] + "小时才能换一次，所得快乐豆会自动增加到您随身所带中。";
    }
    /// <summary>
    /// The reply is "&lt;carried fields&gt;;&lt;five rates&gt;", for example
    /// "1200,900;300,800,50000,160000,24". The rates replace P_TO_DOU_V and the buttons are
    /// re-checked against the cached amounts. Only the part before ';' feeds SetSafeItemValue,
    /// which then updates carried dou and crabs. With no ';' after the first character, the whole
    /// message is read as the two fields.
    /// </summary>
    internal void Re_HdouMain(char opresult, string msg)
    {
        if (opresult == '1')
        {
            int ind =msg.IndexOf(';');
            if (ind > 0)
            {
                string rateList = msg.Substring(ind + 1);
                msg = msg.Substring(0, ind);
                string[] sp = msg.Split(',');
                string[] rates = rateList.Split(',');
                for (int i = 0; i < 5; i++)
                {
                    P_TO_DOU_V[i] = int.Parse(rates[i]);
                }
                int[] uinfo = GameManage.hall_userinfo;
                mySafe_value[0] = uinfo[6];
                mySafe_value[1] = uinfo[0];
                flushPangxieAndDou();
            }
            SetSafeItemValue(msg, 2);
        }
        last_sumit_form = 0;

    }
    /// <summary>
    /// Compares carried crabs with the two costs. Below cost A both options are disabled, between A
    /// and B only A is enabled, and at or above B both are enabled. With 300 and 800, holding 500
    /// crabs enables only A.
    /// </summary>
    private void flushPangxieAndDou()
    {
        if (mySafe_value[1]<P_TO_DOU_V[0])
        {
            ExchangePanel.FindChild("offset/disableHUandou_0").gameObject.SetActive(true);
            ExchangePanel.FindChild("offset/disableHUandou_1").gameObject.SetActive(true);
        }else if(mySafe_value[1]>=P_TO_DOU_V[0] && mySafe_value[1]<P_TO_DOU_V[1]){
             ExchangePanel.FindChild("offset/disableHUandou_0").gameObject.SetActive(false);
             ExchangePanel.FindChild("offset/disableHUandou_1").gameObject.SetActive(true);
        }else if(mySafe_value[1]>=P_TO_DOU_V[1]){
            ExchangePanel.FindChild("offset/disableHUandou_0").gameObject.SetActive(false);
            ExchangePanel.FindChild("offset/disableHUandou_1").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Resets the throttle before anything else. Both outcomes end with a message box that closes
    /// all windows when dismissed.
    /// </summary>
    internal void Re_HdouAct(char opresult, string msg)
    {
        last_sumit_form = 0;
        if (opresult == '1')
        {

            SetSafeItemValue(msg, 2);
            SetHdouLabelTxt();
            UIMsgBox.ShowMsxBox("螃蟹换豆成功！所得豆已加到您随身豆中。", CloseAllPanel_OnClick);
        }
        else
        {
            UIMsgBox.ShowMsxBox(msg, CloseAllPanel_OnClick);
        }
        
    }
    #endregion

    #region 充值相关
    /// <summary>
    /// Applies the enable mask to the first 8 buttons, so chongzhibtn needs at least 8 entries.
    /// </summary>
    public void flushRechangeItem()
    {
        for (int i = 0; i < 8; i++)
        {
            if (CZ_ITEM_ENABLE[i] == '1')
            {
                setChongzhiButtonEnbleOrNot(chongzhibtn[i], true);
            }
            else
            {
                setChongzhiButtonEnbleOrNot(chongzhibtn[i], false);
            }
        }

    }
    public GameObject[] chongzhibtn;
    /// <summary>
    /// Disabling keeps the button visible with a grey sprite but turns off its collider; enabling
    /// also reactivates the object.
    /// </summary>
    private void setChongzhiButtonEnbleOrNot(GameObject btnObj, bool isClick)
        {
            
            BoxCollider btnCollider = btnObj.GetComponent<BoxCollider>();
            UIButton btn = btnObj.GetComponent<UIButton>();
            if (isClick==false)
            {
                btnCollider.enabled = false;
                btn.normalSprite = "btn_bg_disable";
            }
            else
            {
                btnCollider.enabled = true;
                btn.gameObject.SetActive(true);
                btn.normalSprite = "btn_bg";
            }
        }
        /// <summary>
        /// Only a reply starting with "ITEM:" changes the mask; the rest must have at least 8
        /// characters for flushRechangeItem.
        /// </summary>
        public void Re_Cz_Main(char opresult, string msg)
        {
            if (opresult == '1')
            {
                if (msg.StartsWith("ITEM:"))
                {
                    CZ_ITEM_ENABLE = msg.Substring(5);
                    flushRechangeItem();
                }
            }
        }
    /// <summary>
    /// Static, so the recharge config request is sent only on the first open in the process.
    /// </summary>
    static int czflush_count = 0;
    //打开充值界面
    public void OnRechangeClick()
    {

        UIManage.SetNotifyMessage(null, false);
        // On iPhone, a hall_userinfo[9] of 1 opens the web recharge page and returns. Only a value
        // of 2 continues to the in-game window; any other value returns without doing anything.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (GameManage.hall_userinfo[9] == 1)
            {
                Application.OpenURL(CzPagePath + "index.asp?ftype=2");
            }
            if (GameManage.hall_userinfo[9] != 2)
            {
                return;
            }
        }
        flushRechangeItem();
        if (czflush_count == 0)
        {
            czflush_count++;
            Dictionary<string, string> postparam = GetPostParam();
            string posturl = CzPagePath +"index.asp";
            if (httpconnect == null)
            {
                httpconnect = HttpConnect.getInstance();
            }
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.CZ_Main);
        }
        
        // After showing the window, the cache is seeded from hall_userinfo so that later reply
        // handlers start from current carried values.
        ShowRechangePanel(true);
        int[] uinfo = GameManage.hall_userinfo;
        mySafe_value[1] = uinfo[0];
        mySafe_value[0] = uinfo[6];
        mySafe_value[2] = uinfo[2];
        RechangeDapai8Panel.Find("Label_name").GetComponent<UILabel>().text = GameSdkConfig.my_username;

    }
    /// <summary>
    /// Each open starts on tab 2, the panel with external payment options.
    /// </summary>
    public void ShowRechangePanel(bool isOpen)
    {
        UIManage.getInstance().SetPanelSetEnable(!isOpen);
        RechangePanel.gameObject.SetActive(isOpen);
        if (isOpen)
        {
            SetCzTab(RechangeOtherPanel, 2);

        }
    }

    /// <summary>
    /// Selected tab: 0 and 1 use the card form on the dapai8 panel and 2 the other panel. It also
    /// indexes CZ_C_PNAME and CzPageSubUrl.
    /// </summary>
    int RechangeType = 0;
    /// <summary>
    /// Shows the given panel and hides the other; for the card tabs it also swaps the title sprite
    /// and clears both fields and the error text.
    /// </summary>
    private void SetCzTab(Transform p_pnl, int tabIdx)
    {
        RechangeType = tabIdx;
        p_pnl.gameObject.SetActive(true);
        if (p_pnl.gameObject.name.Equals("dapai8"))
        {
            UISprite logo = p_pnl.FindChild("titleLogo").GetComponent<UISprite>();
            if (tabIdx == 0)
            {
                logo.spriteName = "chongzhi_title_1";
            }
            else if (tabIdx == 1)
            {
                logo.spriteName = "chongzhi_title_2";
            }
        }
        if (tabIdx == 2)
        {
            RechangeDapai8Panel.gameObject.SetActive(false);           
        }
        else
        {
            RechangeOtherPanel.gameObject.SetActive(false);
            ReSetCzInput();
        }
        
    }
    private void ReSetCzInput()
    {
        RechangeDapai8Panel.Find("Input_CardNum/Label").GetComponent<UILabel>().text =string.Empty;
        RechangeDapai8Panel.Find("Input_CardPsw/Label").GetComponent<UILabel>().text =string.Empty;
        SetErrorMssage(RechangeDapai8Panel,string.Empty);
    }
    private void OnDapai8Click()
    {
        SetCzTab(RechangeDapai8Panel, 0);


    }
    private void OnTianXingClick()
    {
        SetCzTab(RechangeDapai8Panel, 1);
    }
    private void OnOtherClick()
    {
        SetCzTab(RechangeOtherPanel, 2);
    }

    /// <summary>
    /// Works only on the card tabs. Tab 0 allows digits only and tab 1 letters and digits; lengths
    /// under 5 are reported before the pattern check. On tab 1, if a previous reply reported a
    /// balance for this same card number and password, the user confirms the balance instead of
    /// posting again.
    /// </summary>
    private void OnCzBtnClick()
    {
        if (RechangeType < 2)
        {
            string cardnum = RechangeDapai8Panel.Find("Input_CardNum/Label").GetComponent<UILabel>().text.Trim();
            string cardpsw = RechangeDapai8Panel.Find("Input_CardPsw/Label").GetComponent<UILabel>().text.Trim();
            string errmss = null;
            string pnm = CZ_C_PNAME[RechangeType];
            string patten = "^[0-9]+$";
            if (RechangeType == 1) { patten = "^[0-9a-zA-Z]+$"; }
            if (cardnum.Length < 5)
            {
                errmss = pnm + "卡号不少于5位";
            }
            else if (!ZXBase.CheckKey(patten, cardnum, 5, 18))
            {
                errmss = pnm+"卡号格式不对";
            }
            else if(cardpsw.Length < 5)
            {
                errmss = pnm+"密码不少于5位";
            }
            else if (!ZXBase.CheckKey(patten, cardpsw, 5, 18))
            {
                errmss = pnm + "密码格式不对";
            }
            if (errmss != null)
            {
                SetErrorMssage(RechangeDapai8Panel, errmss);
            }
            else
            {
                if (RechangeType == 1 && tx_card_yuer > 0 && cardnum == tx_card_num && cardpsw == tx_card_psw)
                {
                    ShowTxCzConfirm(tx_card_yuer.ToString());
                }
                else
                {
                    do_cz_post(cardnum, cardpsw, 0);
                }
            }
        }
    }
    /// <summary>
    /// This form carries userid but not the account password from GetPostParam. Tab 1 remembers the
    /// card so that a balance reply can be confirmed and resent, and czprice is added only when a
    /// confirmed balance is passed. The stored balance is cleared before posting to the page for
    /// the current tab.
    /// </summary>
    private void do_cz_post(string cardNum, string cardpsw,int tx_czprice)
    {
        if (CanSumitForm())
        {
            SetErrorMssage(RechangeDapai8Panel, "充值中.....(所得乐币将自动换成快乐豆)");
            Dictionary<string, string> postparam = new Dictionary<string, string>();
            postparam.Add("userid", GameSdkConfig.my_userid);
            postparam.Add("cardNum", cardNum);
            postparam.Add("cardpsw", cardpsw);
            if (RechangeType == 1)
            {
                tx_card_num = cardNum;
                tx_card_psw = cardpsw;
                if (tx_czprice > 0)
                {
                    postparam.Add("czprice", tx_czprice.ToString());
                }
            }
            tx_card_yuer = 0;
            string posturl = CzPagePath+CzPageSubUrl[RechangeType];
            httpconnect.Send_Form_POST(posturl, postparam, HttpConnect.HttpActionType.CZ_Post);
        }
    }
    /// <summary>
    /// Pressing a card field clears the recharge error text; the arguments are ignored.
    /// </summary>
    private void OnCardInputClick(GameObject obj, bool selected)
    {
        SetErrorMssage(RechangeDapai8Panel, string.Empty);
    }
    /// <summary>
    /// State of the card flow on tab 1: the last submitted card and the balance reported for it. A
    /// balance of 0 means there is nothing to confirm.
    /// </summary>
    string tx_card_num;
    string tx_card_psw;
    int tx_card_yuer;
    //确定充值
    internal void Qd_TianxingCz()
    {
        if (tx_card_num != null && tx_card_yuer > 0 && RechangeType == 1)
        {
            do_cz_post(tx_card_num, tx_card_psw, tx_card_yuer);
        }
    }
    //显示确定是否充值
    private void ShowTxCzConfirm(string yuerstr)
    {

        UIMsgBox.ShowMsxBox("本卡余额" + yuerstr + "元，您确定要把本卡余额都充值吗？", Qd_TianxingCz, null);

    }
    //返回充值状态
    internal void Re_Cz(char opresult, string msg)
    {
        last_sumit_form = 0;
        tx_card_yuer = 0;
        try
        {
            if (opresult == '1')
            {
                ReSetCzInput();
                //同步用户信息
                string[] values = msg.Split(',');
                GameManage.hall_userinfo[8] = int.Parse(values[4]);
                SetSafeItemValue(msg, 4);
                UIMsgBox.ShowMsxBox("充值成功！充值所得乐币已自动换成" + values[5] + "快乐豆加到您随身豆中。", CloseAllPanel_OnClick);

            }
            else
            {
                if (RechangeType == 1 && msg.StartsWith("YUER_"))
                {
                    string yuerstr = msg.Substring(5);
                    tx_card_yuer = int.Parse(yuerstr);
                    msg = "本卡余额："+yuerstr+"元";
                    SetErrorMssage(RechangeDapai8Panel, msg);
                    ShowTxCzConfirm(yuerstr);
                }
                else
                {
                    SetErrorMssage(RechangeDapai8Panel, msg);
                }
            }
        }
        catch { }
    }
    /// <summary>
    /// Builds the external payment URL, for example pindex 3 gives CzPagePath +
    /// "pay_other.asp?payway=3", and opens it in the system browser.
    /// </summary>
    private void OpenPlayPage(int pindex)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(60);
        sb.Append(CzPagePath).Append(CzPageSubUrl[2]).Append("?payway=").Append(pindex);
        Application.OpenURL(sb.ToString());
    }

    private void OnType0Click() { OpenPlayPage(0); }
    private void OnType1Click() { OpenPlayPage(1); }
    private void OnType2Click() { OpenPlayPage(2); }
    private void OnType3Click() { OpenPlayPage(3); }
    private void OnType4Click() { OpenPlayPage(4); }
    private void OnType5Click() { OpenPlayPage(5); }
    #endregion

    #region 房间名称
    public void ShowRoomNamePanel(bool boo, int rid)
    {

    }
    #endregion
}
