/*
 * Runs the account registration panel: it checks the user name and both password fields, asks the
 * login server whether a name is taken, and submits the registration. Each check writes its result
 * into a tip label and an icon sprite at the same index: 0 for the name, 1 for the password and 2
 * for the confirmation. Server replies come back through re_check_name_is_Exist and
 * re_register_send. Name replies are cached in a static list so later checks can reuse them.
 * Registering stays blocked through regbtn_enable until a reply re-enables it, and on success the
 * panel hands the name and password to the login panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class Reg : MonoBehaviour {
    private int SelectObjIndex;
    public string[] Error_TipStr;


    public UIInput input_pwd;
    public UIInput input_pwd2;
    public UIInput input_userid;
    public static Reg instance;
    public UILabel lable_errTip;
    public UILabel[] lable_Tips;
    public GameObject panelObj_Reg;
    public bool Reg_Ret;
    public UISprite[] sprite_tip;
    private List<GameObject> tab_panelReg_objs;
    /// <summary>
    /// Gates OnClick_Reg; it is cleared while a registration request is pending and set again when
    /// the reply arrives.
    /// </summary>
    private bool regbtn_enable = true;
    /// <summary>
    /// Holds the name and plain password just submitted, so a successful reply can pass them to the
    /// login panel.
    /// </summary>
    private string[] pre_reg_info = new string[2];
    private bool[] RegStep = new bool[5];
    /// <summary>
    /// Static, so it is shared by all instances and kept between panel openings; each entry is a
    /// raw reply of a flag character followed by the name, and the same reply may be stored more
    /// than once.
    /// </summary>
    private static ArrayList reg_exits_uname = new ArrayList(5);
    private void Awake() {
        instance = this;
        // Every field, passwords included, goes through Validate, which caps typed input at 16
        // characters.
        input_pwd.onValidate = Validate;
        input_pwd2.onValidate = Validate;
        input_userid.onValidate = Validate;
    }
    private void back2Login() {
        UIManage.instance.LoginPan.SetLoginVisible(true);
        SetpanelObj_Reg_Visible(false);
    }
    #region 注册名字检查
    private void check_name_is_Exist(string uname) {

    }
    /// <summary>
    /// The first character of the reply is the result code, and any text after it is a message. An
    /// empty reply would throw at msg[0].
    /// </summary>
    public void re_register_send(string msg) {
        char ret = msg[0]; switch (ret) {
            case '0': back2Login();//登录界面
                SetBtn_RegEnable(true);
                UIManage.instance.LoginPan.afterRegisterOk(pre_reg_info[0], pre_reg_info[1]);
                break;
            // Re-enables the button and shows the server's message in the confirmation tip label,
            // coloured red.
            default: SetBtn_RegVisable(true,true,msg.Substring(1));
                break;
        }
    }  
    public void re_check_name_is_Exist(string msg) {
        string username = input_userid.value.Trim();
        string answer = msg.Substring(1);
        // Replies for a name other than the one now typed are ignored, so a late answer cannot
        // mark the wrong name.
        if (answer.Equals(username, System.StringComparison.OrdinalIgnoreCase)) {
            reg_exits_uname.Add(msg);
            if (msg[0] == '1') {
                ShowTip(lable_Tips[0], Error_TipStr[10], true);
                ShowError(sprite_tip[0], true);
            }
            else {
                ShowTip(lable_Tips[0], string.Empty, false);
                ShowError(sprite_tip[0], false);
            }
        }
    }
    /// <summary>
    /// Scans cached replies for one whose flag equals etype and whose name matches without regard
    /// to case; entries shorter than two characters are skipped.
    /// </summary>
    private bool check_reg_uname_exits(string uname, char etype) {
        for (int i = 0; i < reg_exits_uname.Count; i++) {
            string exits = (string)reg_exits_uname[i];
            if (exits == null || exits.Length < 2 || exits[0] != etype) continue;
            string euname = exits.Substring(1);
            if (uname.Equals(euname, System.StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Returns a nonzero code at the first failed rule, in this order: length 2 to 16, the
    /// character pattern, then a cached "taken" reply. Each outcome sets the name tip and icon, so
    /// a pass shows an empty tip with the "right" icon.
    /// </summary>
    private int check_username_str(string uname) {
        int len = uname.Length;
        if (len > 16 || len < 2) {
            ShowTip(lable_Tips[0], Error_TipStr[1], true);
            ShowError(sprite_tip[0], true);
            return 1;
        }
        else if (!ZXBase.CheckKey(@"^[0-9a-zA-Z_Α-￥]+$", uname, 2, 16)) {
            ShowTip(lable_Tips[0], Error_TipStr[11], true);
            ShowError(sprite_tip[0], true);
            return 2;
        }
        else if (check_reg_uname_exits(uname, '1')) {
            ShowTip(lable_Tips[0], Error_TipStr[10], true);
            ShowError(sprite_tip[0], true);
            return 3;
        }
        else {
            ShowTip(lable_Tips[0], string.Empty, false);
            ShowError(sprite_tip[0], false);
            return 0;
        }
    }
    #endregion
    /// <summary>
    /// Length is checked before equality, so a short confirmation reports code 1 even when it also
    /// differs from the password.
    /// </summary>
    private int check_psw2_str(string pswstr, string psw2str) {
        if (psw2str.Length < 7 || psw2str.Length > 16) {
            ShowTip(lable_Tips[2], Error_TipStr[4], true);
            ShowError(sprite_tip[2], true);
            return 1;
        }
        else if (psw2str != pswstr) {
            ShowTip(lable_Tips[2], Error_TipStr[5], true);
            ShowError(sprite_tip[2], true);
            return 2;
        }
        else {
            ShowTip(lable_Tips[2], string.Empty, false);
            ShowError(sprite_tip[2], false);
            return 0;
        }
    }
    private int check_psw_str(string pswstr) {
        if (pswstr.Length < 7 || pswstr.Length > 16) {
            ShowTip(lable_Tips[1], Error_TipStr[4], true);
            ShowError(sprite_tip[1], true);
            return 1;
        }
        else {
            ShowTip(lable_Tips[1], string.Empty, false);
            ShowError(sprite_tip[1], false);
            return 0;
        }
    }   
    /// <summary>
    /// The tab order list is built and its select listeners are attached only on the first call.
    /// The field clearing after it runs on every call.
    /// </summary>
    private void Init() {
        if (tab_panelReg_objs == null) {
            tab_panelReg_objs = new List<GameObject>();
            tab_panelReg_objs.Add(input_userid.gameObject);
            tab_panelReg_objs.Add(input_pwd.gameObject);
            tab_panelReg_objs.Add(input_pwd2.gameObject);
            for (int i = 0; i < tab_panelReg_objs.Count; i++) {
                UIEventListener listener = UIEventListener.Get(tab_panelReg_objs[i]);
                listener.onSelect = OnSelectFouce;
                listener.parameter = tab_panelReg_objs[i];
            }

        }
        for (int i = 0; i < lable_Tips.Length; i++) {
            lable_Tips[i].text = string.Empty;
        }
        input_userid.text = string.Empty;
        input_pwd.text = string.Empty;
        input_pwd2.text = string.Empty;
        for (int i = 0; i < sprite_tip.Length; i++) {
            sprite_tip[i].enabled = false;
        }
    }
    private void OnActivate_CheckRead() {
    }
    private void OnClick_Reg() {
        if (regbtn_enable) {
            string username = input_userid.text.Trim();
            string pwd = input_pwd.text.Trim();
            string pwd2 = input_pwd2.text.Trim();

            int check_ret = check_username_str(username);
            // All three checks run so that every field shows its own tip. Since each code is zero
            // or positive, the sum is zero only when all pass; for example a taken name (3) plus a
            // mismatched confirmation (2) gives 5.
            check_ret = check_ret + check_psw_str(pwd) + check_psw2_str(pwd, pwd2);
            if (check_ret == 0) {
                string opt = "android_Reg";
                string macinfo = "400123896708X";
                StringBuilder sb = new StringBuilder(200);
                // The payload is the MD5 of the password, then opt, macinfo and the phone info,
                // joined by the SDK separator. The name is sent as a separate argument.
                string pwdmd5 = ZXBase.getMD5String(pwd);
                sb.Append(pwdmd5).Append(GameSdkConfig.SEPARAT_CHAR);
                sb.Append(opt).Append(GameSdkConfig.SEPARAT_CHAR).Append(macinfo).Append(GameSdkConfig.SEPARAT_CHAR).Append(GameSdkConfig.Phone_Info);
                GameManage.GameState = GameManage.GameStateType.Reg_ing;
                GameManage.InitHhmjGameClient(-1);
                GameManage.m_GameClient.startUserReg(username, sb.ToString(), GameSdkConfig.LoginSvr_Ip, GameSdkConfig.LoginSvr_Port);
                pre_reg_info[0] = username;
                pre_reg_info[1] = pwd;
                // The second argument is used as the error flag, so this waiting message is shown
                // in red in the confirmation tip.
                SetBtn_RegVisable(false, true, "正在提交注册信息，请稍等...");
            }

        }

    }
   
    /// <summary>
    /// Validation runs only when a field loses focus, so each field is checked as the user leaves
    /// it.
    /// </summary>
    private void OnSelectFouce(GameObject inputObj, bool selected) {
        if (!selected) {
            if (inputObj == input_userid.gameObject) {
                string username = input_userid.text.Trim();
                int check_ret = check_username_str(username);
                // The server is queried only when the name passes the local checks and no cached
                // reply already marks it as available.
                if (check_ret == 0 && !check_reg_uname_exits(username, '0')) {
                    GameManage.InitHhmjGameClient(-1);
                    GameManage.m_GameClient.queryUserUname(username, GameSdkConfig.LoginSvr_Ip, GameSdkConfig.LoginSvr_Port);
                }
            }
            else if (inputObj == input_pwd.gameObject) {
                string pwd = input_pwd.text.Trim();
                check_psw_str(pwd);
            }
            else if (inputObj == input_pwd2.gameObject) {
                string pwd2 = input_pwd2.text.Trim();
                string pwd = input_pwd.text.Trim();
                check_psw2_str(pwd, pwd2);
            }
        }

    }
    /// <summary>
    /// tipenbale is passed to ShowTip as its error flag, so true means red text.
    /// </summary>
    public void SetBtn_RegVisable(bool boo, bool tipenbale, string tips) {
        regbtn_enable = boo;
        SetBtn_RegEnable(boo);
        ShowTip(lable_Tips[2], tips, tipenbale);
    }
    private void SetBtn_RegEnable(bool boo) {
        regbtn_enable = boo;
    }
    /// <summary>
    /// Opening the panel clears every tip, field and icon and resets RegStep; closing it only hides
    /// the panel.
    /// </summary>
    public void SetpanelObj_Reg_Visible(bool boo) {
        ZhuCeAni(boo);
        panelObj_Reg.SetActiveRecursively(boo);
        if (boo) {
            for (int i = 0; i < lable_Tips.Length; i++) {
                lable_Tips[i].text = string.Empty;
            }
            input_userid.text = string.Empty;
            input_pwd.text = string.Empty;
            input_pwd2.text = string.Empty;
            for (int i = 0; i < sprite_tip.Length; i++) {
                sprite_tip[i].enabled = false;
            }
            for (int i = 0; i < RegStep.Length; i++) {
                RegStep[i] = false;
            }
        }
    }
    private void ShowError(UISprite sprite, bool boo) {
        if (boo) {
            sprite.spriteName = "error";
        }
        else {
            sprite.spriteName = "right";
        }
        sprite.enabled = true;
    }
    private void ShowTip(UILabel labTip, string tip, bool IsErr) {
        if (IsErr) {
            labTip.color = Color.red;
        }
        else {
            labTip.color = Color.blue;
        }
        labTip.text = tip;
        labTip.enabled = true;
    }
    void Start() {
        Init();
        SetpanelObj_Reg_Visible(false);
    }
    private string str2utf8(string str) {
        byte[] utfbytes = Encoding.UTF8.GetBytes(str);
        return Encoding.UTF8.GetString(utfbytes);
    }
    private void Table_NextSelect() {
        if (panelObj_Reg.active) {
            for (int i = 0; i < tab_panelReg_objs.Count; i++) {
                if (UICamera.selectedObject == tab_panelReg_objs[i]) {
                    // Moves the selection to the next field and wraps round. With three fields,
                    // index 2 gives (2+1)%3 = 0. If no registration field is selected, nothing
                    // changes.
                    SelectObjIndex = (i + 1) % tab_panelReg_objs.Count;
                    UICamera.selectedObject = tab_panelReg_objs[SelectObjIndex];
                    return;
                }
            }

        }
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Tab)) {
            Table_NextSelect();
        }
        // Return submits through OnClick_Reg, which is guarded only by regbtn_enable.
        if (Input.GetKeyDown(KeyCode.Return)) {
            OnClick_Reg();
        }
    }
    /// <summary>
    /// Returning '\0' rejects the typed character. Once the text already holds 16 characters, no
    /// more can be added.
    /// </summary>
    public char Validate(string text, int charIndex, char addedChar) {
        if (text.Length > 15 && text.Length > 0) {///限制用户名位数
            return '\0';
        }
        return addedChar;

    }
    private void ZhuCeAni(bool boo) {
    }

    private void ZhuceAniInvoke() {
    }
}
