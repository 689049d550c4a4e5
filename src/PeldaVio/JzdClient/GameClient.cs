/*
 * Connects the network client to the game's state: the base client calls these overrides, and most
 * of them record the outcome in GameManage's static fields, usually as a new GameState, or queue a
 * short code string through ServerAction.addGameClientMsg. On_LoginFail and On_TableWinClose act
 * on message boxes only while GameManage.MssageBoxActType is -1, and showMessageBox sets that
 * value. initRoomSetting unpacks a room message into the base score_para array.
 */
using System;
using PeldaVio.Comm;

namespace PeldaVio.JzdClient
{
    class GameClient : PeldaVio.Comm.GameClient
    {
        public GameClient(String startinfo)
            : base(startinfo)
        {
        }

        public override void printDebugMsg(String msg)
        {
        }

        public static void saveLogMsg(String msg)
        {
        }

        public override void mj_lianzhuan_exit_alert()
        {
        }

        #region 观察者接口回调实现
        /// <summary>
        /// Records the queue size and time for the UI and switches GameState to PaiDui.
        /// </summary>
        public override void setPaiduiCount(int pdusernum, int dtime)
        {
            GameManage.CurrentPaiDuiNum = pdusernum;
            GameManage.GameState = (GameManage.GameStateType.PaiDui);
            GameManage.CurrentdTime = dtime;
        }

        public override void On_GameClientClose()
        {
            GameManage.GameState = (GameManage.GameStateType.ExitGame);
        }

        public override void On_LoginHallOk(String roominfo)
        {
            GameManage.RecRoomInfo = roominfo;
            GameManage.GameState = (GameManage.GameStateType.LoginHallSuccess);
        }

        public override void On_LoginOk()
        {
            GameManage.GameState = (GameManage.GameStateType.LoginRoomSuccess);
            GameManage.DebugMsg("On_LoginOk:");
            ServerAction.addGameClientMsg("#C");
        }

        public override void On_LoginFail(int failcode, String failmsg)
        {
            UnityEngine.Debug.Log("On_LoginFail：" + failcode + "," + failmsg + "," + GameManage.MssageBoxActType);
            // Codes of 100 and above mark a room-login failure and keep the code and text in
            // GameManage; codes 3 to 99 change nothing here.
            if (failcode >= 100)
            {
                GameManage.GameState = (GameManage.GameStateType.LoginRoomFail);
                ServerAction.addGameClientMsg("#R");
                GameManage.FailCodes = failcode;
                GameManage.FailMsg = failmsg;
            }
            // Codes below 3 are handled only while MssageBoxActType is -1. For example, code 1
            // with "ReConnect" and isReconnectGame 0 becomes the connect-failure text, is queued
            // as "#f1" plus that text, and leads to LoginRoomFail.
            if (failcode < 3 && GameManage.MssageBoxActType == -1)
            {
                if (failmsg == "ReConnect" && GameManage.isReconnectGame == 0)
                {
                    failmsg = "无法连接到服务器！";
                }
                if (failcode == 0)
                {
                    GameManage.GameState = (GameManage.GameStateType.LoginHallFail);
                }
                else if (failcode == 1)
                {
                    if (failmsg.Length > 0 && failmsg != "ReConnect")
                    {
                        ServerAction.addGameClientMsg("#f1" + failmsg);
                    }
                    // A "ReConnect" that survives the check above (reconnect flag set) clears the
                    // text and marks Disconnection; otherwise a pending reconnect is cancelled
                    // with "#f".
                    if (failmsg == "ReConnect")
                    {
                        failmsg = string.Empty;
                        GameManage.GameState = (GameManage.GameStateType.Disconnection);
                    }
                    else if (GameManage.isReconnectGame == 1)
                    {
                        GameManage.isReconnectGame = 0;
                        GameManage.gamestart_state = 0;
                        ServerAction.addGameClientMsg("#f");
                    }
                    else
                    {
                        GameManage.GameState = (GameManage.GameStateType.LoginRoomFail);
                    }
                }
                else if (failcode == 2)
                {
                    GameManage.GameState = (GameManage.GameStateType.Reg_fail);
                }
                // The final text, possibly replaced or emptied above, feeds both message fields.
                GameManage.GameClientMsg = failmsg;
                GameManage.MessageBoxText = failmsg;
            }
        }
        
        public override void On_QueryUserName(String msg)
        {
            GameManage.GameState = GameManage.GameStateType.Reg_quname;
            GameManage.GameClientMsg = msg;
        }
        public override void On_UserReg(String msg)
        {
            GameManage.GameState = GameManage.GameStateType.Reg_ok;
            GameManage.GameClientMsg = msg;
        }
        public override void dealMessageFromClient(String msg)
        {
            ServerAction.addGameClientMsg(msg);
        }

        public override void On_TableWinInit()
        {
            GameManage.gamescene_type = 3;
        }

        public override void On_TableWinShow()
        {
            GameManage.DebugMsg("On_TableWinShow");
            GameManage.getInstance().OnGameTableShow();
        }

        public override void On_ConnectClose()
        {
            // Reconnects only when GameManage.tobeReConnect agrees.
            if (GameManage.tobeReConnect())
            {
                ReLoginGameServer(6, 3);
            }
        }

        public override void On_TableWinClose()
        {
            GameManage.DebugMsg("On_TableWinClose");
            // Skipped during a reconnect. Capping gamescene_type at 2 (On_TableWinInit sets 3)
            // keeps box 12 from being filtered, since showMessageBox drops boxes 10 to 19 only
            // below 2.
            if (GameManage.isReconnectGame == 0)
            {
                if (GameManage.gamescene_type > 2)
                    GameManage.gamescene_type = 2;
                if (GameManage.MssageBoxActType == -1)
                {
                    showMessageBox(12, null, 0);
                }
            }
        }

        public override void On_WinGameRenwu(int wtype)
        {
            // Copies mb_renwu_count entries 0, 1 and 2 into PokerManager's fields, then queues
            // "#O" plus the win type.
            int cur_wincount = mb_renwu_count[0];
            int count = mb_renwu_count[1];
            int money = mb_renwu_count[2];

            PokerManager._cur_wincount_phone = cur_wincount;
            PokerManager._renwu_wincount_phone = count;
            PokerManager._renwu_jiangli_phone = money;
            ServerAction.addGameClientMsg("#O" + wtype);
        }

        public override void showMessageBox(int act_type, String text, int audis)
        {
            // Before gamescene_type reaches 2, boxes 10 to 19 are dropped and GameState is left
            // unchanged.
            if (GameManage.gamescene_type < 2)
            {
                //游戏还没有开始时不显示与空桌换桌有关的提示信息
                if (act_type >= 10 && act_type < 20)
                    return;
            }
            GameManage.MssageBoxActType = act_type;
            GameManage.MessageBoxText = text;
            GameManage.GameState = GameManage.GameStateType.ShowMessageBox;
        }

        public override void showConfirmDlg(int dlg_id, String paramVal, String msg)
        {
            // No dialog appears; each confirm request is answered at once with choice 1.
            clickConfirmDlg(dlg_id, paramVal, 1);
        }

        public override String ReadConnectKeys()
        {
            // Always returns null; keys are only forwarded as "#A" messages by SaveConnectKeys.
            return null;
        }
        public override void SaveConnectKeys(String msgtxt)
        {
            dealMessageFromClient("#A" + msgtxt);
        }

        public override void On_MissMyPlayCard()
        {
            UIManage.ShowMsg_Type = 2;
        }

        public override void closeConfirmDlg()
        {
        }

        public override PeldaVio.Comm.TableWin getNewTableWin(int mytblnum)
        {
            // Inside this namespace the name resolves to PeldaVio.JzdClient.TableWin.
            return new TableWin(this, mytblnum);
        }

        public override void initRoomSetting(String msg)
        {
            // Each of the 17 positions says how score_para[i] is filled: '2' takes the next single
            // digit of field 0, '1' takes the next whole field from field 1 on, and '0' is left as
            // is. With field 0 "120105", entries 0, 1, 3, 4, 6 and 16 become 1, 2, 0, 1, 0 and 5.
            String allyes = "22122021100111002";
            // Empty entries are removed, so an empty field shifts every later one.
            String[] s = msg.Split(GlobalVar.A_SEPARAT_CHAR, System.StringSplitOptions.RemoveEmptyEntries);
            String boolnum = s[0];
            int index = 0;
            for (int i = 0; i < 17; i++)
            {
                if (allyes[i] == '2')
                {
                    score_para[i] = int.Parse(boolnum.Substring(index, 1));
                    index++;
                }
            }

            index = 1;
            for (int i = 0; i < 17; i++)
            {
                if (allyes[i] == '1')
                {
                    score_para[i] = int.Parse(s[index]);
                    index++;
                }
            }

            // After the six whole fields s[1] to s[6], an optional further field sets
            // GameBoard.caichiJiangjin.
            if (s.Length > index)
            {
                PeldaVio.Comm.GameBoard.caichiJiangjin = int.Parse(s[index]);
            }

            // Position 7 is the second '1' position, so onebase_score comes from s[2].
            onebase_score = score_para[7];
            roomSetting = "-";
            if (isHideUserName() || isMatchRoom == 1)
            {
                user_comfrom_str = PeldaVio.Comm.GlobalVar.USER_COMFROM_STR.Split(GlobalVar.A_SEPARAT_CHAR2, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
        #endregion
    }
}
