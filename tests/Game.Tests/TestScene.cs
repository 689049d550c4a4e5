// Test fixture: the server stand-in (GameService and WebPages, started once for the test run on free loopback
// ports, as UIGameTools keeps the web address from its first use) and one Player scene a test, driven by the
// Player's own commands, with its prefs in a temp file.
extern alias PlayerApp;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GameServer;
using PlayerApp::Player;

namespace Game.Tests
{
    public sealed class TestScene : IDisposable
    {
        static readonly object gate = new object();
        static AccountStore store;
        static int gamePort, webPort;

        public readonly Runner Runner;
        public readonly PlayerSettings Settings;
        readonly StringBuilder text = new StringBuilder();
        readonly TextWriter writer;
        readonly bool ownPrefs;

        public static AccountStore Store
        {
            get
            {
                StartServers();
                return store;
            }
        }

        public static int GamePort
        {
            get
            {
                StartServers();
                return gamePort;
            }
        }

        static void StartServers()
        {
            lock (gate)
            {
                if (store != null)
                {
                    return;
                }
                GameService.BotMilliseconds = 200;
                GameService.QueueMilliseconds = 300;
                store = new AccountStore();
                gamePort = new GameService(store, "127.0.0.1", 0).Start();
                webPort = new WebPages(store, "127.0.0.1", 0).Start();
            }
        }

        /// <summary>An account on the server stand-in (the store lives for the whole test run).</summary>
        public static Account AddUser(string name, string password)
        {
            return Store.Add(name, AccountStore.Md5(password), name, 0);
        }

        /// <summary>A loaded scene; adjust changes the settings first, prefs names the prefs file (else a fresh temp one).</summary>
        public TestScene(Action<PlayerSettings> adjust = null, string prefs = null)
        {
            StartServers();
            ownPrefs = prefs == null;
            Settings = new PlayerSettings();
            Settings.ServerPort = gamePort;
            Settings.WebUrl = "http://127.0.0.1:" + webPort + "/";
            Settings.PrefsFile = prefs ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");
            if (adjust != null)
            {
                adjust(Settings);
            }
            // The scripts' static state outlives a scene; start each test as a fresh program would.
            GameManage.gamescene_type = 0;
            GameManage.gamestart_state = 0;
            GameManage.isReconnectGame = 0;
            GameManage.DisconnectionType = -1;
            GameManage.MssageBoxActType = -1;
            GameManage.login_timeout_type = 0;
            PokerManager.isCanClicktuoguan = false;
            UIManage.ShowMsg_Type = 0;
            UIManage.last_reconmsg_time = 0;
            writer = TextWriter.Synchronized(new StringWriter(text));
            Runner = new Runner(Settings, writer);
            Runner.Load();
        }

        /// <summary>Runs one console command; returns what it (and its frames) printed.</summary>
        public string Run(string command)
        {
            int mark;
            lock (writer)
            {
                mark = text.Length;
            }
            Runner.Execute(command);
            lock (writer)
            {
                return text.ToString(mark, text.Length - mark);
            }
        }

        /// <summary>Looks (under path) until the expected text shows or the seconds pass; returns the last look.</summary>
        public string LookFor(string path, string expected, float seconds = 5f)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            string seen;
            do
            {
                seen = Run("look " + path);
            }
            while (!seen.Contains(expected) && DateTime.Now < end);
            return seen;
        }

        static readonly Regex HandCard = new Regex(@"^GamePokers/(CardBtn\(Clone\)(\[\d+\])?)/uSprit = sprite ""(\d+)""", RegexOptions.Multiline);

        /// <summary>The cards in hand: id to path.</summary>
        public Dictionary<int, string> Hand()
        {
            return HandCard.Matches(Run("look GamePokers")).Cast<Match>()
                .ToDictionary(m => int.Parse(m.Groups[3].Value), m => "GamePokers/" + m.Groups[1].Value);
        }

        /// <summary>Everything printed since the scene loaded.</summary>
        public string Output
        {
            get
            {
                lock (writer)
                {
                    return text.ToString();
                }
            }
        }

        public void LogIn(string name, string password)
        {
            Run("type Login/Panel/InputUName " + name);
            Run("type Login/Panel/InputPwd " + password);
            Run("call Login.Login_OnClick");
        }

        public void Dispose()
        {
            // Leave the server as a closed program would (the static client outlives the scene).
            GameManage.DisconnectionType = 0;
            if (GameManage.m_GameClient != null)
            {
                GameManage.m_GameClient.LogoutHall();
            }
            PokerManager.ClearAllCardUI();   // the table's static card lists and clock, as leaving a table does
            UnityEngine.Host.Reset();
            if (ownPrefs)
            {
                File.Delete(Settings.PrefsFile);
            }
        }
    }
}
