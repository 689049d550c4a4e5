// Tests of the table's auto-play, tasks and broadcasts, quick chat and reconnect,
// and of a failed reconnect, driven through the Player's commands. The reconnect tests run their own game server
// stand-in (sharing the accounts) so that they can stop it; the player always bids first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor and Dispose wrap each one.
    /// Dispose puts FirstBidder back to -1 and clears NextDeck, so a deck queued by one test is
    /// never dealt in the next.
    /// </summary>
    public class TableEventTests : IDisposable
    {
        // A landlord's hand that wins in four leads: the spade straight 3-A, the pair of 3s, the bomb of 2s, the rocket.
        static readonly int[] Straight = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 1 };
        /// <summary>
        /// With DealWinningHand these make up the landlord's twenty cards. Straight gives 12, Bomb
        /// 4 and card 53 one, for the 17 dealt. The bottom cards 54, 16 and 29 complete the rocket
        /// and the pair: 12+2+4+2 = 20.
        /// </summary>
        static readonly int[] Pair = { 16, 29 }, Bomb = { 2, 15, 28, 41 }, Rocket = { 53, 54 };
        /// <summary>
        /// The client's texts are matched verbatim, so they must stay identical to what it shows
        /// while reconnecting and when it gives up.
        /// </summary>
        const string Reconnecting = "网络中断，正在重连中....", RetryBox = "无法连接服务器，是否再次连接?";

        public TableEventTests()
        {
            int port = TestScene.GamePort;
            GameService.FirstBidder = 0;
        }

        public void Dispose()
        {
            // FirstBidder is restored to -1 here and NextDeck is cleared, so tests that never deal
            // get whatever deck the server makes itself.
            GameService.FirstBidder = -1;
            GameService.NextDeck = null;
        }

        static void DealWinningHand()
        {
            // There are 12+4+1 = 17 ids. These are the player's cards, placed at the head of the
            // deck.
            List<int> mine = Straight.Concat(Bomb).Concat(new[] { 53 }).ToList();
            int[] bottom = { 54, 16, 29 };
            // Range(1, 54) minus the 17 cards and the 3 bottom cards leaves 34 ids. The deck is
            // ordered as the 17, then those 34, then the bottom three last, for 54 in all. The
            // later counts rest on this: 17 before the bid, 20 after becoming landlord, 8 after
            // the straight.
            GameService.NextDeck = mine.Concat(Enumerable.Range(1, 54).Except(mine).Except(bottom)).Concat(bottom).ToList();
        }

        /// <summary>A new user in room 0 of the server on port (0: the shared one), pressing start.</summary>
        static TestScene Sit(string name, int port = 0)
        {
            TestScene.AddUser(name, "secret1");
            // The lambda only overrides ServerPort when a port above zero is given. Otherwise it
            // assigns the setting to itself, keeping the shared server.
            TestScene scene = new TestScene(s => s.ServerPort = port > 0 ? port : s.ServerPort);
            scene.LogIn(name, "secret1");
            // Each step waits for the control it needs before pressing it, in order: the room
            // list, then room 0, then the start button, then the desk.
            scene.LookFor("", "Room0/diFen");
            scene.Run("call UIManage.roomClick0");
            scene.LookFor("UIManage", "btnKaishi");
            scene.Run("call GameManage.EnterDesk");
            // Sit returns only once the bid button is shown, so the table is dealt and seat 0
            // holds the bid.
            scene.LookFor("GameManage", "z_jiaofen3 = button", 10);
            return scene;
        }

        /// <summary>
        /// Spins without sleeping and re-reads the hand each pass until `done` holds or 20 seconds
        /// pass. The condition is tested before the clock, so count is always assigned. On timeout
        /// it returns the last count seen, so the caller's assert reports the real number.
        /// </summary>
        static int WaitHand(TestScene scene, Func<int, bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            int count;
            while (!done(count = scene.Hand().Count) && DateTime.Now < end)
            {
            }
            return count;
        }

        /// <summary>Looks (under path) until the text is gone or the seconds pass; returns the last look.</summary>
        static string LookWithout(TestScene scene, string path, string gone, float seconds = 10f)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            string seen;
            // The same pattern as WaitHand: the look runs before the time check, so at least one
            // look is always returned.
            while ((seen = scene.Run("look " + path)).Contains(gone) && DateTime.Now < end)
            {
            }
            return seen;
        }

        static void BecomeLandlord(TestScene scene)
        {
            // The landlord's hand only exists after the deal of 17. The bid is callThree, and the
            // following GameManage.fanchuai prompt is answered with bufanchuai. The helper returns
            // when the play button shows.
            WaitHand(scene, n => n == 17);
            scene.Run("call GameManage.jiaoDizhuCallBack callThree");
            scene.LookFor("GameManage", "gFanChuaiDizhu1 = button", 10);
            scene.Run("call GameManage.fanchuai bufanchuai");
            scene.LookFor("GameManage", "gChuPai3/gChuPai1 = button", 10);
        }

        static void Lead(TestScene scene, int[] ids)
        {
            scene.LookFor("GameManage", "gChuPai3/gChuPai1 = button", 10);
            int left = scene.Hand().Count;
            // Hand maps card id to the control path clicked below. An id the player doesn't hold
            // throws KeyNotFoundException here.
            Dictionary<int, string> hand = scene.Hand();
            foreach (int id in ids)
            {
                scene.Run("click " + hand[id]);
            }
            scene.Run("call GameManage.chupaiCallBack chupai");
            // The count is taken before the clicks. The lead must drop it by exactly ids.Length;
            // for example, 20 cards and the straight of 12 must leave 8.
            Assert.Equal(left - ids.Length, WaitHand(scene, n => n == left - ids.Length));
        }

        [Fact]
        public void AutoPlayPlaysForThePlayerUntilCancelled()
        {
            using (TestScene scene = Sit("j10user"))
            {
                // Not while bidding: nothing is sent, the bid stays with the player and the toggle springs back.
                scene.Run("call GameManage.pressTopMenuCallback tuoguan on");
                // The pause lets the client refuse the toggle before the look, so a late
                // spring-back isn't missed.
                scene.Run("wait 0.6");
                string look = scene.Run("look");
                Assert.Contains("z_jiaofen3 = button", look);
                Assert.Contains("topTuoGuan = toggle off", look);

                BecomeLandlord(scene);
                scene.Run("call GameManage.pressTopMenuCallback tuoguan on");
                // gModleDia0 is the overlay shown while auto-play runs.
                Assert.Contains("PokerManager/gModleDia0 = button", scene.LookFor("PokerManager", "gModleDia0 = button"));
                // The landlord holds 20 after the bottom cards, so any count below 20 means cards
                // left the hand without the player.
                Assert.True(WaitHand(scene, n => n < 20) < 20);   // the server led for the player

                scene.Run("call GameManage.PressCanceTuoguan");
                // After cancelling, waits up to 10 seconds for the overlay to go instead of
                // looking once.
                look = LookWithout(scene, "PokerManager", "gModleDia0");
                Assert.DoesNotContain("gModleDia0", look);
                Assert.Contains("topTuoGuan = toggle off", look);
                // back to the player's own turns: the next one waits with the play buttons
                Assert.Contains("gChuPai3/gChuPai1 = button", scene.LookFor("GameManage", "gChuPai3/gChuPai1 = button", 10));
            }
        }

        [Fact]
        public void TaskRewardJackpotPhoneTaskAndRollingText()
        {
            // The deck must be queued before Sit, because sitting at the table triggers the deal.
            DealWinningHand();
            using (TestScene scene = Sit("j13user"))
            {
                // Either of the two task label paths is accepted.
                Assert.Matches("mRenwuObj(0/renwuText|1/renwu) = label \"", scene.LookFor("PokerManager", "renwu"));
                // The phone task starts at three wins to go.
                Assert.Contains("phonerRenwu = label \"再赢【3】局", scene.LookFor("PokerManager/phonerRenwu", "再赢"));
                BecomeLandlord(scene);
                // The four leads use all 20 cards (12+2+4+2), so the landlord empties the hand and
                // wins.
                foreach (int[] play in new[] { Straight, Pair, Bomb, Rocket })
                {
                    Lead(scene, play);
                }
                // Waits for the winner broadcast before reading the other labels from the same
                // look.
                string look = scene.LookFor("", "RollText/lable_Roll = label \"恭喜 j13user", 10);
                Assert.Contains("RollText/lable_Roll = label \"恭喜 j13user 在新手场赢得", look);
                Assert.Matches("ZhuaiPaiRenWuTips = label \"恭喜你获得\\d+个螃蟹\"", look);
                Assert.Matches("PangxieAddAnmi/Num = label \"\\+\\d+\"", look);
                // After this win, the phone task count drops from 3 to 2.
                Assert.Contains("phonerRenwu = label \"再赢【2】局,得到奖励20只螃蟹\"", look);
                Assert.Contains("mRenwuObj2/renwu = label \"彩池奖金\"", look);
            }
        }

        [Fact]
        public void QuickChatBubblesOverBothSeatsWithVoice()
        {
            using (TestScene scene = Sit("j14user"))
            {
                scene.Run("call UIManage.Click_FunnyTalkBtn");
                scene.Run("call UIManage.Click_FunnyTalkBtn");   // a second press closes the phrases again
                // The panel is toggled closed by the second press, so the third press reopens it
                // fresh.
                Assert.DoesNotContain("FunnyTalkPanels0", scene.Run("look UIManage"));
                scene.Run("call UIManage.Click_FunnyTalkBtn");
                scene.Run("call UIManage.OnFunnyTalkBtn2Click");
                Assert.Contains("Button3/funnyTalkLabel = label \"炸弹留着过年吗？\"", scene.Run("look UIManage/FunnyTalkPanels2"));
                scene.Run("click UIManage/FunnyTalkPanels2/talkList/Button3");
                // Waits for seat 1's bubble, since the chat reaches the other seat after the local
                // one.
                string look = scene.LookFor("UIManage", "FunnyTalkTxts1/offset/Label = label \"炸弹留着过年吗？\"");
                Assert.Contains("FunnyTalkTxts0/offset/Label = label \"炸弹留着过年吗？\"", look);
                Assert.Contains("FunnyTalkTxts1/offset/Label = label \"炸弹留着过年吗？\"", look);
                Assert.DoesNotContain("FunnyTalkPanels2", look);
                // The sound folder is matched as any \w+. Exactly two plays are expected, one for
                // each bubble.
                Assert.Equal(2, Regex.Matches(scene.Output, "sound: Sound/\\w+/talk303").Count);
            }
        }

        [Fact]
        public void ReconnectRestoresTheHand()
        {
            // A private server so that it can be stopped. The port that Start returns is what Sit
            // connects to.
            GameService service = new GameService(TestScene.Store, "127.0.0.1", 0);
            int port = service.Start();
            // Dealt after Start but before Sit, which is when the deal happens.
            DealWinningHand();
            try
            {
                using (TestScene scene = Sit("j15user", port))
                {
                    BecomeLandlord(scene);
                    Lead(scene, Straight);
                    // After the straight, the other seats play; waiting for the turn to come back
                    // means the server stops mid-game with the player to lead.
                    scene.LookFor("GameManage", "gChuPai3/gChuPai1 = button", 10);
                    service.Stop();
                    Assert.Contains(Reconnecting, scene.LookFor("UIManage/myMessageBox", Reconnecting));
                    // The same service object restarts, keeping the table.
                    service.Start();
                    Assert.DoesNotContain(Reconnecting, LookWithout(scene, "UIManage/myMessageBox", Reconnecting));
                    // 20 cards minus the straight of 12 gives 8, so the hand was restored rather
                    // than dealt again.
                    Assert.Equal(8, WaitHand(scene, n => n == 8));
                    string look = scene.LookFor("", "gChuPai3/gChuPai1 = button", 10);
                    // The label shows 3, matching the callThree bid.
                    Assert.Contains("mTextDifenAndBeishu0 = label \"3\"", look);
                    // Bottom card 54 is shown again.
                    Assert.Matches("gPokerDipai\\d = sprite \"54\"", look);
                    Lead(scene, Pair);   // the table plays on over the new connection
                }
            }
            finally
            {
                // Runs on every exit, so a failed assert doesn't leave the server running for
                // later tests.
                service.Stop();
            }
        }

        [Fact]
        public void FailedReconnectOffersRetryThenBackToTheLobby()
        {
            GameService service = new GameService(TestScene.Store, "127.0.0.1", 0);
            int port = service.Start();
            try
            {
                using (TestScene scene = Sit("j15gone", port))
                {
                    service.Stop();
                    // The retry box may take up to 25 seconds, longer than the usual look timeout.
                    Assert.Contains(RetryBox, scene.LookFor("UIMsgBox", RetryBox, 25));
                    // The server is still stopped, so Query starts another reconnect that fails
                    // into the same box.
                    scene.Run("call UIMsgBox.OnClickQuery");
                    Assert.Contains(Reconnecting, scene.LookFor("UIManage/myMessageBox", Reconnecting));
                    Assert.Contains(RetryBox, scene.LookFor("UIMsgBox", RetryBox, 25));
                    scene.Run("call UIMsgBox.OnClickCancel");
                    string look = scene.LookFor("", "Room0/diFen");
                    Assert.Contains("Room0/diFen", look);
                    Assert.DoesNotContain(RetryBox, look);
                    // With no GamePokers in the look, Cancel has left the table.
                    Assert.DoesNotContain("GamePokers", look);
                }
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
