// Plain stand-in of the game's web pages (not the real ones): the bank, the crab-to-bean exchange and the
// recharge pages that UIGameTools posts its forms to, served over HTTP from the shared AccountStore.
// Every reply is one line: '1' and the values the client's Re_* parser reads, or '0' and a text it shows.
// Billing is not rebuilt: the card pay pages always answer unpaid.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServer
{
    public class WebPages
    {
        // crabs for deal A, crabs for deal B, beans for deal A, beans for deal B, hours between two deals
        static readonly int[] P_TO_DOU_V = new int[] { 300, 800, 50000, 160000, 24 };
        // which recharge buttons are enabled
        const string CZ_ITEM_ENABLE = "110000000000";

        readonly AccountStore store;
        readonly string host;
        int port;
        HttpListener listener;
        Thread loop;

        public WebPages(AccountStore store, string host, int port)
        {
            this.store = store;
            this.host = host;
            this.port = port;
        }

        /// <summary>Starts listening on http://host:port/; port 0 picks a free one. Returns the bound port.</summary>
        public int Start()
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Parse(host), 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true, Name = "WebPages" };
            loop.Start();
            return port;
        }

        public void Stop()
        {
            listener.Close();
            loop.Join();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;   // the listener was closed
                }
                string reply = Answer(ctx.Request.Url.AbsolutePath.ToLowerInvariant(), ReadFields(ctx.Request));
                if (reply == null)
                {
                    ctx.Response.StatusCode = 404;
                    reply = "not found";
                }
                byte[] data = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
        }

        // The fields of the query string and of an url-encoded form body.
        static NameValueCollection ReadFields(HttpListenerRequest req)
        {
            var fields = new NameValueCollection(req.QueryString);
            if (req.HasEntityBody)
            {
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8));
            }
            return fields;
        }

        string Answer(string page, NameValueCollection f)
        {
            switch (page)
            {
                case "/cz/card_pay_0.asp":
                case "/cz/card_pay_1.asp":
                    // the client sends only its userid, the card number and password here
                    if (FindUser(f["userid"]) == null)
                        return "0用户不存在，请重新登录！";
                    return "0充值未完成：本服务没有接入计费，充值卡未扣款，未到账。";
                case "/bank/index.asp":
                case "/bank/put_money.asp":
                case "/bank/get_money.asp":
                case "/bank/put_pxie.asp":
                case "/bank/get_pxie.asp":
                case "/bank/setpsw.asp":
                case "/pxtdou/index.asp":
                case "/pxtdou/ptdou.asp":
                case "/cz/index.asp":
                    break;
                default:
                    return null;
            }
            Account a = FindUser(f["userid"]);
            if (a == null || a.Md5Pwd != f["userpsw"])
                return "0用户验证失败，请重新登录！";
            lock (a)
            {
                switch (page)
                {
                    case "/bank/index.asp":
                        // the sixth value has no meaning the client reads: '-' leaves it unset
                        return "1" + Balances(a) + "," + (a.BankMd5Pwd == null ? 0 : 1) + ",-";
                    case "/bank/put_money.asp":
                        return Move(a, f["putmoney"], true, false, "快乐豆");
                    case "/bank/get_money.asp":
                        return CheckBankPsw(a, f["bankpsw"]) ?? Move(a, f["putmoney"], true, true, "快乐豆");
                    case "/bank/put_pxie.asp":
                        return Move(a, f["putmoney"], false, false, "螃蟹");
                    case "/bank/get_pxie.asp":
                        return CheckBankPsw(a, f["bankpsw"]) ?? Move(a, f["putmoney"], false, true, "螃蟹");
                    case "/bank/setpsw.asp":
                        return SetBankPsw(a, f["oldbankpsw"], f["bankpsw"]);
                    case "/pxtdou/index.asp":
                        return "1" + a.Beans + "," + a.Crabs + ";" + string.Join(",", P_TO_DOU_V);
                    case "/pxtdou/ptdou.asp":
                        return Exchange(a, f["actype"]);
                    default:
                        return "1ITEM:" + CZ_ITEM_ENABLE;
                }
            }
        }

        Account FindUser(string userid)
        {
            int id;
            return int.TryParse(userid, out id) ? store.FindById(id) : null;
        }

        static string Balances(Account a)
        {
            return a.Beans + "," + a.Crabs + "," + a.BankBeans + "," + a.BankCrabs;
        }

        static string CheckBankPsw(Account a, string md5psw)
        {
            if (a.BankMd5Pwd == null)
                return "0您还没设置保险箱密码，请先设置保险箱密码！";
            if (a.BankMd5Pwd != md5psw)
                return "0保险箱密码不正确！";
            return null;
        }

        // Moves an amount of beans (or crabs) into the bank, or out of it.
        static string Move(Account a, string amount, bool beans, bool takeOut, string what)
        {
            long n;
            if (!long.TryParse(amount, out n) || n <= 0)
                return "0" + (takeOut ? "取出" : "存入") + "的" + what + "数不对！";
            long carried = beans ? a.Beans : a.Crabs;
            long banked = beans ? a.BankBeans : a.BankCrabs;
            if (!takeOut && n > carried)
                return "0您随身携带的" + what + "只有" + carried + "，不够存入" + n + "！";
            if (takeOut && n > banked)
                return "0保险箱中的" + what + "只有" + banked + "，不够取出" + n + "！";
            if (takeOut)
                n = -n;
            if (beans)
            {
                a.Beans -= n;
                a.BankBeans += n;
            }
            else
            {
                a.Crabs -= n;
                a.BankCrabs += n;
            }
            return "1" + Balances(a);
        }

        // A first password (no old one given), or a change that must give the old one.
        static string SetBankPsw(Account a, string oldmd5psw, string md5psw)
        {
            if (string.IsNullOrEmpty(md5psw))
                return "0请输入新的保险箱密码！";
            if (oldmd5psw == null)
            {
                if (a.BankMd5Pwd != null)
                    return "0保险箱密码已经设置过，修改请输入旧密码！";
                a.BankMd5Pwd = md5psw;
                return "1保险箱密码设置成功！";
            }
            if (a.BankMd5Pwd != oldmd5psw)
                return "0旧保险箱密码不正确！";
            a.BankMd5Pwd = md5psw;
            return "1保险箱密码修改成功！";
        }

        // Deal 0 or 1: its crabs for its beans, once per P_TO_DOU_V[4] hours.
        static string Exchange(Account a, string actype)
        {
            int t;
            if (!int.TryParse(actype, out t) || t < 0 || t > 1)
                return "0兑换类型不对！";
            if (a.Crabs < P_TO_DOU_V[t])
                return "0您随身所带螃蟹不够" + P_TO_DOU_V[t] + "，不能兑换。";
            DateTime next = a.LastExchange.AddHours(P_TO_DOU_V[4]);
            if (DateTime.Now < next)
                return "0快乐豆" + P_TO_DOU_V[4] + "小时才能换一次，请在" + next.ToString("yyyy-MM-dd HH:mm") + "以后再来兑换。";
            a.Crabs -= P_TO_DOU_V[t];
            a.Beans += P_TO_DOU_V[t + 2];
            a.LastExchange = DateTime.Now;
            return "1" + a.Beans + "," + a.Crabs;
        }
    }
}
