using UnityEngine;

/// <summary>
/// ui提示类
/// </summary>
public class UIMsgBox : MonoBehaviour
{
    /// <summary>
    /// Inspector references are copied into static fields in Awake so the static ShowMsxBox calls
    /// can reach the one live box instance.
    /// </summary>
    public UILabel lable;
    public BoxCollider btn_Query;
    public BoxCollider btnQuery_Center;
    public BoxCollider btn_Cancel;
    private static UILabel static_Lable;
    private static BoxCollider static_btn_Query;
    private static BoxCollider static_btnQuery_Center;
    private static BoxCollider static_btn_Cancel;
    private static ExeFunction m_QueryFun;
    private static ExeFunction m_CancelFun;
    private static GameObject m_gameobject;

    void Awake()
    {
        UIMsgBox.static_Lable = lable;
        UIMsgBox.static_btn_Query = btn_Query;
        UIMsgBox.static_btnQuery_Center = btnQuery_Center;
        UIMsgBox.static_btn_Cancel = btn_Cancel;
        m_gameobject = this.gameObject;
        // The box starts hidden; if a second UIMsgBox starts, its references replace the first
        // one's.
        SetAct(false);
    }

    /// <summary>
    /// Guarded because ShowMsxBox or a click can run before any instance has started.
    /// </summary>
    private static void SetAct(bool boo)
    {
        if(m_gameobject)
            m_gameobject.SetActive(boo);
    }

    /// <summary>
    /// 显示消息窗口
    /// </summary>
    /// <param name="showTip">显示的消息字符串</param>
    /// <param name="QueryFun">确认事件回调函数</param>
    /// <param name="CancelFun">取消事件回调函数</param>
    public static void ShowMsxBox(string showTip, ExeFunction QueryFun, ExeFunction CancelFun)
    {
        // Two-button layout: Query and Cancel shown, centre button hidden; callbacks replace any
        // pending ones.
        SetAct(true);
        static_Lable.text = showTip;
        static_btn_Query.gameObject.SetActive(true);
        static_btn_Cancel.gameObject.SetActive(true);
        static_btnQuery_Center.gameObject.SetActive(false);
        m_QueryFun = QueryFun;
        m_CancelFun = CancelFun;
    }

    /// <summary>
    /// Single-button layout: only the centre confirm button is shown and any earlier cancel
    /// callback is cleared.
    /// </summary>
    public static void ShowMsxBox(string showTip, ExeFunction QueryFun)
    {
        SetAct(true);
        static_Lable.text = showTip;
        static_btn_Query.gameObject.SetActive(false);
        static_btn_Cancel.gameObject.SetActive(false);
        static_btnQuery_Center.gameObject.SetActive(true);
        m_QueryFun = QueryFun;
        m_CancelFun = null;
    }

    /// <summary>
    /// The box is hidden before the callback runs, so a callback that opens a new box shows it.
    /// </summary>
    void OnClickQuery()
    {
        SetAct(false);
        if (m_QueryFun != null)
            m_QueryFun();
    }

    void OnClickCancel()
    {
        SetAct(false);
        if (m_CancelFun != null)
            m_CancelFun();
    }
}
