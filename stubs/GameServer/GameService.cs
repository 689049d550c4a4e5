// Plain stand-in of the game's servers (not the real ones): the login/game server over TCP. One message a
// line (UTF-8), fields split by '\x02', the first field a keyword: accounts (LOGIN, QUERY, REG), six rooms,
// and for each player a table with two computer seats (Table.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class Room
    {
        public int Id;
        public string Name;
        public int State;       // 0-3 open, 4 maintenance
        public int Stake;
        public long Cap;        // most beans one seat moves in a hand
        public long MinBeans;
    }

    public class Session
    {
        public Account Account;
        public Connection Conn;
        public int RoomId = -1;
        public Table Table;

        public void Send(params string[] fields)
        {
            if (Conn != null)
                Conn.Send(fields);
        }
    }

    public class Connection
    {
        public TcpClient Client;
        public StreamWriter Writer;
        public Session Session;

        public void Send(params string[] fields)
        {
            try
            {
                Writer.Write(string.Join("\x02", fields) + "\n");
                Writer.Flush();
            }
            catch (Exception)
            {
            }
        }

        public void Close()
        {
            Client.Close();
        }
    }

    public class GameService
    {
        // clock lengths and pauses (settable for tests)
        public static int TurnSeconds = 20;         // a turn to play
        public static int BidSeconds = 15;          // bidding (the client's own bid clock is 15)
        public static int KickSeconds = 15;         // kick (the client's own kick clock is 15)
        public static int CounterSeconds = 10;      // counter-kick (the client's clock is 10)
        public static int BotMilliseconds = 1000;   // a computer seat's (and auto-play's) pause before it acts
        public static int QueueMilliseconds = 1000; // queue before seating, seating before the deal
        public static List<int> NextDeck;           // the next deal's card order (tests): seats 0-2 get 17 each, the rest is the bottom; null shuffles
        public static int FirstBidder = -1;         // the seat that bids first (tests); -1 a random one

        public static readonly Room[] Rooms =
        {
            new Room { Id = 0, Name = "新手场", State = 0, Stake = 10, Cap = 2000, MinBeans = 0 },
            new Room { Id = 1, Name = "初级场", State = 1, Stake = 50, Cap = 10000, MinBeans = 1000 },
            new Room { Id = 2, Name = "中级场", State = 2, Stake = 100, Cap = 20000, MinBeans = 5000 },
            new Room { Id = 3, Name = "高级场", State = 3, Stake = 500, Cap = 100000, MinBeans = 20000 },
            new Room { Id = 4, Name = "VIP场", State = 0, Stake = 1000, Cap = 200000, MinBeans = 100000 },
            new Room { Id = 5, Name = "比赛场", State = 4, Stake = 200, Cap = 50000, MinBeans = 0 },
        };

        readonly AccountStore store;
        readonly string host;
        int port;
        TcpListener listener;
        volatile bool running;
        readonly object gate = new object();
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>(StringComparer.OrdinalIgnoreCase);
        readonly List<Connection> connections = new List<Connection>();
        int nextTable = 1;
        long jackpot = 100000;

        public GameService(AccountStore store, string host, int port)
        {
            this.store = store;
            this.host = host;
            this.port = port;
        }

        /// <summary>Starts listening; returns the bound port (port 0 picks a free one).</summary>
        public int Start()
        {
            listener = new TcpListener(Dns.GetHostAddresses(host)[0], port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            new Thread(TickLoop) { IsBackground = true }.Start();
            return port;
        }

        public void Stop()
        {
            running = false;
            listener.Stop();
            lock (gate)
            {
                foreach (var c in connections.ToList())
                    c.Close();
            }
        }

        public static string Info(Account a)
        {
            return string.Join(",", a.Crabs, 0, a.BankBeans, a.UserId, a.Sex, a.Level, a.Beans, 0, a.Tickets, a.PayType);
        }

        static string RoomList()
        {
            return string.Join(";", Rooms.Select(r => string.Join(",", r.Id, r.Name, r.State, r.Stake, "封顶" + r.Cap,
                r.MinBeans > 0 ? r.MinBeans + "豆以上" : "不限豆")));
        }

        public int QueueCount(Room room)
        {
            return sessions.Values.Count(s => s.Table != null && s.Table.Room == room && s.Table.Phase == Table.Queue);
        }

        public long AddJackpot(long amount)
        {
            jackpot += amount;
            return jackpot;
        }

        public void DropTable(Session s)
        {
            s.Table = null;
        }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                var c = new Connection { Client = client, Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) };
                lock (gate)
                    connections.Add(c);
                new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
            }
        }

        void ReadLoop(Connection c)
        {
            try
            {
                var reader = new StreamReader(c.Client.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (gate)
                        Handle(c, line.Split('\x02'));
                }
            }
            catch (Exception)
            {
            }
            lock (gate)
            {
                connections.Remove(c);
                Session s = c.Session;
                if (s != null && s.Conn == c)
                {
                    s.Conn = null;
                    if (s.Table != null && !s.Table.InHand)
                        DropTable(s);
                }
            }
            c.Close();
        }

        void TickLoop()
        {
            while (running)
            {
                Thread.Sleep(50);
                lock (gate)
                {
                    foreach (var s in sessions.Values.ToList())
                    {
                        if (s.Table != null)
                            s.Table.Tick(DateTime.Now);
                    }
                }
            }
        }

        void Handle(Connection c, string[] f)
        {
            Session s = c.Session;
            switch (f[0])
            {
                case "PING":
                    c.Send("PONG");
                    break;
                case "QUERY":
                    c.Send("QUERY", (store.Find(f[1]) != null ? "1" : "0") + f[1]);
                    break;
                case "REG":
                    c.Send("REG", store.Add(f[1], f[2], f[1], 0) != null ? "0" : "1该用户名已被注册，请换一个");
                    break;
                case "LOGIN":
                    Login(c, f);
                    break;
                case "ROOM":
                    if (s != null)
                        EnterRoom(s, int.Parse(f[1]));
                    break;
                case "GAME":
                    if (s != null && s.RoomId >= 0)
                    {
                        if (s.Table == null && f[1] == "E")
                            s.Table = new Table(this, nextTable++, s, Rooms[s.RoomId]);
                        if (s.Table != null)
                            s.Table.Game(f[1]);
                    }
                    break;
                case "USERINFO":
                    if (s != null)
                        c.Send("USERINFO", Info(s.Account));
                    break;
                case "LEAVE":
                    if (s != null)
                    {
                        DropTable(s);
                        s.RoomId = -1;
                    }
                    break;
                case "LOGOUT":
                    if (s != null)
                    {
                        DropTable(s);
                        s.RoomId = -1;
                        s.Conn = null;
                        c.Session = null;
                    }
                    c.Close();
                    break;
            }
        }

        void Login(Connection c, string[] f)
        {
            Account a = store.Find(f[1]);
            if (a == null)
            {
                c.Send("FAIL", "0", "用户名不存在");
                return;
            }
            if (!string.Equals(a.Md5Pwd, f[2], StringComparison.OrdinalIgnoreCase))
            {
                c.Send("FAIL", "0", "密码错误，请重新输入");
                return;
            }
            if (!sessions.TryGetValue(a.Name, out Session s))
            {
                s = new Session { Account = a };
                sessions[a.Name] = s;
            }
            if (s.Conn != null && s.Conn != c)
            {
                // the same account from a new connection takes the session over
                Connection old = s.Conn;
                old.Session = null;
                old.Close();
            }
            s.Conn = c;
            c.Session = s;
            c.Send("KEYS", a.UserId + "-" + Guid.NewGuid().ToString("N").Substring(0, 12));
            c.Send("HALL", Info(a), a.Nick, RoomList());
        }

        void EnterRoom(Session s, int rid)
        {
            Room r = Rooms[rid];
            Account a = s.Account;
            if (r.State >= 4)
            {
                s.Send("FAIL", "1", r.Name + "正在维护中，请选择其他房间");
                return;
            }
            if (a.Beans < r.MinBeans)
            {
                s.Send("FAIL", "1", "您的豆不足" + r.MinBeans + "，不能进入" + r.Name);
                return;
            }
            bool resume = s.Table != null && s.Table.InHand && s.Table.Room == r;
            if (!resume)
                DropTable(s);
            s.RoomId = rid;
            s.Send("SETTING", "000000", "0", r.Stake.ToString(), "0", "0", "0", "0", jackpot.ToString());
            s.Send("ROOMOK", rid.ToString(), resume ? "1" : "0");
            if (resume)
                s.Table.Resume();
        }
    }
}
