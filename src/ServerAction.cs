/*
 * Receives server text messages through addGameClientMsg into a static synchronized list, and
 * handles them in Update on the main thread. The first character of each message picks the handler
 * in GameManage, UIManage, PokerManager or GameNpc. '#' carries login and account events and '%' a
 * round reset. All other codes are handled only while GameManage.gamescene_type is above 2.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 处理短连接、长连接的收到的相关业务--》分发到各功能模块上
/// </summary>
public class ServerAction : MonoBehaviour {

	
	// Use this for initialization
    static ArrayList dataMessages = ArrayList.Synchronized(new ArrayList(10));
    void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        
	}
    void Update()

    {
        // The explicit lock makes the Count check, the read and RemoveAt one step. Because the
        // handler runs inside the lock, addGameClientMsg on another thread waits until it
        // finishes.
        lock (dataMessages.SyncRoot)

        {
            // Update handles one message per frame, so at 60 frames per second a backlog of 30
            // takes about half a second to clear. The message is removed before it is handled, and
            // the empty catch discards any exception, so a failing message is dropped and the next
            // frame goes on.
            try
            {

                if (dataMessages.Count > 0)
                {
                    string msg = (string)dataMessages[0];
                    dataMessages.RemoveAt(0);
                    TranslateClientMsg(msg);
                }

            }

            catch
            { }

        }
    }

	public static void addGameClientMsg(string msg)
    {
		lock(dataMessages.SyncRoot){
			dataMessages.Add (msg);
        }
    }
    /// <summary>
    /// datastr is the message with '#' already stripped, and its first character picks the action.
    /// An empty string throws when indexed, and the exception is swallowed in Update.
    /// </summary>
    private void dealClientOtherMsg(string datastr, GameManage gmanage)
    {
        if (datastr[0] == 'A')
        {
            // For 'A', the rest of the string is saved as game keys under GAME_ID.
            GameSdkConfig.SaveGameKeys(PeldaVio.Comm.GlobalVar.GAME_ID, datastr.Substring(1));
        }
        else if (datastr[0] == 'B')
        {
			gmanage.FlushMyUInfo();
        }
        else if (datastr[0] == 'C')
        { //登陆成功界面 
			UIManage.getInstance().showDdzPanel(true);
			gmanage.showHeroForPlayer0();
        }
        else if (datastr[0] == 'R')
        {
            UIManage.getInstance().setMyMessageBoxShowOrNot("登陆房间，请稍等...", false);
            gmanage.showMessageBoxForBackGame(GameManage.FailCodes, GameManage.FailMsg);//被挤下来
        }
        else if (datastr[0] == 'O')//绑定手机
        {
            gmanage.showPhoneRenwu(datastr.Remove(0, 1));
        }
        else if (datastr[0] == 'f' && datastr.Length == 1)//重连
        {
            // A lone "f" is checked before "f1…", so datastr[1] below is only read when the string
            // has a second character.
            gmanage.showMxBoxForRecnect();

        }
        else if (datastr[0] == 'f' && datastr[1] == '1')//重连失败
        {
            // For "f1", the failure code is everything after the first two characters.
            string failCode = datastr.Substring(2);
            gmanage.showMxBoxForFailCodeOne(failCode);
            UIManage.getInstance().setMyMessageBoxShowOrNot("登陆房间，请稍等...", false);
        }
    }
    
    private void DdzdealClientOtherMsg(string datastr, GameManage gmanage)
    {
        if (datastr[0] == '1')
        { //登陆成功界面
			gmanage.showHeroForPlayer0();
        }
    }
	private void TranslateClientMsg(string datastr) {
		if (datastr != null && datastr.Length > 0) {
			// vcode is the first character and data the rest: for "D12", vcode is 'D' and data is
			// "12".
			char vcode = datastr[0];
			string data = datastr.Substring(1);
            GameManage gmanage = GameManage.getInstance();
            if (vcode == '#')
            {
                dealClientOtherMsg(data, gmanage);
            }
            // This is a separate if, so a '#' message also reaches the else-if below; the switch
            // has no '#' case, so the message ends at default.
            if (vcode == '%')
            {
                DdzdealClientOtherMsg(data, gmanage);
				// initAlldataForPaiju runs after every '%' message, whatever its payload.
				gmanage.initAlldataForPaiju();
            }
            else if (GameManage.gamescene_type > 2)
            {
                switch (vcode)
                {
					#region 游戏消息
                	case 'C':
                	    {
							// For 'C', a '0' after the code means a player entering; any other
							// character means an update. The handler gets the text after that
							// character.
							if (data[0] == '0')
                	        {
                	            gmanage.Player_Enter(data.Substring(1));
                	        }
                	        else
                	        {
                	            gmanage.Player_Update(data.Substring(1));
                	        }
                	    }
                	    break;
                	case 'D':
                	    gmanage.Player_Exit(data);
                	    break;
                	case 'E':
                	    gmanage.SetPlayerReady(data, true);
                	    break;
                	case 'F':
						// 'F' passes the whole message, code included, unlike the other cases.
						// After that it resets the dui4getbomp_site and nShowDizhu statics.
						SetFCaseToDo(datastr, gmanage);
						GameManage.dui4getbomp_site = -1;
						GameManage.nShowDizhu = 0;
						PokerManager.getIntence().ResetCardPosition();//重置底牌
                	    break;
                	case 'G':
						PokerManager.getIntence().CancerShowText();
						PokerManager.getIntence().CancerShowJiaofen();
						gmanage.showDipai(data);
                	    break;
                	case 'H':
						SetHCaseUIHide(gmanage);
						SetHCaseToDo(data, gmanage);
						PokerManager.getIntence().ResetCardPosition();//重置底牌
                	    break;
                	case 'I':
						// 'H' and 'I' both hide the bidding UI first; only 'H' then sets the new
						// turn.
						SetHCaseUIHide(gmanage);
						gmanage.setJiaofenShow(data);
                	    break;
                	case 'J':
						// 'J' allows clicks on the auto-play control and 'L' stops them.
						PokerManager.isCanClicktuoguan = true;
						gmanage.setChuaiTime(-1);
						gmanage.setChuaiButtonShow(false);
						gmanage.setChuPaiButtonShow(data);
                	    break;
                	case 'K':
						gmanage.showNOBigCard(false);
						gmanage.hideChuaiBUttons();
						gmanage.setChuiPaiCardShow(data);
                	    break;
                	case 'L':
						PokerManager.isCanClicktuoguan = false;
						gmanage.setJieSuan(data);
                		PokerManager.canshow_dipai = false;
                	    break;
                	case 'N':
						gmanage.showNOBigCard(true);
                	    break;
                	case 'P':
						gmanage.setTishiCard(data);
                	    break;
                	case 'Q':
						gmanage.UpdatePlayerState(data);
                	    break;
                	case 'S':
						gmanage.SetPlayerReadyState(data);
                	    break;
                	case 'T':
						// 'Q' and 'T' go to the same handler.
						gmanage.UpdatePlayerState(data);
                	    break;
                	case 'X':
                		break;
                	case 'Y':
						gmanage.showDifenbeishu(data);
                		break;
                	case 'V':
						gmanage.clearDesk();
						gmanage.setLastCards(data);
                		PokerManager.canshow_dipai = false;
						GameManage.gamestart_state = 0;
                	    break;
                	case 'Z':// 更新基本牌
					gmanage.UpdateHandCards(data);
                	    break;
                	case '@': {
                	        // For '@', the sub-code is datastr[1] (the same as data[0]) and the
                	        // payload starts at datastr[2]; sub-codes A, B, C, E and H do nothing.
                	        char tracode = datastr[1];
                	        string tradata = datastr.Substring(2);
                	        switch (tracode)
                	        {
                	            case 'A'://查询
                	                break;
                	            case 'B':
                	                break;
                	            case 'C':

                	                break;
                	            case 'D':
									gmanage.RecountComm(tradata);
                	                break;
                	            case 'E':

                	                break;
                	            case 'F':
									gmanage.RenWu(tradata);
                	                break;
                        	    case 'H':
                        	        break;
                        	    case 'I':
									gmanage.showFistPlayOrNot(tradata, true);
                        	        break;
                        	    case 'X':
                        	        gmanage.ShowSystemRollText(tradata);
                        	        break;
                        	    case 'J':
                        	        UIManage.getInstance().GetFunnyTalkMsg(tradata);
                        	        break;
                	        }
                	    }break;

					#endregion
                	default:
                	    break;
				}
			}
		}
	}

	private static void SetFCaseToDo(string datastr, GameManage g_manage)
	{
		SoundHelper.SetBackSoundEnable(true);
		PokerManager.getIntence().CancerShowText();
		PokerManager.getIntence().CancerShowJiaofen();
        g_manage.SendPokerForEveryOne(datastr);
        g_manage.setChuaiTime(-1);
		// Sets gamestart_state to 6 after the cards are dealt.
		GameManage.gamestart_state = 6;
	}

	private static void SetHCaseUIHide(GameManage g_manage)
	{
		g_manage.setJiaofenBtnShow(string.Empty, false);
		g_manage.setChuaiTime(-2);

		//hide clock
		g_manage.SetPlayerDaojishi(-1, 0, null);
		g_manage.SetPlayerDaojishi(-1, 1, null);
		g_manage.SetPlayerDaojishi(-1, 2, null);

		g_manage.setWaiChuaiDizhuText(0, false);
		g_manage.SetFanChuaiButtonShow(false);

		g_manage.setWaiChuaiDizhuText(1, false);
	}

	private static void SetHCaseToDo(string msg, GameManage g_manage)
	{
		// Subtracting 48 turns an ASCII digit into its number: '2' gives 2. For "02", role 0 and
		// seat 2 light seat 2 and start a 15-second countdown for that seat. Seat 0 is the local
		// player and gets buttons instead. A role outside 0 to 2 only sets the turn shine.
		int playerroule = msg[0] - 48;
		int siostion = msg[1] - 48;
		PokerManager.getIntence().setTurnShineShowOrNotByPos(siostion);
		
		// For any role other than 0, the dizhu shine goes to seat 0.
		if (playerroule == 0)
		{
			GameNpc.getIntance().setdizhuShine(siostion);
		}
		else
		{
			GameNpc.getIntance().setdizhuShine(0);
		}
		if (playerroule == 0)
		{
			if (siostion == 0)
			{
				g_manage.setJiaofenBtnShow(msg, true);
			}
			else
			{
				g_manage.SetPlayerDaojishi(15, siostion, null);
			}
		}
		else if (playerroule == 1)
		{
			if (siostion == 0)
			{
                g_manage.setChuaiButtonShow(true);
			}
			else
			{
                g_manage.setWaiChuaiDizhuText(0, true);
			}
		}
        else if (playerroule == 2)
		{
			
			if (siostion == 0)
			{
				g_manage.SetFanChuaiButtonShow(true);

			}
			else
			{
				g_manage.setChuaiButtonShow(false);
				g_manage.setWaiChuaiDizhuText(1, true);
			}
		} 
	} 
}
