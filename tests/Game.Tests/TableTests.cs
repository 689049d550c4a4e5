// Tests of the table jobs J6-J9, J11 and J12 (JOBS.md), driven through the Player's commands against the server
// stand-in, and of a refused play and a bid clock that runs out. The player always bids first; a test that needs
// known hands sets the next deal's cards.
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
        static readonly Regex HandCard = new Regex(@"^GamePokers/(CardBtn\(Clone\)(\[\d+\])?)/uSprit = sprite ""(\d+)""", RegexOptions.Multiline);
        readonly int botMs, queueMs, bidSeconds;

        public TableTests()
        {
            int port = TestScene.GamePort;   // the servers (and their short clocks) first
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

        // suit 0 spades, 1 hearts, 2 clubs, 3 diamonds; face 1 ace .. 13 king (as CardButton draws the ids)
        static int Card(int suit, int face)
        {
            return suit * 13 + face;
        }

        // The next deal: the player's 17, seat 1's (or none: the first of the rest), the rest, the bottom 3.
        static List<int> Deck(IEnumerable<int> mine, IEnumerable<int> seat1, IEnumerable<int> bottom)
        {
            List<int> dealt = mine.Concat(seat1).ToList();
            return dealt.Concat(Enumerable.Range(1, 54).Except(dealt).Except(bottom)).Concat(bottom).ToList();
        }

        // Deck A: the player holds the four 3s, the pairs 4-9 and the 10 of spades; the bottom gives the pairs of 10 and J.
        // The player leads them as the landlord: the run of pairs, the bomb, the 10s, the Js.
        static readonly int[] Bomb = { Card(0, 3), Card(1, 3), Card(2, 3), Card(3, 3) };
        static readonly int[] PairRun = Enumerable.Range(4, 6).SelectMany(f => new[] { Card(0, f), Card(1, f) }).ToArray();
        static readonly int[] Tens = { Card(0, 10), Card(1, 10) }, Jacks = { Card(0, 11), Card(1, 11) };

        static List<int> DeckA()
        {
            List<int> mine = Bomb.Concat(PairRun).Concat(new[] { Card(0, 10) }).ToList();
            return Deck(mine, new int[0], new[] { Card(1, 10), Card(0, 11), Card(1, 11) });
        }

        // Deck B: the player holds 3-7 three times, the 8 of spades and the Q of diamonds; seat 1 (the landlord) the highest cards.
        static readonly int QueenOfDiamonds = Card(3, 12);

        static List<int> DeckB()
        {
            List<int> mine = Enumerable.Range(3, 5).SelectMany(f => new[] { Card(0, f), Card(1, f), Card(2, f) })
                .Concat(new[] { Card(0, 8), QueenOfDiamonds }).ToList();
            List<int> seat1 = new[] { 53, 54 }.Concat(new[] { 2, 1, 13 }.SelectMany(f => Enumerable.Range(0, 4).Select(s => Card(s, f))))
                .Concat(new[] { Card(0, 12), Card(1, 12), Card(2, 12) }).ToList();
            return Deck(mine, seat1, new[] { Card(1, 8), Card(0, 11), Card(1, 11) });
        }

        /// <summary>A new user logged in, in room 0, pressing start.</summary>
        static TestScene Sit(string name)
        {
            TestScene.AddUser(name, "secret1");
            TestScene scene = new TestScene();
            scene.LogIn(name, "secret1");
            scene.LookFor("", "Room0/diFen");
            scene.Run("call UIManage.roomClick0");
            scene.LookFor("UIManage", "btnKaishi");
            scene.Run("call GameManage.EnterDesk");
            return scene;
        }

        /// <summary>The cards in hand: id to path.</summary>
        static Dictionary<int, string> Hand(TestScene scene)
        {
            return HandCard.Matches(scene.Run("look GamePokers")).Cast<Match>()
                .ToDictionary(m => int.Parse(m.Groups[3].Value), m => "GamePokers/" + m.Groups[1].Value);
        }

        static void WaitHand(TestScene scene, int count)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (Hand(scene).Count != count && DateTime.Now < end)
            {
            }
            Assert.Equal(count, Hand(scene).Count);
        }

        static void Click(TestScene scene, IEnumerable<int> ids)
        {
            Dictionary<int, string> hand = Hand(scene);
            foreach (int id in ids)
            {
                scene.Run("click " + hand[id]);
            }
        }

        /// <summary>Bids, declines the counter-kick after both farmers kicked; returns the look at the first turn.</summary>
        static string BecomeLandlord(TestScene scene, string bid)
        {
            scene.LookFor("GameManage", "z_jiaofen3 = button", 10);
            WaitHand(scene, 17);   // the deal's animation is over
            scene.Run("call GameManage.jiaoDizhuCallBack " + bid);
            scene.LookFor("GameManage", "gFanChuaiDizhu1 = button", 10);
            scene.Run("call GameManage.fanchuai bufanchuai");
            return scene.LookFor("", "gChuPai3/gChuPai1 = button", 10);
        }

        /// <summary>Leads the cards (the computer seats pass on anything but singles); returns the cards left.</summary>
        static int Lead(TestScene scene, int left, int[] ids)
        {
            scene.LookFor("GameManage", "gChuPai3/gChuPai1 = button", 10);
            Click(scene, ids);
            scene.Run("call GameManage.chupaiCallBack chupai");
            WaitHand(scene, left - ids.Length);
            return left - ids.Length;
        }

        static string PlayOutDeckA(TestScene scene)
        {
            BecomeLandlord(scene, "callThree");
            int left = 20;
            foreach (int[] play in new[] { PairRun, Bomb, Tens, Jacks })
            {
                left = Lead(scene, left, play);
            }
            return scene.LookFor("", "GameText/playerScore3", 10);
        }

        [Fact]
        public void J6_SitShowsQueueThenSeatsAndReadyMarks()
        {
            GameService.QueueMilliseconds = 1500;
            using (TestScene scene = Sit("j6user"))
            {
                Assert.Contains("名玩家正在排队...", scene.Run("look UIManage/myMessageBox"));
                string look = scene.LookFor("", "UIManage/z_uiReady0 = shown");
                Assert.Contains("UIManage/z_uiReady1 = shown", look);
                Assert.Contains("UIManage/z_uiReady2 = shown", look);
                Assert.Contains("GameNpc/pName0 = label \"j6user\"", look);
                Assert.Matches("GameNpc/pName1 = label \"\\S+\"", look);
                Assert.Matches("GameNpc/pName2 = label \"\\S+\"", look);
                Assert.Contains("GameNpc/p0Info/p0money = label \"20000\"", look);
                Assert.DoesNotContain("排队", look);
            }
        }

        [Fact]
        public void J7_DealShowsHandBidButtonsClockAndLandlordTakesBottom()
        {
            GameService.BotMilliseconds = 1000;
            using (TestScene scene = Sit("j7user"))
            {
                string look = scene.LookFor("", "z_jiaofen3 = button", 10);
                for (int i = 0; i < 4; i++)
                {
                    Assert.Contains("GameManage/z_jiaofen4/z_jiaofen" + i + " = button", look);
                }
                Assert.Matches("GameClock/gObj0/num = label \"1[0-5]\"", look);
                WaitHand(scene, 17);
                Assert.Contains("PokerManager/gPokerDipai0 = sprite \"55\"", scene.Run("look PokerManager"));
                scene.Run("call GameManage.jiaoDizhuCallBack callone");
                Assert.Contains("PokerManager/mTextJiaofen0 = sprite \"ddz-627\"", scene.Run("look PokerManager"));
                Assert.DoesNotContain("z_jiaofen", scene.Run("look GameManage"));
                Assert.Contains("PokerManager/mTextBujiao1 = shown", scene.LookFor("PokerManager", "mTextBujiao1 = shown"));
                look = scene.LookFor("", "GameNpc/head0 = sprite \"ddz-513\"", 10);
                Assert.DoesNotContain("gPokerDipai0 = sprite \"55\"", look);
                Assert.Contains("PokerManager/mTextDifenAndBeishu0 = label \"1\"", look);
                WaitHand(scene, 20);
            }
        }

        [Fact]
        public void BidClockRunsOutSendsNoBid()
        {
            GameService.BidSeconds = 60;   // the server waits a minute: only the client's own 15 s clock moves on
            GameService.BotMilliseconds = 1000;
            using (TestScene scene = Sit("clockuser"))
            {
                scene.LookFor("GameManage", "z_jiaofen0 = button", 10);
                Assert.Contains("PokerManager/mTextBujiao0 = shown", scene.LookFor("PokerManager", "mTextBujiao0 = shown", 25));
                Assert.DoesNotContain("z_jiaofen", scene.Run("look GameManage"));
                Assert.Contains("sound: Sound/man/bujiao", scene.Output);
                Assert.Contains("GameNpc/head1 = sprite \"ddz-513\"", scene.LookFor("GameNpc", "head1 = sprite \"ddz-513\"", 10));
            }
        }

        [Fact]
        public void J8_KickAndCounterKickAsLandlordAndAsFarmer()
        {
            using (TestScene scene = Sit("j8user"))
            {
                scene.LookFor("GameManage", "z_jiaofen3 = button", 10);
                scene.Run("call GameManage.jiaoDizhuCallBack callThree");
                string look = scene.LookFor("", "gFanChuaiDizhu1 = button", 10);
                Assert.Contains("GameManage/gFanChuaiDizhu2/gFanChuaiDizhu0 = button", look);
                Assert.Contains("PokerManager/mTextChuai1 = shown", look);
                Assert.Contains("PokerManager/mTextChuai2 = shown", look);
                Assert.Contains("PokerManager/mTextDifenAndBeishu1 = label \"4\"", look);
                scene.Run("call GameManage.fanchuai fanchuai");
                look = scene.LookFor("PokerManager", "mTextDifenAndBeishu1 = label \"8\"");
                Assert.Contains("PokerManager/mTextChuai0 = shown", look);
                Assert.Contains("PokerManager/chuai_fanchuai_icon1 = shown", look);
                Assert.Contains("sound: Sound/man/fanchuai", scene.Output);
                Assert.DoesNotContain("gFanChuaiDizhu", scene.Run("look GameManage"));

                // leave, and take the next hand as a farmer: seat 1 bids, seat 2 kicks, then the player
                scene.Run("call GameManage.pressTopMenuCallback home");
                scene.Run("call UIMsgBox.OnClickQuery");
                scene.LookFor("", "Room0/diFen");
                scene.Run("call UIManage.roomClick0");
                scene.LookFor("UIManage", "btnKaishi");
                scene.Run("call GameManage.EnterDesk");
                scene.LookFor("GameManage", "z_jiaofen0 = button", 10);
                scene.Run("call GameManage.jiaoDizhuCallBack callNothing");
                look = scene.LookFor("", "gChuaiDizhu1 = button", 10);
                Assert.Contains("GameManage/gChuaiDizhu2/gChuaiDizhu0 = button", look);
                Assert.Contains("PokerManager/mTextChuai2 = shown", look);
                Assert.Contains("PokerManager/chuai_fanchuai_icon4 = shown", look);
                Assert.Contains("PokerManager/mTextDifenAndBeishu1 = label \"2\"", look);
                scene.Run("call GameManage.chuaiDizhu chuai");
                look = scene.LookFor("PokerManager", "mTextMeishi1 = shown");   // the landlord does not counter-kick
                Assert.Contains("PokerManager/mTextChuai0 = shown", look);
                Assert.Contains("PokerManager/mTextDifenAndBeishu1 = label \"4\"", look);
            }
        }

        [Fact]
        public void J9_PlayRaisePassHintAndCantBeat()
        {
            GameService.NextDeck = DeckB();
            GameService.BotMilliseconds = 1000;
            using (TestScene scene = Sit("j9user"))
            {
                scene.LookFor("GameManage", "z_jiaofen0 = button", 10);
                WaitHand(scene, 17);
                scene.Run("call GameManage.jiaoDizhuCallBack callNothing");
                scene.LookFor("GameManage", "gChuaiDizhu1 = button", 10);
                scene.Run("call GameManage.chuaiDizhu buchuai");
                // the landlord leads its 8, seat 2 beats it with a 9: the player may follow or pass
                string look = scene.LookFor("", "gChuPai3/gChuPai0 = button", 15);
                Assert.Contains("Poker2show/CardBtn(Clone)/uSprit = sprite", look);
                scene.Run("call GameManage.chupaiCallBack buchu");
                Assert.Contains("UIManage/z_uiGuopai0 = shown", scene.Run("look UIManage"));
                // seat 1 beats the 9 with a J; a clicked card rises, the hint raises the Q instead, and it is played
                scene.LookFor("GameManage", "gChuPai3/gChuPai0 = button", 10);
                Click(scene, new[] { Card(0, 3) });
                Dictionary<int, string> hand = Hand(scene);
                Assert.Contains(hand[Card(0, 3)] + " = raised", scene.Run("look GamePokers"));
                scene.Run("call GameManage.chupaiCallBack tishi");
                look = scene.LookFor("GamePokers", hand[QueenOfDiamonds] + " = raised");
                Assert.Single(Regex.Matches(look, "raised"));
                scene.Run("call GameManage.chupaiCallBack chupai");
                Assert.Contains("p0Send/CardBtn(Clone)/uSprit = sprite \"" + QueenOfDiamonds + "\"", scene.Run("look p0Send"));
                WaitHand(scene, 16);
                // seat 1 beats the Q with a K: nothing beats it
                look = scene.LookFor("", "GameManage/btnYaobuqi = button", 10);
                Assert.Matches("Poker1show/CardBtn\\(Clone\\)/uSprit = sprite \"(13|26|39|52)\"", look);
                Assert.DoesNotContain("gChuPai", look);
                scene.Run("call GameManage.pressBtnYaobuqi");
                Assert.Contains("sound: Sound/man/buyao", scene.Output);
                Assert.DoesNotContain("btnYaobuqi", scene.Run("look GameManage"));
                Assert.Equal(16, Hand(scene).Count);
            }
        }

        [Fact]
        public void RefusedPlayShowsServerTextAndKeepsTheTurn()
        {
            GameService.NextDeck = DeckB();
            using (TestScene scene = Sit("refuseduser"))
            {
                scene.LookFor("GameManage", "z_jiaofen0 = button", 10);
                WaitHand(scene, 17);
                scene.Run("call GameManage.jiaoDizhuCallBack callNothing");
                scene.LookFor("GameManage", "gChuaiDizhu1 = button", 10);
                scene.Run("call GameManage.chuaiDizhu buchuai");
                scene.LookFor("GameManage", "gChuPai3/gChuPai0 = button", 10);
                Click(scene, new[] { Card(0, 3) });   // a 3 does not beat seat 2's 9
                scene.Run("call GameManage.chupaiCallBack chupai");
                Assert.Contains("UIMsgBox/lable = label \"您出的牌不符合规则\"", scene.LookFor("UIMsgBox", "不符合规则"));
                scene.Run("call UIMsgBox.OnClickQuery");
                Assert.Equal(17, Hand(scene).Count);
                Assert.Contains("gChuPai3/gChuPai0 = button", scene.Run("look GameManage"));
                scene.Run("call GameManage.chupaiCallBack buchu");
                Assert.Contains("UIManage/z_uiGuopai0 = shown", scene.Run("look UIManage"));
            }
        }

        [Fact]
        public void J11_HandEndsWithScoresBeansAndRemainingCards()
        {
            GameService.NextDeck = DeckA();
            using (TestScene scene = Sit("j11user"))
            {
                BecomeLandlord(scene, "callTwo");
                int left = Lead(scene, 20, PairRun);
                left = Lead(scene, left, Bomb);
                Assert.Contains("sound: Sound/bomb", scene.Output);
                Assert.Contains("mTextDifenAndBeishu1 = label \"8\"", scene.Run("look PokerManager"));
                left = Lead(scene, left, Tens);
                Assert.Contains("label \"就剩2张了\"", scene.Run("look UIManage"));
                Lead(scene, left, Jacks);
                // spring: 10 stake x bid 2 x 4 (two kicks) x 2 (bomb) x 2 (spring); the landlord takes it twice
                string look = scene.LookFor("", "GameText/playerScore3", 10);
                Assert.Contains("GameText/playerScore3/playerScore0 = label \"+640\"", look);
                Assert.Contains("GameText/playerScore3/playerScore1 = label \"-320\"", look);
                Assert.Contains("GameText/playerScore3/playerScore2 = label \"-320\"", look);
                Assert.Contains("sound: Sound/win", scene.Output);
                look = scene.LookFor("", "p0money = label \"20640\"");
                Assert.Contains("GameNpc/p0Info/p0money = label \"20640\"", look);
                Assert.Equal(17, Regex.Matches(look, "Poker1show/CardBtn").Count);
                Assert.Equal(17, Regex.Matches(look, "Poker2show/CardBtn").Count);
                Assert.Contains("UIManage/uiRoot/mainButton/btnZhunbei = button", look);
                Assert.Contains("UIManage/uiRoot/mainButton/btnBackTolobby = button", look);
                Assert.DoesNotContain("Exception", scene.Output);
            }
        }

        [Fact]
        public void J12_NextHandLeaveDuringHandAndBackToLobby()
        {
            GameService.NextDeck = DeckA();
            using (TestScene scene = Sit("j12user"))
            {
                PlayOutDeckA(scene);
                scene.Run("call GameManage.SendReady");
                scene.LookFor("GameManage", "z_jiaofen3 = button", 10);
                WaitHand(scene, 17);
                Assert.DoesNotContain("playerScore3", scene.Run("look GameText"));

                scene.Run("call GameManage.pressTopMenuCallback home");
                Assert.Contains("UIMsgBox/lable = label \"游戏正在进行中，您确定要退出游戏吗？\"", scene.Run("look UIMsgBox"));
                scene.Run("call UIMsgBox.OnClickQuery");
                string look = scene.LookFor("", "Room0/diFen");
                Assert.DoesNotContain("GamePokers", look);
                Assert.DoesNotContain("UIMsgBox", look);

                GameService.NextDeck = DeckA();
                scene.Run("call UIManage.roomClick0");
                scene.LookFor("UIManage", "btnKaishi");
                scene.Run("call GameManage.EnterDesk");
                PlayOutDeckA(scene);
                scene.Run("call GameManage.backToLobby");
                look = scene.LookFor("", "Room0/diFen");
                Assert.Contains("GameManage/GameRoom_NameLable = label \"尖子顶 V1.0.7\"", look);
                Assert.DoesNotContain("playerScore3", look);
            }
        }
    }
}
