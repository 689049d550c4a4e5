// Plain stand-in of the game's servers (not the real ones): starts the login/game server (TCP) and the
// web pages (HTTP) on this machine and runs until stdin closes or Ctrl+C.
// Arguments: --host 127.0.0.1 --port 8587 --web-port 8588 --user name:password (repeatable)
//            --turn-seconds 20 --bid-seconds 15 --counter-seconds 10 --bot-ms 1000 --queue-ms 1000
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string host = "127.0.0.1";
            int port = 8587, webPort = 8588;
            var store = new AccountStore();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--host": host = v; break;
                    case "--port": port = int.Parse(v); break;
                    case "--web-port": webPort = int.Parse(v); break;
                    case "--user":
                        int colon = v.IndexOf(':');
                        string name = v.Substring(0, colon);
                        store.Add(name, AccountStore.Md5(v.Substring(colon + 1)), name, 0);
                        break;
                    case "--turn-seconds": GameService.TurnSeconds = int.Parse(v); break;
                    case "--bid-seconds": GameService.BidSeconds = GameService.KickSeconds = int.Parse(v); break;
                    case "--counter-seconds": GameService.CounterSeconds = int.Parse(v); break;
                    case "--bot-ms": GameService.BotMilliseconds = int.Parse(v); break;
                    case "--queue-ms": GameService.QueueMilliseconds = int.Parse(v); break;
                    default: Console.Error.WriteLine("unknown argument " + args[i]); return;
                }
            }
            var game = new GameService(store, host, port);
            var web = new WebPages(store, host, webPort);
            int gamePort = game.Start();
            int pagesPort = web.Start();
            Console.WriteLine("game server listening on " + host + ":" + gamePort);
            Console.WriteLine("web pages on http://" + host + ":" + pagesPort + "/");
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.WaitOne();
            web.Stop();
            game.Stop();
        }
    }
}
