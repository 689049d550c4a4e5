// Plain stand-in of the game's servers (not the real ones): one table of the game server stand-in, the
// player (seat 0) and two computer seats. It deals, runs bidding, kick and counter-kick, the turns with
// their clocks, and the end of a hand, and sends each step as the MSG payloads the client's table reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Table
    {
        public const int Idle = 0, Queue = 1, Seated = 2, Bid = 3, Kick = 4, Counter = 5, Play = 6;

        static readonly string[] BotNicks = { "小明", "阿强", "老王", "燕子", "飞鱼", "石头" };
        static readonly string[] TaskTexts = { "打出一个炸弹", "打出一个顺子", "当地主赢一局", "赢一局" };
        static readonly int[] TaskRewards = { 20, 10, 10, 5 };
        public const int PhoneGoal = 3, PhoneReward = 20;

        readonly GameService service;
        readonly Random rnd = new Random();
        public readonly int Number;
        public readonly Session Owner;
        public readonly Room Room;
        public int Phase = Idle;
        DateTime due = DateTime.MaxValue;
        public bool Auto;
        bool chatReply;
        string chatId;

        // seats: 0 the player, 1 and 2 computer seats
        readonly string[] nick = new string[3];
        readonly int[] sex = new int[3], level = new int[3];
        readonly long[] beans = new long[3];
        List<int>[] hands = new List<int>[3];
        List<int> bottom = new List<int>();
        int cur, firstBidder, maxBid, bidder, bids, landlord = -1, kickSeat = -1, counterSeat = -1, multiple = 1;
        readonly List<string> bidLog = new List<string>();
        // the round on the table
        Combo last;
        int lastSeat = -1, firstLeader = -1;
        readonly string[] onTable = new string[3];
        readonly int[] plays = new int[3];
        readonly HashSet<int> playedTypes = new HashSet<int>();
        int task;

        public Table(GameService service, int number, Session owner, Room room)
        {
            this.service = service;
            Number = number;
            Owner = owner;
            Room = room;
            var names = BotNicks.OrderBy(x => rnd.Next()).ToList();
            for (int i = 1; i < 3; i++)
            {
                nick[i] = names[i];
                sex[i] = rnd.Next(2);
                level[i] = rnd.Next(1, 10);
                beans[i] = rnd.Next(20, 200) * 500;
            }
        }

        public bool InHand
        {
            get { return Phase >= Bid; }
        }

        void Msg(string payload)
        {
            Owner.Send("MSG", payload);
        }

        void Wait(int milliseconds)
        {
            due = DateTime.Now.AddMilliseconds(milliseconds);
        }

        /// <summary>The wait of the seat whose turn it is: computer seats and auto-play act after a moment, the player has the clock plus a little.</summary>
        void WaitFor(int seat, int seconds)
        {
            if (seat != 0 || Auto)
                Wait(GameService.BotMilliseconds);
            else
                Wait(seconds * 1000 + 2000);
        }

        int SecondsLeft()
        {
            return Math.Max(1, (int)Math.Ceiling((due - DateTime.Now).TotalSeconds) - 2);
        }

        string SeatInfo(int i)
        {
            Account a = Owner.Account;
            if (i == 0)
                return string.Join(",", a.Nick, a.Sex, a.Sex, a.UserId, a.Level, 0, 0, a.Beans, a.Tickets, 0, a.Crabs, 0, 0, 0, "本地");
            return string.Join(",", nick[i], sex[i], sex[i], 0, level[i], 0, 0, beans[i], 0, 0, 0, 0, 0, 0, "电脑");
        }

        /// <summary>The player pressed start or ready (E).</summary>
        public void Start()
        {
            if (Phase == Idle && nick[0] == null)
            {
                Phase = Queue;
                Owner.Send("PAIDUI", service.QueueCount(Room).ToString(), "20");
                Wait(GameService.QueueMilliseconds);
            }
            else if (Phase == Idle)
            {
                Msg("E0");
                Msg("S111");
                Phase = Seated;
                Wait(GameService.QueueMilliseconds);
            }
        }

        void SitDown()
        {
            nick[0] = Owner.Account.Nick;
            Owner.Send("TABLE", Number.ToString());
            for (int i = 0; i < 3; i++)
                Msg("C0" + i + SeatInfo(i));
            Msg("E1");
            Msg("E2");
            Msg("E0");
            Msg("S111");
            Account a = Owner.Account;
            Owner.Send("RENWU", "0", a.PhoneWins + "," + PhoneGoal + "," + PhoneReward);
            Phase = Seated;
            Wait(GameService.QueueMilliseconds);
        }

        void Deal()
        {
            var deck = GameService.NextDeck ?? Enumerable.Range(1, 54).OrderBy(x => rnd.Next()).ToList();
            GameService.NextDeck = null;
            for (int i = 0; i < 3; i++)
            {
                hands[i] = Cards.Sorted(deck.GetRange(i * 17, 17));
                onTable[i] = null;
                plays[i] = 0;
            }
            bottom = Cards.Sorted(deck.GetRange(51, 3));
            landlord = kickSeat = counterSeat = lastSeat = firstLeader = -1;
            maxBid = bids = 0;
            multiple = 1;
            last = null;
            bidLog.Clear();
            playedTypes.Clear();
            task = rnd.Next(TaskTexts.Length);
            Msg("%1");
            Msg("@F0" + TaskTexts[task] + "," + TaskRewards[task]);
            string ids = string.Join(",", hands[0]);
            Msg("F" + ids + ";" + ids);
            firstBidder = GameService.FirstBidder >= 0 ? GameService.FirstBidder : rnd.Next(3);
            Msg("@I" + firstBidder);
            Phase = Bid;
            AskBid(firstBidder);
        }

        void AskBid(int seat)
        {
            cur = seat;
            string allowed = "1" + (maxBid < 1 ? "1" : "0") + (maxBid < 2 ? "1" : "0") + "1";
            Msg("H0" + seat + (seat == 0 ? allowed : string.Empty));
            WaitFor(seat, GameService.BidSeconds);
        }

        void DoBid(int seat, int value)
        {
            if (value <= maxBid)
                value = 0;
            string line = "I0" + seat + value;
            bidLog.Add(line);
            Msg(line);
            bids++;
            if (value > 0)
            {
                maxBid = value;
                bidder = seat;
            }
            if (maxBid == 3 || bids == 3)
            {
                if (maxBid == 0)
                {
                    Msg("@X无人叫地主，重新发牌");
                    Deal();
                    return;
                }
                landlord = bidder;
                hands[landlord] = Cards.Sorted(hands[landlord].Concat(bottom));
                Msg("G" + landlord + "," + hands[landlord].Count + "," + maxBid + "," + string.Join(",", bottom));
                SendHand(landlord == 0);
                Msg("Y" + multiple + "," + maxBid);
                Phase = Kick;
                AskKick((landlord + 1) % 3);
                return;
            }
            AskBid((seat + 1) % 3);
        }

        /// <summary>Z: the player's hand ("0" when empty, "-1" when unchanged) and the other seats' card counts.</summary>
        void SendHand(bool mine)
        {
            string hand = !mine ? "-1" : hands[0].Count > 0 ? string.Join(",", hands[0]) : "0";
            Msg("Z" + hand + ";" + hands[1].Count + ";" + hands[2].Count);
        }

        void AskKick(int seat)
        {
            cur = seat;
            Msg("H1" + seat);
            WaitFor(seat, GameService.KickSeconds);
        }

        void DoKick(int seat, int value)
        {
            string line = "I1" + seat + value;
            bidLog.Add(line);
            Msg(line);
            if (value == 1)
            {
                kickSeat = seat;
                multiple *= 2;
                Msg("Y" + multiple + "," + maxBid);
            }
            if ((seat + 1) % 3 != landlord)
            {
                AskKick((seat + 1) % 3);
            }
            else if (kickSeat >= 0)
            {
                Phase = Counter;
                cur = landlord;
                Msg("H2" + landlord);
                WaitFor(landlord, GameService.CounterSeconds);
            }
            else
            {
                StartPlay();
            }
        }

        void DoCounter(int value)
        {
            string line = "I2" + landlord + value;
            bidLog.Add(line);
            Msg(line);
            if (value == 1)
            {
                counterSeat = landlord;
                multiple *= 2;
                Msg("Y" + multiple + "," + maxBid);
            }
            StartPlay();
        }

        void StartPlay()
        {
            Phase = Play;
            AskPlay(landlord);
        }

        /// <summary>J prompt: 1 the seat leads a new round, 0 it follows, 5 (player only) it has nothing that beats.</summary>
        string PlayPrompt(int seat, int seconds)
        {
            int turn = last == null ? 1 : 0;
            if (seat == 0 && last != null && Cards.Find(hands[0], last) == null)
                turn = 5;
            return "J" + turn + seat + seconds;
        }

        void AskPlay(int seat)
        {
            cur = seat;
            if (last == null)
            {
                for (int i = 0; i < 3; i++)
                    onTable[i] = null;
            }
            Msg(PlayPrompt(seat, GameService.TurnSeconds));
            WaitFor(seat, GameService.TurnSeconds);
        }

        /// <summary>A play of the seat whose turn it is; an empty list passes. False when refused.</summary>
        bool DoPlay(int seat, List<int> cards)
        {
            if (cards.Count == 0)
            {
                if (last == null)
                    return false;
                onTable[seat] = "-1";
                Msg("K" + seat);
            }
            else
            {
                var combo = Cards.Analyze(cards);
                if (combo == null || cards.Any(c => !hands[seat].Contains(c)) || (last != null && !Cards.Beats(combo, last)))
                    return false;
                bool follow = last != null;
                foreach (int c in cards)
                    hands[seat].Remove(c);
                last = combo;
                lastSeat = seat;
                plays[seat]++;
                if (firstLeader < 0)
                    firstLeader = seat;
                if (seat == 0)
                    playedTypes.Add(combo.Type);
                string shown = string.Join(",", Cards.ShowOrder(cards));
                onTable[seat] = shown;
                Msg("K" + seat + shown + ";" + combo.Type + ";" + combo.SoundSub + ";" + (follow ? "1" : "0"));
                SendHand(seat == 0);
                if (combo.Type == Combo.Bomb || combo.Type == Combo.Rocket)
                {
                    multiple *= 2;
                    Msg("Y" + multiple + "," + maxBid);
                }
                if (hands[seat].Count == 0)
                {
                    EndHand(seat);
                    return true;
                }
            }
            int next = (seat + 1) % 3;
            if (next == lastSeat)
                last = null;
            AskPlay(next);
            return true;
        }

        void EndHand(int winner)
        {
            bool landlordWins = winner == landlord;
            int type = landlordWins ? 1 : 0;
            if ((landlordWins && plays[(landlord + 1) % 3] + plays[(landlord + 2) % 3] == 0) || (!landlordWins && plays[landlord] == 1))
            {
                multiple *= 2;
                type = 2;
            }
            long unit = Math.Min((long)Room.Stake * maxBid * multiple, Room.Cap);
            long[] score = new long[3];
            for (int i = 0; i < 3; i++)
            {
                bool wins = (i == landlord) == landlordWins;
                score[i] = (i == landlord ? 2 : 1) * (wins ? unit : -unit);
            }
            Account a = Owner.Account;
            if (a.Beans + score[0] < 0)
                score[0] = -a.Beans;
            a.Beans += score[0];
            beans[1] = Math.Max(0, beans[1] + score[1]);
            beans[2] = Math.Max(0, beans[2] + score[2]);
            Phase = Idle;
            due = DateTime.MaxValue;
            Auto = false;
            Msg("L" + type + string.Join(",", score));
            Msg("V" + string.Join(";", hands.Select(h => h.Count > 0 ? string.Join(",", h) : "0")));
            bool won = score[0] > 0;
            bool taskDone = (task == 0 && (playedTypes.Contains(Combo.Bomb) || playedTypes.Contains(Combo.Rocket)))
                || (task == 1 && playedTypes.Contains(Combo.Straight))
                || (task == 2 && won && landlord == 0)
                || (task == 3 && won);
            if (taskDone)
                a.Crabs += TaskRewards[task];
            int phoneType = -1;
            if (won)
            {
                a.PhoneWins++;
                phoneType = 1;
                if (a.PhoneWins >= PhoneGoal)
                {
                    a.Crabs += PhoneReward;
                    phoneType = 2;
                }
            }
            for (int i = 0; i < 3; i++)
                Msg("C1" + i + SeatInfo(i));
            if (taskDone)
                Msg("@F1" + TaskRewards[task] + ",0,0");
            if (phoneType >= 0)
            {
                Owner.Send("RENWU", phoneType.ToString(), a.PhoneWins + "," + PhoneGoal + "," + PhoneReward);
                if (phoneType == 2)
                    a.PhoneWins = 0;
            }
            Owner.Send("USERINFO", GameService.Info(a));
            long pool = service.AddJackpot((long)Room.Stake * maxBid);
            Msg("@F7彩池奖金," + pool);
            if (won)
                Msg("@X恭喜 " + a.Nick + " 在" + Room.Name + "赢得 " + score[0] + " 豆");
            Msg("E1");
            Msg("E2");
            if (Owner.Conn == null)
                service.DropTable(Owner);
        }

        /// <summary>Game data from the player (GAME data).</summary>
        public void Game(string data)
        {
            char code = data.Length > 0 ? data[0] : ' ';
            if (code == 'E')
            {
                Start();
            }
            else if (code == 'I' && data.Length >= 3 && cur == 0 && Phase == Bid + (data[1] - '0'))
            {
                int value = data[2] - '0';
                if (Phase == Bid)
                    DoBid(0, value);
                else if (Phase == Kick)
                    DoKick(0, value);
                else
                    DoCounter(value);
            }
            else if (code == 'K' && Phase == Play && cur == 0)
            {
                var cards = data.Length > 1 ? data.Substring(1).Split(',').Select(int.Parse).ToList() : new List<int>();
                if (!DoPlay(0, cards))
                    Owner.Send("BOX", "0", cards.Count == 0 ? "您必须出牌" : "您出的牌不符合规则");
            }
            else if (code == 'P' && Phase == Play && cur == 0)
            {
                var hint = Cards.Find(hands[0], last);
                Msg("P" + (hint == null ? string.Empty : string.Join(",", hint)));
            }
            else if (code == 'T' && InHand && !Auto)
            {
                Auto = true;
                Msg("T1");
                if (cur == 0)
                    Wait(GameService.BotMilliseconds);
            }
            else if (code == 'Q' && Auto)
            {
                Auto = false;
                Msg("Q0");
                if (cur == 0 && InHand)
                    Wait(ClockSeconds() * 1000 + 2000);
            }
            else if (code == 'J' && nick[0] != null)
            {
                chatId = data.Substring(1);
                Msg("@J0" + chatId);
                chatReply = true;
            }
        }

        int ClockSeconds()
        {
            return Phase == Play ? GameService.TurnSeconds : Phase == Counter ? GameService.CounterSeconds : GameService.BidSeconds;
        }

        /// <summary>Runs what is due: seating, the deal, a computer seat's move, the player's auto-play or run-out clock.</summary>
        public void Tick(DateTime now)
        {
            if (chatReply && Phase != Queue)
            {
                chatReply = false;
                Msg("@J1" + chatId);
            }
            if (now < due)
                return;
            due = DateTime.MaxValue;
            if (Phase == Queue)
            {
                SitDown();
            }
            else if (Phase == Seated)
            {
                Deal();
            }
            else if (Phase == Bid)
            {
                DoBid(cur, cur != 0 && maxBid == 0 ? 1 : 0);
            }
            else if (Phase == Kick)
            {
                DoKick(cur, cur != 0 ? 1 : 0);
            }
            else if (Phase == Counter)
            {
                DoCounter(0);
            }
            else if (Phase == Play)
            {
                List<int> cards;
                if (cur != 0)
                {
                    // computer seats: lead the lowest single, beat a single with the next higher single, else pass
                    if (last == null)
                        cards = new List<int> { hands[cur][0] };
                    else if (last.Type == Combo.Single)
                        cards = hands[cur].Where(c => Cards.Rank(c) > last.Key).Take(1).ToList();
                    else
                        cards = new List<int>();
                }
                else if (Auto)
                {
                    cards = Cards.Find(hands[0], last) ?? new List<int>();
                }
                else
                {
                    cards = last == null ? new List<int> { hands[0][0] } : new List<int>();
                }
                DoPlay(cur, cards);
            }
        }

        /// <summary>What a returning player gets after ROOMOK … 1: the seats, the @D snapshot, the hand's task, the hand and the current prompt.</summary>
        public void Resume()
        {
            Owner.Send("TABLE", Number.ToString());
            for (int i = 0; i < 3; i++)
                Msg("C0" + i + SeatInfo(i));
            string dipai = landlord >= 0 ? string.Join(",", bottom) : "0,0,0";
            var seats = onTable.Select(t => t ?? "-2");
            Msg("@D" + landlord + ";" + cur + ";" + Phase + ";" + maxBid + ";" + multiple + ";" + dipai + ";" + string.Join(";", seats)
                + ";" + firstLeader + ";" + kickSeat + ";" + counterSeat);
            Msg("@F0" + TaskTexts[task] + "," + TaskRewards[task]);
            SendHand(true);
            int seconds = SecondsLeft();
            if (Phase == Bid)
            {
                foreach (string line in bidLog)
                    Msg(line);
                Msg("H0" + cur + (cur == 0 ? "1" + (maxBid < 1 ? "1" : "0") + (maxBid < 2 ? "1" : "0") + "1" : string.Empty));
            }
            else if (Phase == Kick)
            {
                Msg("H1" + cur);
            }
            else if (Phase == Counter)
            {
                Msg("H2" + cur);
            }
            else
            {
                Msg(PlayPrompt(cur, seconds));
            }
            if (Auto)
                Msg("T1");
        }
    }
}
