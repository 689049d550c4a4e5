/*
 * Sends form posts for bank, transfer and recharge actions and routes each reply to the matching
 * UIGameTools handler. Send_Form_POST shows the waiting animation and starts the Form_POST
 * coroutine. Form_POST builds a WWWForm, waits for the response, and passes either the body or a
 * fixed error text to dealWebMssage. That method hides the animation, splits off the first
 * character and dispatches by action type. The static instance is set in Awake so other code can
 * reach the component.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class HttpConnect : MonoBehaviour
{
    public static HttpConnect instance;
    public HttpConnect()
    {
    }
    public enum HttpActionType
    {
        Reg_Q_uanme = 0,
        Reg_Save,
        Bank_Main,
        Bank_NewPsw,
        Bank_SetPsw,
        Bank_GetMoney,
        Bank_PutMoney,
        Bank_GetPxie,
        Bank_PutPxie,
        P2Money_Main,
        P2Money_Act,
        CZ_Main,
        CZ_Post
    }
	void Awake () 
    {
        instance = this;

	}
	void Start () 
    {
        instance = this;
	}

	void Update () {
	
	}
    public static HttpConnect getInstance()
    {
        return instance;
    }
	void OnGUI() 
	{
	}

    internal void dealWebMssage(HttpActionType ctype, string msg)
    {
        // Called before any parsing, so it runs even when the reply is empty, unhandled, or a
        // handler throws.
        UIManage.ShowWaiterAni(false);

        // Any exception from a handler is swallowed, so the UI gets no response for that request.
        try
        {

            // Replies of one character or less are dropped. The first character goes to the
            // handler as chbef and the rest as chtext, so a connection error reaches it with chbef
            // '0'.
            if (msg.Length > 1)
            {
                char chbef = msg[0];
                string chtext = msg.Substring(1);
                UIGameTools ui = UIGameTools.getInstance();
                switch (ctype)
                {
                    case HttpActionType.Bank_Main:
                        ui.Re_OpenSafe(chbef, chtext);
                        break;
                    case HttpActionType.Bank_PutMoney:
                        ui.Re_PutMoney(chbef, chtext);
                        break;
                    case HttpActionType.Bank_PutPxie:
                        ui.Re_PutPxie(chbef, chtext);
                        break;
                    case HttpActionType.Bank_GetMoney:
                        ui.Re_GetMoney(chbef, chtext);
                        break;
                    case HttpActionType.Bank_GetPxie:
                        ui.Re_GetPxie(chbef, chtext);
                        break;
                    case HttpActionType.Bank_NewPsw:
                        ui.Re_NewPsw(chbef, chtext);
                        break;
                    case HttpActionType.Bank_SetPsw:
                        ui.Re_SetPsw(chbef, chtext);
                        break;

                    case HttpActionType.P2Money_Main:
                        ui.Re_HdouMain(chbef, chtext);
                        break;
                    case HttpActionType.P2Money_Act:
                        ui.Re_HdouAct(chbef, chtext);
                        break;
                    case HttpActionType.CZ_Post:
                        ui.Re_Cz(chbef, chtext);
                        break;
                    case HttpActionType.CZ_Main:
                        ui.Re_Cz_Main(chbef, chtext);
                        break;
                    // Reg_Q_uanme and Reg_Save have no case here, so their replies are ignored.
                    default:
                        break;

                }
            }
        }
        catch
        { 
        
        }
    }
    internal void Send_Form_POST(string url, Dictionary<string, string> post, HttpActionType ctype)
    {
        // While UIManage reports the waiter as shown, a new post is skipped, so only one post runs
        // at a time and a request sent meanwhile is not queued.
        if (!UIManage.WaiterIsShow())
        {
            UIManage.ShowWaiterAni(true);
            StartCoroutine(Form_POST(url, post, ctype));
        }
    }

    private IEnumerator Form_POST(string url, Dictionary<string, string> post, HttpActionType ctype)
    {
        WWWForm form = new WWWForm();
        foreach (var post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            dealWebMssage(ctype, "0连接到服务器出错！");
        }
        else
        {
            dealWebMssage(ctype, www.text);
        }
    }
    /// <summary>
    /// Only logs the body or the error and never calls dealWebMssage.
    /// </summary>
    private IEnumerator Form_GET(string url,HttpActionType ctype)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            GameManage.DebugMsg("error is :" + www.error);
        }
        else
        {
            GameManage.DebugMsg("request ok : " + www.text);
        }
    }

}
