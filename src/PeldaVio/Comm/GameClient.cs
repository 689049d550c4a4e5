using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PeldaVio.Comm
{
    /// <summary>
    /// The game's network client. One TCP connection per hall session carries messages of one
    /// line each (UTF-8, ending with '\n'), fields separated by character 2, the first field a
    /// keyword. A background thread reads the connection and calls the callbacks from there.
    /// Name queries and registrations each use a short connection of their own.
    /// </summary>
    public abstract class GameClient
    {
        // Download address for a newer client; no message sets it, so it stays null.
        public static String gamehall_down_url = null;

        // Ten values from HALL and USERINFO, always copied into this same array, because
        // GameManage keeps a reference to it.
        public int[] hall_userinfo = new int[10];
        public String myName = String.Empty;
        // 1 when the room entry resumed a game the server still held.
        public int isreconn_game = 0;
        // Current wins, wins needed and reward of the last task message.
        public int[] mb_renwu_count = new int[3];
        public int[] score_para = new int[17];
        public int onebase_score = 0;
        public String roomSetting = String.Empty;
        public int isMatchRoom = 0;
        public String[] user_comfrom_str = null;

        const String SEP = "\x02";
        const int CONNECT_TIMEOUT = 10000;
        const int PING_TIME = 5000;
        // How long one reconnect try waits for the room entry.
        const int RELOGIN_TIMEOUT = 10000;

        class Link
        {
            public TcpClient tcp;
            public StreamWriter writer;
            // Set once the link is closed, on purpose or by a failure; a closed link reports nothing more.
            public bool closed;
            // Set when HALL arrived.
            public bool hallok;
            // Set while the link is a reconnect that has not reached the room yet.
            public bool relogin;
        }

        object locker = new object();
        Link cur_link = null;
        TableWin cur_table = null;
        String conn_keys;
        // LOGIN fields without the keys, kept for the reconnect.
        String login_fields = null;
        String svr_ip;
        int svr_port;
        int room_id = -1;
        int room_type = -1;
        long last_data_tick;
        // Raised by every new hall login, logout and reconnect; a reconnect of an older number stops.
        int relogin_serial = 0;
        // The number of the reconnect that is running, 0 when none.
        int relogin_owner = 0;
        // Outcome of the current reconnect try: 0 waiting, 1 in the room, 2 refused by the server, -1 link lost.
        int relogin_result = 0;
        Timer ping_timer;

        public GameClient(String startinfo)
        {
            conn_keys = startinfo;
            last_data_tick = Environment.TickCount64;
            ping_timer = new Timer(onPingTimer, null, PING_TIME, PING_TIME);
        }

        #region 回调
        public abstract void printDebugMsg(String msg);
        public abstract void mj_lianzhuan_exit_alert();
        public abstract void setPaiduiCount(int pdusernum, int dtime);
        public abstract void On_GameClientClose();
        public abstract void On_LoginHallOk(String roominfo);
        public abstract void On_LoginOk();
        public abstract void On_LoginFail(int failcode, String failmsg);
        public abstract void On_QueryUserName(String msg);
        public abstract void On_UserReg(String msg);
        public abstract void dealMessageFromClient(String msg);
        public abstract void On_TableWinInit();
        public abstract void On_TableWinShow();
        public abstract void On_ConnectClose();
        public abstract void On_TableWinClose();
        public abstract void On_WinGameRenwu(int wtype);
        public abstract void showMessageBox(int act_type, String text, int audis);
        public abstract void showConfirmDlg(int dlg_id, String paramVal, String msg);
        public abstract String ReadConnectKeys();
        public abstract void SaveConnectKeys(String msgtxt);
        public abstract void On_MissMyPlayCard();
        public abstract void closeConfirmDlg();
        public abstract TableWin getNewTableWin(int mytblnum);
        public abstract void initRoomSetting(String msg);
        #endregion

        #region 大厅与房间
        /// <summary>
        /// Connects to the hall and logs in. pwd is the password's MD5 (Login hashes it). A connection that
        /// cannot be made reports On_LoginFail(0, "ReConnect").
        /// </summary>
        public void startLoginHall(String uname, String pwd, String ip, int port, String gameid, int devtype, String deviceid, int mobiletype)
        {
            int serial;
            lock (locker)
            {
                relogin_serial++;
                serial = relogin_serial;
                closeLink(cur_link);
                cur_table = null;
                room_id = -1;
                room_type = -1;
                svr_ip = ip;
                svr_port = port;
                login_fields = uname + SEP + pwd + SEP + gameid + SEP + devtype + SEP + deviceid + SEP + mobiletype;
            }
            startThread(() => doLoginHall(serial));
        }

        void doLoginHall(int serial)
        {
            Link link = openLink(svr_ip, svr_port);
            if (link == null)
            {
                On_LoginFail(0, "ReConnect");
                return;
            }
            lock (locker)
            {
                // A later login or a logout came first.
                if (serial != relogin_serial)
                {
                    closeLink(link);
                    return;
                }
                setLink(link);
            }
            if (send(link, loginLine()))
            {
                readLoop(link);
            }
        }

        public void startLoginGameRoom(int rid)
        {
            room_id = rid;
            Link link = cur_link;
            if (link == null || !send(link, "ROOM" + SEP + rid))
            {
                On_LoginFail(1, "ReConnect");
            }
        }

        public int GetCurRoomType()
        {
            return room_type;
        }

        public void sendDataToGameClient(String data)
        {
            send(cur_link, "GAME" + SEP + data);
        }

        public void flushMyInfoInGameHall()
        {
            send(cur_link, "USERINFO");
        }

        public void LogoutGameRoom()
        {
            cur_table = null;
            room_id = -1;
            room_type = -1;
            send(cur_link, "LEAVE");
        }

        /// <summary>
        /// Leaves the hall and closes the connection; that close is not reported as a drop.
        /// </summary>
        public void LogoutHall()
        {
            Link link;
            lock (locker)
            {
                relogin_serial++;
                link = cur_link;
                cur_table = null;
                room_id = -1;
                room_type = -1;
            }
            if (link != null)
            {
                write(link, "LOGOUT");
            }
            lock (locker)
            {
                closeLink(link);
            }
            On_GameClientClose();
        }

        /// <summary>
        /// Closes the connection and reports it with On_ConnectClose. The scripts pass 0.
        /// </summary>
        public void do_closeConnect(int closetype)
        {
            lock (locker)
            {
                closeLink(cur_link);
            }
            On_ConnectClose();
        }

        /// <summary>
        /// Sends a heartbeat at once; a connection that is gone shows up as a failed send.
        /// </summary>
        public void ResumeConnect(int rsdtype)
        {
            send(cur_link, "PING");
        }

        /// <summary>
        /// Seconds since data last arrived.
        /// </summary>
        public int GetNoDataTime()
        {
            return (int)((Environment.TickCount64 - last_data_tick) / 1000);
        }

        public bool tableWinIsShow()
        {
            return cur_table != null;
        }

        public bool isHideUserName()
        {
            return false;
        }

        public void clickConfirmDlg(int dlg_id, String paramVal, int ret)
        {
            closeConfirmDlg();
        }
        #endregion

        #region 注册
        /// <summary>
        /// Registers a name on a short connection. info is the rest of the REG line as Reg builds it.
        /// </summary>
        public void startUserReg(String uname, String info, String ip, int port)
        {
            startThread(() => askOnce("REG" + SEP + uname + SEP + info, ip, port));
        }

        public void queryUserUname(String uname, String ip, int port)
        {
            startThread(() => askOnce("QUERY" + SEP + uname, ip, port));
        }

        // One line out and one line back. No connection or no answer reports On_LoginFail(2, "ReConnect").
        void askOnce(String line, String ip, int port)
        {
            Link link = openLink(ip, port);
            String answer = null;
            if (link != null)
            {
                try
                {
                    link.writer.Write(line + "\n");
                    StreamReader reader = new StreamReader(link.tcp.GetStream(), new UTF8Encoding(false));
                    answer = reader.ReadLine();
                }
                catch (Exception)
                {
                }
                lock (locker)
                {
                    closeLink(link);
                }
            }
            if (answer == null)
            {
                On_LoginFail(2, "ReConnect");
                return;
            }
            dealLine(link, answer);
        }
        #endregion

        #region 重连
        /// <summary>
        /// Logs in again with the kept login and enters the room again. Up to tries attempts,
        /// seconds apart; each failed one reports On_LoginFail(1, "ReConnect"), and after the last
        /// On_LoginFail(1, "") follows. A reconnect already running is left to go on.
        /// </summary>
        public void ReLoginGameServer(int tries, int seconds)
        {
            int serial;
            lock (locker)
            {
                if (relogin_owner != 0 && relogin_owner == relogin_serial)
                {
                    return;
                }
                relogin_serial++;
                serial = relogin_serial;
                relogin_owner = serial;
            }
            startThread(() => doReLogin(serial, tries, seconds));
        }

        void doReLogin(int serial, int tries, int seconds)
        {
            bool failed = true;
            for (int i = 0; i < tries; i++)
            {
                if (i > 0)
                {
                    Thread.Sleep(seconds * 1000);
                }
                if (serial != relogin_serial)
                {
                    failed = false;
                    break;
                }
                // In the room, the server's refusal was passed on, or a logout or new login stopped
                // this reconnect during its try: no more tries, and nothing to report.
                if (tryReLogin(serial) != -1 || serial != relogin_serial)
                {
                    failed = false;
                    break;
                }
                On_LoginFail(1, "ReConnect");
            }
            lock (locker)
            {
                if (relogin_owner == serial)
                {
                    relogin_owner = 0;
                }
            }
            if (failed)
            {
                On_LoginFail(1, String.Empty);
            }
        }

        int tryReLogin(int serial)
        {
            Link link = openLink(svr_ip, svr_port);
            if (link == null)
            {
                return -1;
            }
            link.relogin = true;
            lock (locker)
            {
                if (serial != relogin_serial)
                {
                    closeLink(link);
                    return 0;
                }
                closeLink(cur_link);
                setLink(link);
                relogin_result = 0;
            }
            startThread(() => readLoop(link));
            send(link, loginLine());
            lock (locker)
            {
                long end = Environment.TickCount64 + RELOGIN_TIMEOUT;
                while (relogin_result == 0 && Environment.TickCount64 < end)
                {
                    Monitor.Wait(locker, (int)(end - Environment.TickCount64));
                }
                if (relogin_result == 0)
                {
                    closeLink(link);
                    return -1;
                }
                return relogin_result;
            }
        }

        void endReLogin(Link link, int result)
        {
            lock (locker)
            {
                if (link.relogin)
                {
                    link.relogin = false;
                    relogin_result = result;
                    Monitor.PulseAll(locker);
                }
            }
        }
        #endregion

        #region 连接
        String loginLine()
        {
            String keys = ReadConnectKeys();
            if (keys == null)
            {
                keys = conn_keys;
            }
            return "LOGIN" + SEP + login_fields + SEP + keys;
        }

        static void startThread(ThreadStart run)
        {
            Thread t = new Thread(run);
            t.IsBackground = true;
            t.Start();
        }

        static Link openLink(String ip, int port)
        {
            TcpClient tcp = new TcpClient();
            try
            {
                if (!tcp.ConnectAsync(ip, port).Wait(CONNECT_TIMEOUT))
                {
                    tcp.Close();
                    return null;
                }
            }
            catch (Exception)
            {
                tcp.Close();
                return null;
            }
            tcp.NoDelay = true;
            Link link = new Link();
            link.tcp = tcp;
            link.writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false));
            link.writer.AutoFlush = true;
            return link;
        }

        // Called with the lock held.
        void setLink(Link link)
        {
            cur_link = link;
            last_data_tick = Environment.TickCount64;
        }

        // Called with the lock held. Closes without reporting.
        void closeLink(Link link)
        {
            if (link == null || link.closed)
            {
                return;
            }
            link.closed = true;
            link.tcp.Close();
            if (cur_link == link)
            {
                cur_link = null;
            }
        }

        // A link that ends without being closed on purpose: a reconnect try fails, any other is
        // reported with On_ConnectClose.
        void linkEnded(Link link)
        {
            bool report;
            lock (locker)
            {
                if (link.closed)
                {
                    return;
                }
                closeLink(link);
                report = !link.relogin;
            }
            if (report)
            {
                On_ConnectClose();
            }
            else
            {
                endReLogin(link, -1);
            }
        }

        static bool write(Link link, String line)
        {
            try
            {
                lock (link)
                {
                    link.writer.Write(line + "\n");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        bool send(Link link, String line)
        {
            if (link == null)
            {
                return false;
            }
            if (write(link, line))
            {
                return true;
            }
            linkEnded(link);
            return false;
        }

        void onPingTimer(Object state)
        {
            send(cur_link, "PING");
        }

        void readLoop(Link link)
        {
            try
            {
                StreamReader reader = new StreamReader(link.tcp.GetStream(), new UTF8Encoding(false));
                String line;
                while (!link.closed && (line = reader.ReadLine()) != null)
                {
                    last_data_tick = Environment.TickCount64;
                    // A fault in one callback loses only that message.
                    try
                    {
                        dealLine(link, line);
                    }
                    catch (Exception e)
                    {
                        printDebugMsg(e.ToString());
                    }
                }
            }
            catch (Exception)
            {
            }
            linkEnded(link);
        }

        // The fields from index start on, joined again: text fields may hold the separator.
        static String rest(String[] s, int start)
        {
            if (start >= s.Length)
            {
                return String.Empty;
            }
            return String.Join(SEP, s, start, s.Length - start);
        }

        void copyUserInfo(String info)
        {
            String[] v = info.Split(',');
            for (int i = 0; i < v.Length && i < hall_userinfo.Length; i++)
            {
                hall_userinfo[i] = int.Parse(v[i]);
            }
        }

        void dealLine(Link link, String line)
        {
            String[] s = line.Split(GlobalVar.A_SEPARAT_CHAR);
            switch (s[0])
            {
                case "HALL":
                    copyUserInfo(s[1]);
                    myName = s[2];
                    link.hallok = true;
                    // A reconnect goes on into the room instead of showing the hall.
                    if (link.relogin)
                    {
                        send(link, "ROOM" + SEP + room_id);
                    }
                    else
                    {
                        On_LoginHallOk(rest(s, 3));
                    }
                    break;
                case "KEYS":
                    conn_keys = s[1];
                    SaveConnectKeys(s[1]);
                    break;
                case "FAIL":
                    // A login the hall refused leaves nothing to keep the connection for.
                    if (!link.hallok)
                    {
                        lock (locker)
                        {
                            closeLink(link);
                        }
                    }
                    endReLogin(link, 2);
                    On_LoginFail(int.Parse(s[1]), rest(s, 2));
                    break;
                case "QUERY":
                    On_QueryUserName(s[1]);
                    break;
                case "REG":
                    On_UserReg(s[1]);
                    break;
                case "ROOMOK":
                    room_type = int.Parse(s[1]);
                    isreconn_game = int.Parse(s[2]);
                    cur_table = null;
                    endReLogin(link, 1);
                    On_LoginOk();
                    break;
                case "SETTING":
                    initRoomSetting(rest(s, 1));
                    break;
                case "PAIDUI":
                    setPaiduiCount(int.Parse(s[1]), int.Parse(s[2]));
                    break;
                case "TABLE":
                    cur_table = getNewTableWin(int.Parse(s[1]));
                    On_TableWinInit();
                    On_TableWinShow();
                    break;
                case "TABLECLOSE":
                    cur_table = null;
                    On_TableWinClose();
                    break;
                case "MSG":
                    TableWin table = cur_table;
                    if (table != null)
                    {
                        table.dealMessage(rest(s, 1));
                    }
                    else
                    {
                        dealMessageFromClient(rest(s, 1));
                    }
                    break;
                case "BOX":
                    // Without a text field the box text is null, which table-leaving boxes check for.
                    showMessageBox(int.Parse(s[1]), s.Length > 2 ? rest(s, 2) : null, 0);
                    break;
                case "RENWU":
                    String[] v = s[2].Split(',');
                    for (int i = 0; i < mb_renwu_count.Length; i++)
                    {
                        mb_renwu_count[i] = int.Parse(v[i]);
                    }
                    On_WinGameRenwu(int.Parse(s[1]));
                    break;
                case "USERINFO":
                    copyUserInfo(s[1]);
                    break;
            }
        }
        #endregion
    }
}
