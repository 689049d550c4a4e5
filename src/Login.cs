/*
 * Drives the login screen: Awake registers the singleton and the input validators, and Start calls
 * getinfo, which builds the field lookup in InitGameApp and fills in saved credentials and the
 * game type. A login click runs do_Login_OnClick, which checks the fields, hashes a typed password
 * and starts the hall login through GameManage.m_GameClient. It disables the button until
 * SetLoginVisible(true) re-enables it. Results come back through LoadGameScreen or ShowLoginError,
 * which show text held in the static error_str, and SavePassWord stores or clears the credentials
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public class Login : MonoBehaviour {

    /// <summary>
    /// 界面控制切换
    /// </summary>
    public static Login instance;
    /// <summary>
    /// Tab order for Move_Tab: user name, password, login button, then the save-password toggle, in
    /// the order InitGameApp adds them.
    /// </summary>
    private List<GameObject> tablist;
    /// <summary>
    /// Holds the same four objects by key; getinfo and afterRegisterOk read the input fields
    /// through it, so InitGameApp must have run first.
    /// </summary>
    private Dictionary<string, GameObject> tabdic;

    public UILabel   login_error;//登录错误提示
    public UIInput   InputUNames;//gamename
    public UIInput   InputPwds;//gamepwd
    public UIToggle  SavePW;//savepassword

    [HideInInspector]
    public string           uName;
    [HideInInspector]
    public string           PassWord;

    public Transform        loginBtn;
    public GameObject         FindPassWord;
    public BoxCollider      btn_Reg;

    /// <summary>
    /// Index into tablist of the last selected object; InitGameApp starts it at the last entry.
    /// </summary>
    int tab_now;
    float start;
    /// <summary>
    /// Move_Tab steps only while is_tab is true; otherwise it waits timelen seconds from start
    /// before allowing the next step.
    /// </summary>
    bool is_tab = true;
    float timelen = 1.4f;
    bool login_flag = false;
    /// <summary>
    /// Set once getinfo has run InitGameApp and filled the fields; both methods check it, so setup
    /// happens only once.
    /// </summary>
    bool init_flag = false;
    float txt_focus_time = 0;
    int txt_focus_val = -1;

    public Transform GameType;
    public GameObject regpannel;

    /// <summary>
    /// Text shown by show_error. do_Login_OnClick sets it to null before its checks, so null
    /// afterwards means every check passed.
    /// </summary>
    public static string error_str = string.Empty;

    void Awake()
    {
        Application.targetFrameRate = 30;
        instance = this;
        // Both inputs share Validate, which caps how many characters can be typed.
        InputPwds.onValidate = Validate;
        InputUNames.onValidate = Validate;

        NGUITools.soundVolume = 1f; // 打开游戏时, 将所有音效打开

    }

    public void pressFindPassWord()
    {
        string usn = InputUNames.value.Trim();
        int len = usn.Length;
        // One trailing '|' is stripped before the name goes into the reset page address, e.g.
        // "abc|" becomes "abc".
        if(len > 0 && usn.EndsWith("|"))
        {
            usn = usn.Substring(0, len-1);
        }
        string url = GameSdkConfig.BaseHome_Url + "setpsw/setpsw.asp?username=" + UrlEncode(usn);
        Application.OpenURL(url);
    }

    /// <summary>
    /// Percent-encodes every byte of the string's default-encoding bytes as %XX, letters and digits
    /// included; with an ASCII-compatible encoding, "ab" becomes "%61%62".
    /// </summary>
    private string UrlEncode(string urlstr)
    {
        byte[] GB18030Byte = Encoding.Default.GetBytes(urlstr);
        StringBuilder strBuilder = new StringBuilder(80);
        for (int i = 0; i < GB18030Byte.Length; i++)
        {
            strBuilder.Append("%").Append(GB18030Byte[i].ToString("X2"));
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// NGUI calls this for each typed character, and returning '\0' drops it. Indexes 0 to 16 pass,
    /// so at most 17 characters can be typed: the 18th, at index 17, is refused.
    /// </summary>
    public char Validate(string text, int charIndex, char addedChar)
    {
        if (charIndex > 16)
            return '\0';
        return addedChar;
    }

    public static Login getInstance()
    {
        return instance;
    }

	void Start()
	{
        getinfo();
    }
    
    private void getinfo()
    {
        if (!Application.isWebPlayer && init_flag == false)
        {
            login_flag = !login_flag;
           //初始化游戏应用程序
            this.InitGameApp();
            string sdkgameid = null;
            string usn = string.Empty;
            string psw = string.Empty;
            int isre = 0;
            // Fills the game id, the saved name, the saved password and the save flag stored
            // earlier by SavePassWord.
            GameSdkConfig.GetPlayerInfo(ref sdkgameid, ref usn, ref psw, ref isre);
            
                // The id "lrmj" selects the second game-type box; any other id, null included,
                // selects the first. This matches the 1 or 0 that GameTypeCheck returns.
                if (sdkgameid != null && sdkgameid == "lrmj")
                {
                    GameType.Find("Checkbox1").GetComponent<UIToggle>().value = true;
                }
                else
                {
                    GameType.Find("Checkbox0").GetComponent<UIToggle>().value = true;
                }

            if (isre == 1)
            {
                SavePW.value = true;
            }
            else
            {
                SavePW.value = false;
            }
            //填充用户名和密码
            tabdic["InputUName"].GetComponent<UIInput>().value = usn;

            tabdic["InputPwd"].GetComponent<UIInput>().value = psw;
            init_flag = true;
            
            txt_focus_val = -1;//重新获取tab页
        }
        else
        {
        }
    }

    /// <summary>
    /// Advances the selection cyclically: with four entries and tab_now at 3, the next step selects
    /// index 0, the user-name field.
    /// </summary>
    void Move_Tab()
    {
        if (is_tab)
        {
            start = Time.time;
            tab_now = (tab_now + 1) % tablist.Count;
            UICamera.selectedObject = tablist[tab_now];
        }
        else
        {
            // Re-arms tabbing once timelen (1.4 s) has passed since the last step.
            if (Time.time - start >= timelen)
                is_tab = true;
        }
    }

    void show_error(string ret)
    {
        // The ret argument is not read; the text shown is error_str, and nothing appears when it
        // is empty.
        if (error_str.Length > 0)
        {
            login_error.text = error_str;
            UIMsgBox.ShowMsxBox(login_error.text, null);
        }
    }

    void Login_OnClick()
    {
        do_Login_OnClick("登录中，请稍等...");
    }

   private void do_Login_OnClick(string notifymsg)
    {
        //获取用户输入用户名和密码
        uName = InputUNames.value.Trim();
        PassWord = InputPwds.value;
        error_str = null;

        // The checks run in order, and only the first failure is reported.
        if (uName.Length == 0)
        {
            error_str = "请输入游戏账号";
        }
        else if (PassWord.Length == 0)
        {
            error_str = "请输入密码";
        }
        else if (!ZXBase.CheckKey("^[0-9a-zA-Z_Α-￥]+$", uName, 2, 16))
        {
            error_str = "游戏账号错误";
        }

        if( error_str == null )
        {
            string deviceId = GetDiviceId();
            login_error.text = notifymsg;
            // A saved password is its MD5 (32 characters, more than Validate lets a user type), so
            // only a typed one is hashed; the MD5 is what is sent and saved.
            if (PassWord.Length != 32)
            {
                PassWord = ZXBase.getMD5String(PassWord);
            }
            // Disabling the button stops a second submit while this login is pending;
            // SetLoginVisible(true) is the shown path that re-enables it.
            LoginBtnEnable(false);
            GameManage.SetLoginTimeOut(1);
            int gametype = 0;
            GameManage.InitHhmjGameClient(gametype);

            // Device type sent to the server: 1 on Android, 2 on iPhone, 0 elsewhere.
            int devtype = 0;
            if (Application.platform == RuntimePlatform.Android)
            {
                devtype = 1;
            }
            else if(Application.platform==RuntimePlatform.IPhonePlayer)
            {
                devtype = 2;
            }

            int mtype = (int)GameSdkConfig.m_mobileType;
            GameManage.m_GameClient.startLoginHall(uName, PassWord, GameSdkConfig.LoginSvr_Ip, GameSdkConfig.LoginSvr_Port,
                PeldaVio.Comm.GlobalVar.GAME_ID,devtype,deviceId,mtype);
        }
        else
        {
            // Failures go through ShowLoginError, which also hides the wait animation.
            ShowLoginError(error_str);
        }
    }

    public string GetDiviceId()
    {
        string deviceId = string.Empty;
        try
        {
            // On Android this calls GetDeviceId on the current Unity activity through JNI, and the
            // using blocks release the Java references. On other platforms the literal text "null"
            // is sent.
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        deviceId = jo.Call<string>("GetDeviceId");
                    }
                }
            }
            else
            {
                deviceId = "null";
            }
        }
        catch
        {
        }
        // Any exception is swallowed, so a failed Android call yields an empty string.
        return deviceId;
    }

    /// <summary>
    /// 设置切换回登录的UI
    /// </summary>
    public void SetLoginVisible(Boolean boo)
    {
        // Showing the screen also re-enables the login button and hides the wait animation.
        if (boo)
        {
            transform.gameObject.SetActive(true);
            LoginBtnEnable(true);
        }
        else
        {
            transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 登录按钮状态设置
    /// </summary>
    /// <param name="boo"></param>
    void LoginBtnEnable(Boolean boo)
    {
        // Only the collider differs between the two states; both branches set the same sprite.
        if(boo)
        {
            UIManage.ShowWaiterAni(false);
            loginBtn.GetComponent<BoxCollider>().enabled = true;
            loginBtn.Find("Background").GetComponent<UISprite>().spriteName = "login_startbtn_nomal";
        }
        else
        {
            loginBtn.GetComponent<BoxCollider>().enabled = false;
            loginBtn.Find("Background").GetComponent<UISprite>().spriteName = "login_startbtn_nomal";
        }
    }

   /// <summary>
   /// Fills the fields with the new account and runs the normal login path with a registration
   /// notice.
   /// </summary>
   public void afterRegisterOk(String uname, String upsw)
    {
        tabdic["InputUName"].GetComponent<UIInput>().value = uname;

        tabdic["InputPwd"].GetComponent<UIInput>().value = upsw;
        do_Login_OnClick("注册成功！正自动登录中，请稍等...");
    }

    void Exit_OnClick()
    {
        GameManage.ExitApp();
    }

    void Reg_OnClick()
    {
        //获取用户输入用户名和密码
        uName = InputUNames.value.Trim();
        PassWord = InputPwds.value;
        // The current fields are captured above before the screen is hidden and the registration
        // panel opens.
        transform.gameObject.SetActive(false);
        // 显示注册界面
        Reg.instance.SetpanelObj_Reg_Visible(true);
    }

    // Update is called once per frame
    void Update()
    {
    }
    //文本框单击事件
    private void OnTextClick(GameObject inputObj)
    {
        // Reacts only to the two input fields, which are looked up again under Panel on each call.
        Transform panel = transform.FindChild("Panel");
        if (inputObj == panel.FindChild("InputUName").gameObject || inputObj == panel.FindChild("InputPwd").gameObject)
        {
            OnTextFileFocus(inputObj, true, true);
        }
    }

    //文本框选择事件
    private void OnSelectFouce(GameObject inputObj, bool selected)
    {
        OnTextFileFocus(inputObj, selected, false);
    }
    //文本框获得焦点
    private void OnTextFileFocus(GameObject inputObj, bool selected, bool isclick)
    {
      
    }


    public void InitGameApp()
    {
        // Builds tablist and tabdic only once; getinfo relies on them existing.
        if (init_flag == false)
        {
            transform.localPosition = new Vector3(0, 0, -130);
            Transform panel = transform.FindChild("Panel");
            tablist = new List<GameObject>();
            tabdic = new Dictionary<string, GameObject>();


            GameObject InputUNameObj = panel.FindChild("InputUName").gameObject;
            tabdic.Add("InputUName", InputUNameObj); tablist.Add(tabdic["InputUName"]);

            GameObject InputPwdObj = panel.FindChild("InputPwd").gameObject;
            tabdic.Add("InputPwd", InputPwdObj); tablist.Add(tabdic["InputPwd"]);

            // Each field's listener routes clicks and selection changes to OnTextClick and
            // OnSelectFouce.
            UIEventListener InputUNameTxtListener = UIEventListener.Get(InputUNameObj);
            InputUNameTxtListener.onClick = OnTextClick;
            InputUNameTxtListener.onSelect = OnSelectFouce;
            InputUNameTxtListener.parameter = InputUNameObj;

            UIEventListener InputPwdTxtListener = UIEventListener.Get(InputPwdObj);
            InputPwdTxtListener.onClick = OnTextClick;
            InputPwdTxtListener.onSelect = OnSelectFouce;
            InputPwdTxtListener.parameter = InputPwdObj;


            tabdic.Add("ButtonLogin", panel.FindChild("btnLogin").gameObject); tablist.Add(tabdic["ButtonLogin"]);

            tabdic.Add("ButtonFun", panel.FindChild("savePW").gameObject); tablist.Add(tabdic["ButtonFun"]);

            // The user-name field is selected at start only on platforms other than Android and
            // iPhone.
            if (Application.platform != RuntimePlatform.Android
                    && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                UICamera.selectedObject = tabdic["InputUName"];
            }

             // Starting at the last index makes the first Move_Tab step wrap to index 0.
             tab_now = tablist.Count - 1;
        }
    }
    public void LoadGameScreen(string ret)
    {
        if(ret.Equals("success") )
        {
            SetLoginVisible(false);
        }
        else                 //reason for go back to login screen; reset to relogin
        {
            // Any reply other than "success" shows a fixed wrong-account-or-password message
            // instead of ret, and re-enables the register button's collider.
            error_str = ret;
            error_str = "游戏账号或密码错误";
            btn_Reg.enabled = true;
            show_error(ret);
        }
    }

    public void ShowLoginError(String ret)
    {
        // The message also becomes error_str, which is what show_error displays.
        error_str = ret;
        UIManage.ShowWaiterAni(false);
        show_error(ret);
    }

    private void SetDown(Transform ob)
    {
    }

    /// <summary>
    /// 保存和清除保存有关密码信息的操作
    /// </summary>
    /// <param name="myuserid"></param>
    public void SavePassWord(int myuserid)
    {
        // The flag 1 or 0 saved here is the isre value read back in getinfo. PassWord is the MD5 by
        // now, so that is what is kept. When the password is not kept, an empty one is stored and
        // the field is cleared.
        if (SavePW.value==true)
        {
            GameSdkConfig.SavePlayerInfo(PeldaVio.Comm.GlobalVar.GAME_ID, uName, myuserid, PassWord, 1);
        }
        else//not save password
        {
            InputPwds.value = string.Empty;
            GameSdkConfig.SavePlayerInfo(PeldaVio.Comm.GlobalVar.GAME_ID, uName, myuserid, string.Empty, 0);
            // The hash is still kept in GameSdkConfig.my_md5psw even though nothing is saved to
            // storage.
            GameSdkConfig.my_md5psw = PassWord;
        }
    }
    #region 游戏类型选择
    /// <summary>
    /// Reads back the choice getinfo made: 0 when the first box is on, otherwise 1.
    /// </summary>
    public int GameTypeCheck()
    {
        if (GameType.Find("Checkbox0").GetComponent<UIToggle>().value == true)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    private void OnType0Activate()
    {

    }

    private void OnType1Activate()
    {

    }

    public delegate void CallFun();
    #endregion


}
