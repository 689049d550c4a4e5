// Plain stand-in of the game's servers (not the real ones): the card rules of the game server stand-in,
// simple Dou Di Zhu combinations (single, pair, triple with or without one or a pair, straight, pair
// straight, plane, four with two, bomb, rocket). Card ids are the client's: 1-52 in four suits of 13
// (face 1 = A, 2 = 2, ... 13 = K), 53 small joker, 54 big joker.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Combo
    {
        public const int Single = 1, Pair = 2, Triple = 3, Bomb = 4, Rocket = 5, TripleOne = 10, TriplePair = 11,
            Straight = 12, PairStraight = 13, Plane = 14, FourTwo = 15;
        public int Type;
        public int Key;     // rank that decides (lowest rank of a sequence)
        public int Count;   // number of cards
        public int Sub;     // plane / four-with-two: 0 bare, 1 with singles, 2 with pairs

        /// <summary>Second number of the client's play message: the rank for 1-3 cards of a kind, else the kind of wings or the count.</summary>
        public int SoundSub
        {
            get
            {
                if (Type == Single || Type == Pair || Type == Triple)
                    return Key;
                if (Type == Plane)
                    return Sub;
                return Count;
            }
        }
    }

    public static class Cards
    {
        /// <summary>3..13 for 3..K, 14 A, 15 2, 16 small joker, 17 big joker.</summary>
        public static int Rank(int id)
        {
            if (id == 53)
                return 16;
            if (id == 54)
                return 17;
            int face = (id - 1) % 13 + 1;
            if (face == 1)
                return 14;
            if (face == 2)
                return 15;
            return face;
        }

        /// <summary>Cards sorted from small to big (the client shows them reversed, big ones left).</summary>
        public static List<int> Sorted(IEnumerable<int> ids)
        {
            return ids.OrderBy(c => Rank(c)).ThenBy(c => c).ToList();
        }

        /// <summary>Played cards in showing order: the bigger groups first, then by rank from high to low.</summary>
        public static List<int> ShowOrder(IEnumerable<int> ids)
        {
            var list = ids.ToList();
            return list.OrderByDescending(c => list.Count(d => Rank(d) == Rank(c))).ThenByDescending(c => Rank(c)).ThenBy(c => c).ToList();
        }

        static int[] CountRanks(IEnumerable<int> ids)
        {
            int[] n = new int[18];
            foreach (int c in ids)
                n[Rank(c)]++;
            return n;
        }

        static bool Run(int[] n, int start, int len, int width)
        {
            if (start + len - 1 > 14)
                return false;
            for (int r = start; r < start + len; r++)
                if (n[r] < width)
                    return false;
            return true;
        }

        /// <summary>The combination the cards make, or null when they make none.</summary>
        public static Combo Analyze(IList<int> ids)
        {
            int count = ids.Count;
            if (count == 0 || ids.Distinct().Count() != count)
                return null;
            int[] n = CountRanks(ids);
            var ranks = Enumerable.Range(3, 15).Where(r => n[r] > 0).ToList();
            int low = ranks[0];
            if (count == 2 && n[16] == 1 && n[17] == 1)
                return new Combo { Type = Combo.Rocket, Key = 17, Count = 2 };
            if (ranks.Count == 1)
            {
                int[] types = { 0, Combo.Single, Combo.Pair, Combo.Triple, Combo.Bomb };
                return new Combo { Type = types[count], Key = low, Count = count };
            }
            int three = ranks.FirstOrDefault(r => n[r] == 3);
            if (count == 4 && three > 0)
                return new Combo { Type = Combo.TripleOne, Key = three, Count = 4 };
            if (count == 5 && three > 0 && ranks.Count == 2)
                return new Combo { Type = Combo.TriplePair, Key = three, Count = 5 };
            if (count >= 5 && ranks.All(r => n[r] == 1) && Run(n, low, count, 1))
                return new Combo { Type = Combo.Straight, Key = low, Count = count };
            if (count >= 6 && ranks.All(r => n[r] == 2) && Run(n, low, count / 2, 2))
                return new Combo { Type = Combo.PairStraight, Key = low, Count = count };
            for (int k = count / 3; k >= 2; k--)
            {
                for (int s = 3; s + k - 1 <= 14; s++)
                {
                    if (!Run(n, s, k, 3))
                        continue;
                    int rest = count - 3 * k;
                    if (rest == 0)
                        return new Combo { Type = Combo.Plane, Key = s, Count = count, Sub = 0 };
                    if (rest == k)
                        return new Combo { Type = Combo.Plane, Key = s, Count = count, Sub = 1 };
                    if (rest == 2 * k && Enumerable.Range(3, 15).All(r => (r >= s && r < s + k ? n[r] - 3 : n[r]) % 2 == 0))
                        return new Combo { Type = Combo.Plane, Key = s, Count = count, Sub = 2 };
                }
            }
            int four = ranks.FirstOrDefault(r => n[r] == 4);
            if (four > 0 && count == 6)
                return new Combo { Type = Combo.FourTwo, Key = four, Count = 6, Sub = 1 };
            if (four > 0 && count == 8 && ranks.All(r => n[r] % 2 == 0))
                return new Combo { Type = Combo.FourTwo, Key = four, Count = 8, Sub = 2 };
            return null;
        }

        /// <summary>True when a beats b (b being the cards on the table).</summary>
        public static bool Beats(Combo a, Combo b)
        {
            if (a.Type == Combo.Rocket)
                return true;
            if (b.Type == Combo.Rocket)
                return false;
            if (a.Type == Combo.Bomb && b.Type != Combo.Bomb)
                return true;
            return a.Type == b.Type && a.Count == b.Count && a.Sub == b.Sub && a.Key > b.Key;
        }

        /// <summary>
        /// The smallest cards of the hand that beat the table: with nothing on the table the lowest card, else a
        /// combination of the same kind with a higher rank, else a bomb, else the rocket; null when there is none.
        /// </summary>
        public static List<int> Find(List<int> hand, Combo table)
        {
            var sorted = Sorted(hand);
            if (sorted.Count == 0)
                return null;
            if (table == null)
                return new List<int> { sorted[0] };
            int[] n = CountRanks(hand);
            var tries = new List<List<int>>();
            if (table.Type != Combo.Bomb && table.Type != Combo.Rocket)
            {
                int width = 1, len = 1, wing = 0;
                switch (table.Type)
                {
                    case Combo.Pair: width = 2; break;
                    case Combo.Triple: width = 3; break;
                    case Combo.TripleOne: width = 3; wing = 1; break;
                    case Combo.TriplePair: width = 3; wing = 2; break;
                    case Combo.Straight: len = table.Count; break;
                    case Combo.PairStraight: width = 2; len = table.Count / 2; break;
                    case Combo.Plane: width = 3; wing = table.Sub; len = table.Count / (3 + table.Sub); break;
                    case Combo.FourTwo: width = 4; wing = table.Sub; break;
                }
                int wings = table.Type == Combo.FourTwo ? 2 : (wing > 0 ? len : 0);
                int top = len > 1 ? 14 : 17;
                for (int s = table.Key + 1; s + len - 1 <= top; s++)
                {
                    if (len > 1 ? !Run(n, s, len, width) : n[s] < width)
                        continue;
                    var pick = new List<int>();
                    for (int r = s; r < s + len; r++)
                        pick.AddRange(sorted.Where(c => Rank(c) == r).Take(width));
                    for (int r = 3; r <= 17 && wings > 0 && pick.Count < table.Count; r++)
                    {
                        if ((r >= s && r < s + len) || n[r] < wing)
                            continue;
                        pick.AddRange(sorted.Where(c => Rank(c) == r).Take(wing));
                    }
                    tries.Add(pick);
                }
            }
            for (int r = 3; r <= 15; r++)
                if (n[r] == 4)
                    tries.Add(sorted.Where(c => Rank(c) == r).ToList());
            if (n[16] == 1 && n[17] == 1)
                tries.Add(new List<int> { 53, 54 });
            foreach (var pick in tries)
            {
                var combo = Analyze(pick);
                if (combo != null && Beats(combo, table))
                    return pick;
            }
            return null;
        }
    }
}
