// Tests of the table (seating, the deal and bidding, kick and counter-kick, playing, the end of a hand and what follows)
// through the Player's commands against the server stand-in, and of a refused play and a bid clock that runs out.
// The player bids first; known hands come from a set deck.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace Game.Tests
{
    public class TableTests : IDisposable
    {
        const string Bid = "call GameManage.jiaoDizhuCallBack ", Play = "call GameManage.chupaiCallBack ";
        readonly int botMs, queueMs, bidSeconds;

        public TableTests()
        {
            _ = TestScene.GamePort;   // the servers (with their short clocks) first
            botMs = GameService.BotMilliseconds;
            queueMs = GameService.QueueMilliseconds;
            bidSeconds = GameService.BidSeconds;
            GameService.FirstBidder = 0;
        }

        public void Dispose()
        {
            GameService.BotMilliseconds = botMs;
            GameService.QueueMilliseconds = queueMs;
            GameService.BidSeconds = bidSeconds;
            GameService.FirstBidder = -1;
            GameService.NextDeck = null;
        }

        // suit 0 spades .. 3 diamonds, face 1 ace .. 13 king, as CardButton draws the ids
        static int Card(int suit, int face)
        {
            return suit * 13 + face;
        }

        // The next deal: the player's 17, seat 1's (none: the first of the rest), the rest, the bottom 3.
        static List<int> Deck(IEnumerable<int> mine, IEnumerable<int> seat1, params int[] bottom)
        {
            List<int> dealt = mine.Concat(seat1).ToList();
            return dealt.Concat(Enumerable.Range(1, 54).Except(dealt).Except(bottom)).Concat(bottom).ToList();
        }

        // Deck A: the four 3s, the pairs 4-9 and a 10; the bottom gives the pairs of 10 and J. Led as the landlord.
        static readonly int[] Bomb = { Card(0, 3), Card(1, 3), Card(2, 3), Card(3, 3) };
        static readonly int[] PairRun = Enumerable.Range(4, 6).SelectMany(f => new[] { Card(0, f), Card(1, f) }).ToArray();
        static readonly int[] Tens = { Card(0, 10), Card(1, 10) }, Jacks = { Card(0, 11), Card(1, 11) };
        static readonly List<int> DeckA = Deck(Bomb.Concat(PairRun).Concat(Tens.Take(1)), new int[0], Card(1, 10), Card(0, 11), Card(1, 11));

        // Deck B: 3-7 three times, the 8 of spades and the Q of diamonds; seat 1 (the landlord) the highest cards.
        static readonly int Three = Card(0, 3), Queen = Card(3, 12);
        static readonly List<int> DeckB = Deck(
            Enumerable.Range(3, 5).SelectMany(f => new[] { Card(0, f), Card(1, f), Card(2, f) }).Concat(new[] { Card(0, 8), Queen }),
            new[] { 53, 54, Card(0, 12), Card(1, 12), Card(2, 12) }.Concat(new[] { 2, 1, 13 }.SelectMany(f => Enumerable.Range(0, 4).Select(s => Card(s, f)))),
            Card(1, 8), Card(0, 11), Card(1, 11));

        static TestScene Sit(string name)
        {
            TestScene.AddUser(name, "secret1");
            TestScene scene = new TestScene();
            scene.LogIn(name, "secret1");
            Enter(scene);
            return scene;
        }

        // From the lobby: room 0, start.
        static void Enter(TestScene scene)
        {
            At(scene, "Room0/diFen", "call UIManage.roomClick0");
            At(scene, "btnKaishi", "call GameManage.EnterDesk");
        }

        // Looks until the text shows, then runs the command; returns the look.
        static string At(TestScene scene, string expected, string command = null)
        {
            string look = scene.LookFor("", expected, 15);
            Assert.Contains(expected, look);
            if (command != null)
            {
                scene.Run(command);
            }
            return look;
        }

        static void Shows(string look, params string[] parts)
        {
            foreach (string part in parts)
            {
                Assert.Contains(part, look);
            }
        }

        static void WaitHand(TestScene scene, int count)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (scene.Hand().Count != count && DateTime.Now < end)
            {
            }
            Assert.Equal(count, scene.Hand().Count);
        }

        static void Click(TestScene scene, params int[] ids)
        {
            Dictionary<int, string> hand = scene.Hand();
            foreach (int id in ids)
            {
                scene.Run("click " + hand[id]);
            }
        }

        // After the deal (its animation over): the bid; both farmers kick; no counter-kick.
        static void BecomeLandlord(TestScene scene, string bid)
        {
            At(scene, "z_jiaofen3 = button");
            WaitHand(scene, 17);
            scene.Run(Bid + bid);
            At(scene, "gFanChuaiDizhu1 = button", "call GameManage.fanchuai bufanchuai");
        }

        // Deck B as a farmer: no bid, no kick, up to the turn after seat 2's 9.
        static void FollowDeckB(TestScene scene)
        {
            At(scene, "z_jiaofen0 = button");
            WaitHand(scene, 17);
            scene.Run(Bid + "callNothing");
            At(scene, "gChuaiDizhu1 = button", "call GameManage.chuaiDizhu buchuai");
            At(scene, "gChuPai3/gChuPai0 = button");
        }

        // Leads the cards (the computer seats pass on all but singles); returns the cards left.
        static int Lead(TestScene scene, int left, int[] ids)
        {
            At(scene, "gChuPai3/gChuPai1 = button");
            Click(scene, ids);
            scene.Run(Play + "chupai");
            WaitHand(scene, left - ids.Length);
            return left - ids.Length;
        }

        static void PlayOutDeckA(TestScene scene)
        {
            BecomeLandlord(scene, "callThree");
            Lead(scene, Lead(scene, Lead(scene, Lead(scene, 20, PairRun), Bomb), Tens), Jacks);
            At(scene, "GameText/playerScore3");
        }

        [Fact]
        public void SitShowsQueueThenSeatsAndReadyMarks()
        {
            GameService.QueueMilliseconds = 1500;
            using (TestScene scene = Sit("j6user"))
            {
                Assert.Contains("名玩家正在排队...", scene.Run("look UIManage/myMessageBox"));
                string look = At(scene, "z_uiReady0 = shown");
                Shows(look, "z_uiReady1 = shown", "z_uiReady2 = shown", "GameNpc/pName0 = label \"j6user\"", "p0money = label \"20000\"");
                Assert.Matches("(?s)GameNpc/pName1 = label \"\\S+\".*GameNpc/pName2 = label \"\\S+\"", look);
            }
        }

        [Fact]
        public void DealShowsHandBidButtonsClockAndLandlordTakesBottom()
        {
            GameService.BotMilliseconds = 1000;
            using (TestScene scene = Sit("j7user"))
            {
                string look = At(scene, "z_jiaofen3 = button");
                Assert.Matches("z_jiaofen0 = button\n.*z_jiaofen1 = button\n.*z_jiaofen2 = button\n", look);
                Assert.Matches("GameClock/gObj0/num = label \"1[0-5]\"", look);
                WaitHand(scene, 17);
                Assert.Contains("gPokerDipai0 = sprite \"55\"", scene.Run("look PokerManager"));
                scene.Run(Bid + "callone");
                Assert.Contains("mTextJiaofen0 = sprite \"ddz-627\"", scene.Run("look PokerManager"));
                Assert.DoesNotContain("z_jiaofen", scene.Run("look GameManage"));
                At(scene, "mTextBujiao1 = shown");   // seat 1's word
                look = At(scene, "GameNpc/head0 = sprite \"ddz-513\"");   // the landlord
                scene.Run("wait 1");
                Assert.Equal(1f, GameNpc.getIntance().head[0].transform.localScale.x, 2);   // the portrait shrinks back
                Assert.DoesNotContain("gPokerDipai0 = sprite \"55\"", look);
                Assert.Contains("mTextDifenAndBeishu0 = label \"1\"", look);
                WaitHand(scene, 20);
            }
        }

        [Fact]
        public void BidClockRunsOutSendsNoBid()
        {
            GameService.BidSeconds = 60;   // the server waits a minute: only the client's 15 s clock moves on
            GameService.BotMilliseconds = 1000;
            using (TestScene scene = Sit("clockuser"))
            {
                At(scene, "z_jiaofen0 = button");
                Assert.Contains("mTextBujiao0 = shown", scene.LookFor("PokerManager", "mTextBujiao0 = shown", 25));
                Assert.DoesNotContain("z_jiaofen", scene.Run("look GameManage"));
                At(scene, "GameNpc/head1 = sprite \"ddz-513\"");
            }
        }

        [Fact]
        public void KickAndCounterKickAsLandlordAndAsFarmer()
        {
            using (TestScene scene = Sit("j8user"))
            {
                At(scene, "z_jiaofen3 = button", Bid + "callThree");
                string look = At(scene, "gFanChuaiDizhu1 = button", "call GameManage.fanchuai fanchuai");
                Shows(look, "gFanChuaiDizhu0 = button", "mTextChuai1 = shown", "mTextChuai2 = shown", "mTextDifenAndBeishu1 = label \"4\"");
                Shows(At(scene, "mTextDifenAndBeishu1 = label \"8\""), "mTextChuai0 = shown", "chuai_fanchuai_icon1 = shown");
                Assert.DoesNotContain("gFanChuaiDizhu", scene.Run("look GameManage"));

                // the next hand as a farmer: seat 1 bids, seat 2 kicks, then the player
                scene.Run("call GameManage.pressTopMenuCallback home");
                scene.Run("call UIMsgBox.OnClickQuery");
                Enter(scene);
                At(scene, "z_jiaofen0 = button", Bid + "callNothing");
                look = At(scene, "gChuaiDizhu1 = button", "call GameManage.chuaiDizhu chuai");
                Shows(look, "gChuaiDizhu0 = button", "mTextChuai2 = shown", "chuai_fanchuai_icon4 = shown", "mTextDifenAndBeishu1 = label \"2\"");
                look = At(scene, "mTextMeishi1 = shown");   // the landlord does not counter-kick
                Shows(look, "mTextChuai0 = shown", "mTextDifenAndBeishu1 = label \"4\"");
            }
        }

        [Fact]
        public void PlayRaisePassHintAndCantBeat()
        {
            GameService.NextDeck = DeckB;
            GameService.BotMilliseconds = 1000;
            using (TestScene scene = Sit("j9user"))
            {
                FollowDeckB(scene);
                Assert.Contains("Poker2show/CardBtn(Clone)/uSprit = sprite", scene.Run("look Poker2show"));
                scene.Run(Play + "buchu");
                Assert.Contains("z_uiGuopai0 = shown", scene.Run("look UIManage"));
                // seat 1 beats the 9 with a J: a clicked card rises; the hint raises the Q instead, which is played
                At(scene, "gChuPai3/gChuPai0 = button");
                Click(scene, Three);
                Dictionary<int, string> hand = scene.Hand();
                Assert.Contains(hand[Three] + " = raised", scene.Run("look GamePokers"));
                scene.Run(Play + "tishi");
                Assert.Single(Regex.Matches(At(scene, hand[Queen] + " = raised"), "raised"));
                scene.Run(Play + "chupai");
                Assert.Contains("p0Send/CardBtn(Clone)/uSprit = sprite \"" + Queen + "\"", scene.Run("look p0Send"));
                WaitHand(scene, 16);
                // seat 1 beats the Q with a K: nothing beats it
                string look = At(scene, "GameManage/btnYaobuqi = button", "call GameManage.pressBtnYaobuqi");
                Assert.Matches("Poker1show/CardBtn\\(Clone\\)/uSprit = sprite \"(13|26|39|52)\"", look);
                Assert.Contains("sound: Sound/man/buyao", scene.Output);
                Assert.DoesNotContain("btnYaobuqi", scene.Run("look GameManage"));
            }
        }

        [Fact]
        public void RefusedPlayShowsServerTextAndKeepsTheTurn()
        {
            GameService.NextDeck = DeckB;
            using (TestScene scene = Sit("refuseduser"))
            {
                FollowDeckB(scene);
                Click(scene, Three);   // a 3 does not beat seat 2's 9
                scene.Run(Play + "chupai");
                At(scene, "UIMsgBox/lable = label \"您出的牌不符合规则\"", "call UIMsgBox.OnClickQuery");
                Assert.Equal(17, scene.Hand().Count);
                Assert.Contains("gChuPai3/gChuPai0 = button", scene.Run("look GameManage"));
                scene.Run(Play + "buchu");
                Assert.Contains("z_uiGuopai0 = shown", scene.Run("look UIManage"));
            }
        }

        [Fact]
        public void HandEndsWithScoresBeansAndRemainingCards()
        {
            GameService.NextDeck = DeckA;
            using (TestScene scene = Sit("j11user"))
            {
                BecomeLandlord(scene, "callTwo");
                int left = Lead(scene, Lead(scene, 20, PairRun), Bomb);
                Assert.Contains("sound: Sound/bomb", scene.Output);
                Assert.Contains("mTextDifenAndBeishu1 = label \"8\"", scene.Run("look PokerManager"));
                left = Lead(scene, left, Tens);
                Assert.Contains("label \"就剩2张了\"", scene.Run("look UIManage"));
                Lead(scene, left, Jacks);
                // a spring: stake 10 x bid 2 x 4 (kicks) x 2 (bomb) x 2 (spring), twice for the landlord
                string look = At(scene, "p0money = label \"20640\"");
                Shows(look, "playerScore0 = label \"+640\"", "playerScore1 = label \"-320\"", "playerScore2 = label \"-320\"",
                    "btnZhunbei = button", "btnBackTolobby = button");
                Assert.Equal(17, Regex.Matches(look, "Poker1show/CardBtn").Count);
                Assert.Equal(17, Regex.Matches(look, "Poker2show/CardBtn").Count);
                Shows(scene.Output, "sound: Sound/win");
                Assert.DoesNotContain("Exception", scene.Output);
            }
        }

        [Fact]
        public void NextHandLeaveDuringHandAndBackToLobby()
        {
            GameService.NextDeck = DeckA;
            using (TestScene scene = Sit("j12user"))
            {
                PlayOutDeckA(scene);
                scene.Run("call GameManage.SendReady");
                At(scene, "z_jiaofen3 = button");
                WaitHand(scene, 17);
                Assert.DoesNotContain("playerScore3", scene.Run("look GameText"));
                scene.Run("call GameManage.pressTopMenuCallback home");
                At(scene, "UIMsgBox/lable = label \"游戏正在进行中，您确定要退出游戏吗？\"", "call UIMsgBox.OnClickQuery");
                string look = At(scene, "Room0/diFen");
                Assert.DoesNotContain("GamePokers", look);

                GameService.NextDeck = DeckA;
                Enter(scene);
                PlayOutDeckA(scene);
                scene.Run("call GameManage.backToLobby");
                look = At(scene, "Room0/diFen");
                Assert.Contains("GameRoom_NameLable = label \"尖子顶 V1.0.7\"", look);
                Assert.DoesNotContain("playerScore3", look);
            }
        }
    }
}
