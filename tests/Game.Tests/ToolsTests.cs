// Tests of the bank, exchange and recharge panels, driven through the Player's commands
// against the web pages stand-in, and of the input checks and page answers they rest on.
using System;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test creates its own account by name in the shared store, so their balances don't mix.
    /// The asserts show a new account holds 20000 beans and 1000 crabs with nothing banked.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// Control path prefixes of the safe's inputs and the card recharge panel.
        /// </summary>
        const string Item = "UIGameTools/SafePanel/itemPanel/";
        const string Card = "UIGameTools/RechangePanel/dapai8/";

        static TestScene InHall(string name)
        {
            TestScene scene = new TestScene();
            scene.LogIn(name, "secret1");
            // Returns once the room list shows, so the tools buttons are usable.
            scene.LookFor("", "Room0/diFen");
            return scene;
        }

        // Frames until the page that the panel posted when it opened has answered (a post while one is out is dropped).
        static void WaitForPage(TestScene scene)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            // Polls the waiter flag every 0.1 seconds for up to 5 seconds. On timeout it returns
            // silently, and the test's own asserts fail instead.
            while (UIManage.WaiterIsShow() && DateTime.Now < end)
            {
                scene.Run("wait 0.1");
            }
        }

        // Opens a safe page, types into its inputs (1-3; null leaves one empty), presses OK and waits for the text.
        static string SafeOk(TestScene scene, string page, string in1, string in2, string in3, string expected)
        {
            scene.Run("call UIGameTools." + page);
            string[] typed = { in1, in2, in3 };
            for (int i = 0; i < 3; i++)
            {
                if (typed[i] != null)
                {
                    // The inputs are positional: typed[0] goes into input_txt_1, and so on.
                    scene.Run("type " + Item + "input_txt_" + (i + 1) + " " + typed[i]);
                }
            }
            scene.Run("call UIGameTools.Safe_Ok_OnClick");
            // The look waits for the expected text. The Contains then fails with the full look if
            // it never came.
            string look = scene.LookFor("UIGameTools", expected);
            Assert.Contains(expected, look);
            return look;
        }

        [Fact]
        public void BankSetsPasswordMovesBeansAndCrabsAndChangesIt()
        {
            TestScene.AddUser("j16bank", "secret1");
            using (TestScene scene = InHall("j16bank"))
            {
                scene.Run("call UIGameTools.SafeBtnClick");
                Assert.Contains(Item + "Error = label \"您还没设置保险箱密码，请设置保险箱密码！\"", scene.LookFor("UIGameTools", "您还没设置"));
                // Setting the password opens the main view with the carried 20000 beans and 1000
                // crabs.
                string look = SafeOk(scene, "Safe_NewPassWord_OnClick", "bank1234", "bank1234", null, "LabelOutDou = label \"20000\"");
                Assert.Contains("main/LabelOutXie = label \"1000\"", look);
                look = SafeOk(scene, "Safe_OpenInDouPanel", null, "5000", null, "存入快乐豆成功！");
                // 20000 - 5000 leaves 15000 carried, with 5000 banked.
                Assert.Contains(Item + "lbltxt_0 = label \"15000\"", look);
                Assert.Contains(Item + "lbltxt_1 = label \"5000\"", look);
                look = SafeOk(scene, "Safe_OpenOutDouPanel", null, "2000", "bank1234", "取出快乐豆成功！");
                // Taking out 2000 gives 15000 + 2000 = 17000 carried and 5000 - 2000 = 3000
                // banked.
                Assert.Contains(Item + "lbltxt_0 = label \"17000\"", look);
                Assert.Contains(Item + "lbltxt_1 = label \"3000\"", look);
                // The lobby's bean label follows the withdrawal too.
                Assert.Contains("UIManage/z_PangxieAndDou0 = label \"17000\"", scene.Run("look UIManage"));
                look = SafeOk(scene, "Safe_OpenInXiePanel", null, "300", null, "存入螃蟹成功！");
                // 1000 - 300 = 700 crabs carried.
                Assert.Contains(Item + "lbltxt_0 = label \"700\"", look);
                look = SafeOk(scene, "Safe_OpenOutXiePanel", null, "100", "bank1234", "取出螃蟹成功！");
                // Taking out 100 gives 800 carried and 300 - 100 = 200 banked.
                Assert.Contains(Item + "lbltxt_0 = label \"800\"", look);
                Assert.Contains(Item + "lbltxt_1 = label \"200\"", look);
                SafeOk(scene, "Safe_SetPassWord_OnClick", "bank1234", "newpass1", "newpass1", "保险箱密码修改成功！");
                Account a = TestScene.Store.Find("j16bank");
                // The store must agree with every step above.
                Assert.Equal(new long[] { 17000, 3000, 800, 200 }, new long[] { a.Beans, a.BankBeans, a.Crabs, a.BankCrabs });
                // Only the MD5 of the new password is stored.
                Assert.Equal(AccountStore.Md5("newpass1"), a.BankMd5Pwd);
                scene.Run("call UIGameTools.CloseAllPanel_OnClick");
                // An empty look means every tools panel closed.
                Assert.Equal(string.Empty, scene.Run("look UIGameTools"));
            }
        }

        [Fact]
        public void BankInputChecksShowTheCodesTexts()
        {
            TestScene.AddUser("j16checks", "secret1");
            using (TestScene scene = InHall("j16checks"))
            {
                scene.Run("call UIGameTools.SafeBtnClick");
                scene.LookFor("UIGameTools", "您还没设置");
                // "abc" has 3 characters, below the minimum of 6.
                SafeOk(scene, "Safe_NewPassWord_OnClick", "abc", "abc", null, "保险箱密码不能少于6位");
                // This password has 15 characters, above 12.
                SafeOk(scene, "Safe_NewPassWord_OnClick", "bank12345678901", null, null, "保险箱密码不能大于12位");
                SafeOk(scene, "Safe_NewPassWord_OnClick", "bank1234", "bank1235", null, "输入的新保险箱密码跟重复密码不一致");
                SafeOk(scene, "Safe_OpenInDouPanel", null, null, null, "请输入要存入的快乐豆数");
                // The minimums are 100 beans and 10 crabs, so 99 and 9 are refused.
                SafeOk(scene, "Safe_OpenInDouPanel", null, "99", null, "存入金额不能少于100");
                SafeOk(scene, "Safe_OpenInXiePanel", null, "9", null, "存入金额不能少于10");
                SafeOk(scene, "Safe_OpenOutDouPanel", null, null, null, "请输入要取出的快乐豆数");
                // "bank1" has 5 characters, below 6.
                SafeOk(scene, "Safe_OpenOutDouPanel", null, "500", "bank1", "请输入保险箱密码，不少于6位");
                SafeOk(scene, "Safe_OpenOutXiePanel", null, "5", "bank1234", "取出金额不能少于10");
                // Every attempt above failed, so no bank password was ever stored.
                Assert.Null(TestScene.Store.Find("j16checks").BankMd5Pwd);
            }
        }

        [Fact]
        public void BankPagesRefuseWrongPasswordsAndTooMuch()
        {
            // With a password preset, the safe opens on its main view instead of the set-password
            // prompt.
            TestScene.AddUser("j16refuse", "secret1").BankMd5Pwd = AccountStore.Md5("bank1234");
            using (TestScene scene = InHall("j16refuse"))
            {
                scene.Run("call UIGameTools.SafeBtnClick");
                Assert.Contains("main/LabelOutDou = label \"20000\"", scene.LookFor("UIGameTools", "LabelOutDou = label \"20000\""));
                SafeOk(scene, "Safe_OpenOutDouPanel", null, "500", "wrong123", "保险箱密码不正确！");
                // 50000 is more than the 20000 carried.
                SafeOk(scene, "Safe_OpenInDouPanel", null, "50000", null, "您随身携带的快乐豆只有20000，不够存入50000！");
                // Nothing is banked, so there are 0 crabs to take out.
                SafeOk(scene, "Safe_OpenOutXiePanel", null, "100", "bank1234", "保险箱中的螃蟹只有0，不够取出100！");
                SafeOk(scene, "Safe_SetPassWord_OnClick", "wrong123", "newpass1", "newpass1", "旧保险箱密码不正确！");
                Account a = TestScene.Store.Find("j16refuse");
                // The refusals left every balance and the password unchanged.
                Assert.Equal(new long[] { 20000, 0, 1000, 0 }, new long[] { a.Beans, a.BankBeans, a.Crabs, a.BankCrabs });
                Assert.Equal(AccountStore.Md5("bank1234"), a.BankMd5Pwd);
            }
        }

        [Fact]
        public void ExchangeTradesCrabsForBeans()
        {
            TestScene.AddUser("j17trade", "secret1");
            using (TestScene scene = InHall("j17trade"))
            {
                scene.Run("call UIGameTools.OnExchangeClick");
                // The rates are filled in by the page the panel posts on opening, so the look
                // waits for that answer.
                WaitForPage(scene);
                string look = scene.Run("look UIGameTools");
                Assert.Contains("offset/huandou1 = label \"1只螃蟹=166快乐豆\"", look);
                Assert.Contains("offset/huandou2 = label \"1只螃蟹=200快乐豆\"", look);
                scene.Run("call UIGameTools.OnExBtnAClick");
                Assert.Contains("UIMsgBox/lable = label \"确定使用300只螃蟹兑换50000快乐豆吗？\"", scene.Run("look UIMsgBox"));
                scene.Run("call UIMsgBox.OnClickQuery");
                Assert.Contains("螃蟹换豆成功！所得豆已加到您随身豆中。", scene.LookFor("UIMsgBox", "螃蟹换豆成功"));
                look = scene.Run("look UIManage");
                // 20000 + 50000 = 70000 beans, and 1000 - 300 = 700 crabs.
                Assert.Contains("UIManage/z_PangxieAndDou0 = label \"70000\"", look);
                Assert.Contains("UIManage/z_PangxieAndDou1 = label \"700\"", look);
                // Closing the success box also closes the exchange panel.
                scene.Run("call UIMsgBox.OnClickQuery");
                Assert.Equal(string.Empty, scene.Run("look UIGameTools"));
            }
        }

        [Fact]
        public void TooFewCrabsAndOncePerDayShowTexts()
        {
            Account a = TestScene.AddUser("j17refuse", "secret1");
            a.Crabs = 500;
            // An exchange stamped now triggers the 24-hour rule.
            a.LastExchange = DateTime.Now;
            using (TestScene scene = InHall("j17refuse"))
            {
                scene.Run("call UIGameTools.OnExchangeClick");
                WaitForPage(scene);
                scene.Run("call UIGameTools.OnExBtnBClick");
                // 500 crabs is below the 800 that offer B needs.
                Assert.Contains("UIMsgBox/lable = label \"您随身所带螃蟹不够800，不能兑换。\"", scene.Run("look UIMsgBox"));
                scene.Run("call UIMsgBox.OnClickQuery");
                scene.Run("call UIGameTools.OnExBtnAClick");
                // Offer A asks for 300, within the 500 held, so it gets past the crab check and
                // hits the 24-hour rule.
                scene.Run("call UIMsgBox.OnClickQuery");
                Assert.Contains("快乐豆24小时才能换一次，请在", scene.LookFor("UIMsgBox", "24小时"));
                // This reads the object AddUser returned; neither refused exchange changed it.
                Assert.Equal(500, a.Crabs);
                Assert.Equal(20000, a.Beans);
            }
        }

        [Fact]
        public void RechargeIsUnpaidAndPayLinksOpen()
        {
            TestScene.AddUser("j18pay", "secret1");
            using (TestScene scene = InHall("j18pay"))
            {
                scene.Run("call UIGameTools.OnRechangeClick");
                WaitForPage(scene);
                scene.Run("call UIGameTools.OnDapai8Click");
                // The card panel fills in the logged-in account name.
                Assert.Contains(Card + "Label_name = label \"j18pay\"", scene.Run("look UIGameTools"));
                const string unpaid = "Error = label \"充值未完成：本服务没有接入计费，充值卡未扣款，未到账。\"";
                scene.Run("type " + Card + "Input_CardNum 12345678");
                scene.Run("type " + Card + "Input_CardPsw 5556667");
                // The number and password pass the checks, so the page answers with the unpaid
                // text.
                scene.Run("call UIGameTools.OnCzBtnClick");
                Assert.Contains(Card + unpaid, scene.LookFor(Card + "Error", "充值未完成"));
                scene.Run("call UIGameTools.OnTianXingClick");
                scene.Run("type " + Card + "Input_CardNum TX12ab9");
                scene.Run("type " + Card + "Input_CardPsw Pw12345");
                scene.Run("call UIGameTools.OnCzBtnClick");
                Assert.Contains(Card + unpaid, scene.LookFor(Card + "Error", "充值未完成"));
                // Neither card was charged, so the beans stay at 20000.
                Assert.Equal(20000, TestScene.Store.Find("j18pay").Beans);
                scene.Run("call UIGameTools.OnOtherClick");
                // Each pay link is the settings' WebUrl, this page and a payway number. The call's
                // output holds the URL it opened.
                string pay = scene.Settings.WebUrl + "cz/pay_other.asp?payway=";
                Assert.Contains("open URL: " + pay + "0", scene.Run("call UIGameTools.OnType0Click"));
                Assert.Contains("open URL: " + pay + "4", scene.Run("call UIGameTools.OnType4Click"));
            }
        }

        [Fact]
        public void CardChecksShowTheCodesTexts()
        {
            TestScene.AddUser("j18checks", "secret1");
            using (TestScene scene = InHall("j18checks"))
            {
                scene.Run("call UIGameTools.OnRechangeClick");
                WaitForPage(scene);
                string[][] cases = {
                    new[] { "OnDapai8Click", "1234", "5556667", "打牌吧充值卡卡号不少于5位" },
                    new[] { "OnDapai8Click", "12a45678", "5556667", "打牌吧充值卡卡号格式不对" },
                    new[] { "OnDapai8Click", "12345678", "123", "打牌吧充值卡密码不少于5位" },
                    new[] { "OnDapai8Click", "12345678", "12345x", "打牌吧充值卡密码格式不对" },
                    new[] { "OnTianXingClick", "TX12ab9", "pw_12", "天星/天宏充值卡密码格式不对" },
                };
                // Each case picks the card tab, types a number and password, and presses OK.
                foreach (string[] c in cases)
                {
                    scene.Run("call UIGameTools." + c[0]);
                    scene.Run("type " + Card + "Input_CardNum " + c[1]);
                    scene.Run("type " + Card + "Input_CardPsw " + c[2]);
                    scene.Run("call UIGameTools.OnCzBtnClick");
                    // This is read with a plain look, without waiting, so the error text must be
                    // set by the OK press itself. The cases are 4 digits below 5, a letter in the
                    // number, a password of 3 below 5, an x in the password, and an underscore in
                    // pw_12.
                    Assert.Contains(Card + "Error = label \"" + c[3] + "\"", scene.Run("look " + Card + "Error"));
                }
            }
        }
    }
}
