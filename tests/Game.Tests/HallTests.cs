// Tests of the login screen, logging in, registering, finding the password, entering a room, the sound switch and
// the exit box, driven through the Player's commands against the server stand-in, and of the error texts they rest on.
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds a TestScene, sometimes with a settings callback or a prefs file path, and
    /// drives it with text commands given to Run (look, click, type, call, wait, key). The tests
    /// then assert on the text those commands return. TestScene.AddUser puts users into a static
    /// store that every scene shares, so each test uses its own name prefix (j1, j2, j3, j5, j19)
    /// to keep its accounts apart from the others. Scenes are disposed by using blocks, and the
    /// prefs file and listener a test opens are released in finally blocks.
    /// </summary>
    public class HallTests
    {
        /// <summary>
        /// Path prefix of the room grid, so each room label is checked as Rooms + "RoomN/field".
        /// </summary>
        const string Rooms = "UIManage/uiRoot/PanelSet/LobbyRooms/RoomGrid/";

        /// <summary>
        /// Binding to port 0 lets the operating system pick a free loopback port. The listener is
        /// stopped at once, so nothing is listening on the returned port, and a connection to it is
        /// refused unless something else takes the port meanwhile.
        /// </summary>
        static int ClosedPort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void StartShowsLoginScreenWithSavedNameAndStatusBar()
        {
            // One account is logged in with the password kept and the other with only the name
            // kept, so the prefs file is checked in both states.
            TestScene.AddUser("j1saved", "secret1");
            TestScene.AddUser("j1plain", "secret2");
            // The GUID keeps each run's prefs file apart, and the finally block deletes it even
            // when an assert fails.
            string prefs = Path.Combine(Path.GetTempPath(), "player-j1-" + System.Guid.NewGuid().ToString("N") + ".prefs");
            try
            {
                using (TestScene scene = new TestScene(null, prefs))
                {
                    // With no prefs file yet, the name field starts empty and the save-password
                    // toggle starts off.
                    string first = scene.Run("look Login");
                    Assert.Contains("Login/Panel/InputUName = input \"\"", first);
                    Assert.Contains("Login/SavePW = toggle off", first);
                    // The regex checks only the hh:mm shape of the clock label, so the test does
                    // not depend on the current time.
                    Assert.Matches(@"UISysTime/Label = label ""\d\d:\d\d""", scene.Run("look UISysTime"));
                    // Switching the toggle on before logging in makes this login store the name
                    // and the password hash, which the second scene reads back.
                    scene.Run("click Login/SavePW");
                    scene.LogIn("j1saved", "secret1");
                    Assert.Contains("j1saved", scene.LookFor("GameManage/UserNames", "j1saved"));
                }
                Assert.DoesNotContain("secret1", File.ReadAllText(prefs));   // only the password's MD5 is kept
                // The second scene reuses the same prefs file with Android settings. Battery "75"
                // is expected back as the slider value 0.75, that is, the percent over 100.
                using (TestScene scene = new TestScene(s => { s.Platform = "Android"; s.Battery = "75"; s.Wifi = "4"; }, prefs))
                {
                    string look = scene.Run("look");
                    Assert.Contains("Login/Panel/InputUName = input \"j1saved\"", look);
                    // The password field is prefilled with the MD5 hash, not the plain password.
                    Assert.Contains("Login/Panel/InputPwd = input \"" + GameServer.AccountStore.Md5("secret1") + "\"", look);
                    Assert.Contains("Login/SavePW = toggle on", look);
                    Assert.Matches(@"UISysTime/Label = label ""\d\d:\d\d""", look);
                    Assert.Contains("Phonebattery = slider 0.75", look);
                    Assert.Contains("PhoneWifi = sprite \"4\"", look);
                    scene.Run("call Login.Login_OnClick");   // the saved password logs in
                    Assert.Contains("j1saved", scene.LookFor("GameManage/UserNames", "j1saved"));
                    // Going back to the login screen leaves the toggle on, so the click below
                    // switches it off for the next login.
                    scene.Run("call GameManage.BackToLogin");
                    // save password switched off: only the name is kept
                    scene.Run("click Login/SavePW");
                    scene.LogIn("j1plain", "secret2");
                    Assert.Contains("j1plain", scene.LookFor("GameManage/UserNames", "j1plain"));
                }
                // The third scene uses default settings. With them the wifi sprite is absent from
                // the full look, unlike in the Android scene.
                using (TestScene scene = new TestScene(null, prefs))
                {
                    string look = scene.Run("look Login");
                    Assert.Contains("Login/Panel/InputUName = input \"j1plain\"", look);
                    // The last login had the toggle off, so the hash saved by the first login is
                    // gone and only the name remains.
                    Assert.Contains("Login/Panel/InputPwd = input \"\"", look);
                    Assert.Contains("Login/SavePW = toggle off", look);
                    Assert.DoesNotContain("PhoneWifi", scene.Run("look"));
                }
            }
            finally
            {
                File.Delete(prefs);
            }
        }

        [Fact]
        public void LogInShowsRoomsBeansAndCrabs()
        {
            TestScene.AddUser("j2user", "secret1");
            using (TestScene scene = new TestScene())
            {
                scene.LogIn("j2user", "secret1");
                // An empty path makes LookFor cover the whole scene, so the room labels, the two
                // z_PangxieAndDou counters and the user name are all checked in one look.
                string look = scene.LookFor("", "Room0/diFen");
                Assert.Contains(Rooms + "Room0/diFen = label \"10底注\"", look);
                Assert.Contains(Rooms + "Room0/fengDing = label \"封顶2000\"", look);
                Assert.Contains(Rooms + "Room0/xianZhi = label \"不限豆\"", look);
                Assert.Contains(Rooms + "Room3/diFen = label \"500底注\"", look);
                Assert.Contains(Rooms + "Room3/xianZhi = label \"20000豆以上\"", look);
                // A freshly added user is expected to show 20000 and 1000 on these two counters.
                Assert.Contains("UIManage/z_PangxieAndDou0 = label \"20000\"", look);
                Assert.Contains("UIManage/z_PangxieAndDou1 = label \"1000\"", look);
                Assert.Contains("GameManage/UserNames = label \"j2user\"", look);
                Assert.DoesNotContain("Login/Panel", look);
            }
        }

        [Fact]
        public void LogInMistakesShowTheCodesTexts()
        {
            TestScene.AddUser("j2wrong", "secret1");
            using (TestScene scene = new TestScene())
            {
                // A wrong password shows the same text in two places, on login_error and in the
                // message box.
                scene.LogIn("j2wrong", "badpass");
                Assert.Contains("Login/login_error = label \"密码错误，请重新输入\"", scene.LookFor("Login", "密码错误"));
                Assert.Contains("UIMsgBox/lable = label \"密码错误，请重新输入\"", scene.Run("look UIMsgBox"));
                scene.LogIn("nobody", "secret1");
                Assert.Contains("用户名不存在", scene.LookFor("Login/login_error", "用户名不存在"));
                // An empty name, an empty password and a name with a space and '!' each get their
                // own text, read with a plain look rather than LookFor.
                scene.LogIn("", "secret1");
                Assert.Contains("label \"请输入游戏账号\"", scene.Run("look Login/login_error"));
                scene.LogIn("j2wrong", "");
                Assert.Contains("label \"请输入密码\"", scene.Run("look Login/login_error"));
                scene.LogIn("bad name!", "secret1");
                Assert.Contains("label \"游戏账号错误\"", scene.Run("look Login/login_error"));
            }
        }

        [Fact]
        public void ServerDownShowsCannotConnect()
        {
            // No listener is on this port, so the connection fails and the cannot-connect text is
            // shown.
            int port = ClosedPort();
            using (TestScene scene = new TestScene(s => s.ServerPort = port))
            {
                scene.LogIn("j2down", "secret1");
                Assert.Contains("label \"无法连接到服务器！\"", scene.LookFor("Login/login_error", "无法连接"));
            }
        }

        [Fact]
        public void NoAnswerIn30SecondsShowsTimeout()
        {
            // This listener is started but never accepts a connection or answers. The connection
            // itself can succeed while the login reply never arrives, which is what drives the
            // timeout.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            int port = ((IPEndPoint)silent.LocalEndpoint).Port;
            try
            {
                using (TestScene scene = new TestScene(s => s.ServerPort = port))
                {
                    scene.LogIn("j2slow", "secret1");
                    Assert.Contains("label \"登录中，请稍等...\"", scene.Run("look Login/login_error"));
                    // 29 seconds is still under the limit. The next 2 seconds bring the total to
                    // 31, past the 30-second timeout.
                    scene.Run("wait 29");
                    Assert.DoesNotContain("连接超时", scene.Run("look Login/login_error"));
                    scene.Run("wait 2");
                    Assert.Contains("label \"连接超时，请重新登陆\"", scene.Run("look Login/login_error"));
                }
            }
            finally
            {
                // Stopping the listener in finally frees the port even if an assert fails.
                silent.Stop();
            }
        }

        [Fact]
        public void RegisterMarksAndLogsIn()
        {
            TestScene.AddUser("j3taken", "secret1");
            using (TestScene scene = new TestScene())
            {
                // Before Reg_OnClick there is no register panel, and nothing has been output yet.
                Assert.Equal(string.Empty, scene.Output + scene.Run("look Reg"));
                scene.Run("call Login.Reg_OnClick");
                Assert.Contains("Reg/input_userid = input \"\"", scene.Run("look Reg"));
                Assert.DoesNotContain("Login/Panel", scene.Run("look Login"));
                // taken name (queried on leaving the field), short password
                scene.Run("type Reg/input_userid j3taken");
                // Typing into input_pwd is what makes focus leave input_userid, which starts the
                // name check. LookFor waits for the taken name to be marked on tip0.
                scene.Run("type Reg/input_pwd abc");
                string look = scene.LookFor("Reg", "Reg/sprite_tip0 = sprite \"error\"");
                Assert.Contains("Reg/sprite_tip0 = sprite \"error\"", look);
                // The three-letter password is marked on tip1 once focus moves on to input_pwd2.
                scene.Run("type Reg/input_pwd2 abcdefgh");
                Assert.Contains("Reg/sprite_tip1 = sprite \"error\"", scene.Run("look Reg"));
                // short name, differing passwords
                scene.Run("type Reg/input_userid j");
                scene.Run("type Reg/input_pwd secret22");
                scene.Run("type Reg/input_pwd2 secret23");
                scene.Run("call Reg.OnClick_Reg");
                look = scene.Run("look Reg");
                Assert.Contains("Reg/sprite_tip0 = sprite \"error\"", look);
                Assert.Contains("Reg/sprite_tip1 = sprite \"right\"", look);
                Assert.Contains("Reg/sprite_tip2 = sprite \"error\"", look);
                Assert.Null(TestScene.Store.Find("j"));
                // a free name
                scene.Run("type Reg/input_userid j3new");
                scene.Run("type Reg/input_pwd2 secret22");
                Assert.Contains("Reg/sprite_tip0 = sprite \"right\"", scene.LookFor("Reg", "Reg/sprite_tip0 = sprite \"right\""));
                // A successful submit logs straight into the hall, so the register panel is gone
                // and the room labels are shown.
                scene.Run("call Reg.OnClick_Reg");
                look = scene.LookFor("", "GameManage/UserNames = label \"j3new\"");
                Assert.Contains("GameManage/UserNames = label \"j3new\"", look);
                Assert.Contains(Rooms + "Room0/diFen = label \"10底注\"", look);
                Assert.DoesNotContain("Reg/", look);
                Assert.NotNull(TestScene.Store.Find("j3new"));
            }
        }

        [Fact]
        public void NameTakenBeforeSubmitShowsTheServersError()
        {
            using (TestScene scene = new TestScene())
            {
                scene.Run("call Login.Reg_OnClick");
                scene.Run("type Reg/input_userid j3late");
                scene.Run("type Reg/input_pwd secret33");
                Assert.Contains("Reg/sprite_tip0 = sprite \"right\"", scene.LookFor("Reg", "Reg/sprite_tip0 = sprite \"right\""));
                // The account is added after the client's name check passed. The client still
                // shows the green tip, and only the server's answer to the submit shows the error
                // on lable_Tips2.
                TestScene.AddUser("j3late", "other12");   // someone else takes the free name meanwhile
                scene.Run("type Reg/input_pwd2 secret33");
                scene.Run("call Reg.OnClick_Reg");
                Assert.Contains("Reg/lable_Tips2 = label \"该用户名已被注册，请换一个\"", scene.LookFor("Reg", "该用户名已被注册"));
            }
        }

        [Fact]
        public void FindPasswordOpensEncodedLink()
        {
            using (TestScene scene = new TestScene())
            {
                string web = scene.Settings.WebUrl + "setpsw/setpsw.asp?username=";
                scene.Run("type Login/Panel/InputUName alice");
                // Every byte is percent-encoded with uppercase hex, even plain ASCII letters.
                Assert.Contains("open URL: " + web + "%61%6C%69%63%65", scene.Run("call Login.pressFindPassWord"));
                scene.Run("type Login/Panel/InputUName 张三|");
                // The two characters are sent as their three-byte UTF-8 forms. The newline that
                // follows in the expected text shows the trailing '|' is not in the link. Removing
                // '\r' makes the check independent of the platform's line ending.
                Assert.Contains("open URL: " + web + "%E5%BC%A0%E4%B8%89\n", scene.Run("call Login.pressFindPassWord").Replace("\r", ""));
            }
        }

        [Fact]
        public void EnterRoomShowsNameAndStartButton()
        {
            TestScene.AddUser("j5user", "secret1");
            using (TestScene scene = new TestScene())
            {
                scene.LogIn("j5user", "secret1");
                string hall = scene.LookFor("", "Room4/diFen");
                Assert.Contains(Rooms + "Room4/diFen = label \"1000底注\"", hall);
                // Room4 is listed, but Room5 must not appear anywhere in the hall look.
                Assert.DoesNotContain("Room5", hall);   // the maintenance room is hidden
                // beans too few for the VIP room: the server's text, still on the room list
                scene.Run("call UIManage.roomClick4");
                Assert.Contains("UIMsgBox/lable = label \"您的豆不足100000，不能进入VIP场\"", scene.LookFor("UIMsgBox", "您的豆不足"));
                Assert.Contains(Rooms + "Room0/diFen", scene.Run("look " + Rooms));
                // The box is dismissed first, so entering room 1 shows the room's name and start
                // button, with both the grid and the box gone.
                scene.Run("call UIMsgBox.OnClickQuery");
                scene.Run("call UIManage.roomClick1");
                string room = scene.LookFor("", "尖子顶-初级");
                Assert.Contains("GameManage/GameRoom_NameLable = label \"尖子顶-初级\"", room);
                Assert.Contains("UIManage/uiRoot/mainButton/btnKaishi = button", room);
                Assert.DoesNotContain(Rooms, room);
                Assert.DoesNotContain("UIMsgBox", room);
            }
        }

        [Fact]
        public void SoundSwitchAndExitBox()
        {
            TestScene.AddUser("j19user", "secret1");
            using (TestScene scene = new TestScene())
            {
                scene.LogIn("j19user", "secret1");
                scene.LookFor("", "Room0/diFen");
                scene.Run("call UIManage.roomClick0");
                scene.LookFor("", "btnKaishi");
                // The argument "on" mutes: it sets NGUITools.soundVolume, a static value, to 0.
                // Three seconds at the desk then give no "sound:" output.
                scene.Run("call GameManage.pressTopMenuCallback sound on");
                Assert.Equal(0f, NGUITools.soundVolume);
                string muted = scene.Run("call GameManage.EnterDesk") + scene.Run("wait 3");
                Assert.DoesNotContain("sound:", muted);
                // The argument "off" sets the volume back to 1, and sounds appear in the output of
                // this call or within the next 3 seconds.
                string unmuted = scene.Run("call GameManage.pressTopMenuCallback sound off");
                Assert.Equal(1f, NGUITools.soundVolume);
                Assert.Contains("sound:", unmuted + scene.Run("wait 3"));
                // Escape, then cancel: the program goes on
                scene.Run("key Escape");
                string box = scene.Run("look UIMsgBox");
                Assert.Contains("UIMsgBox/btn_Query = button", box);
                Assert.Contains("UIMsgBox/btn_Cancel = button", box);
                // Execute returns true after Cancel and false after Query. Query also sets
                // Host.QuitRequested.
                Assert.True(scene.Runner.Execute("call UIMsgBox.OnClickCancel"));
                Assert.Equal(string.Empty, scene.Run("look UIMsgBox"));
                scene.Run("key Escape");
                Assert.False(scene.Runner.Execute("call UIMsgBox.OnClickQuery"));
                Assert.True(Host.QuitRequested);
            }
        }
    }
}
