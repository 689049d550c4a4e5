using UnityEngine;

/// <summary>
/// One quick-chat phrase button; UIManage.SetFunnyTalkInfo fills its id and label. A click on a
/// filled button sends the phrase to the table and closes the phrase panel; a blank one does nothing.
/// </summary>
public class FunnyTalkOperBtn : MonoBehaviour
{
    public string funnyTalkID;
    public UILabel funnyTalkLabel;

    void OnClick()
    {
        if (!string.IsNullOrEmpty(funnyTalkID))
        {
            GameManage.m_GameClient.sendDataToGameClient("J" + funnyTalkID);
            UIManage.getInstance().SetFunnyTalkBtnsVisible(false);
        }
    }
}
