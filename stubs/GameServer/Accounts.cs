// Plain stand-in of the game's servers (not the real ones): the accounts that the login/game server
// and the web pages share, kept in memory only.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class Account
    {
        public string Name;
        public string Md5Pwd;          // lowercase hex MD5 of the password, as the client sends it
        public int UserId;
        public string Nick;
        public int Sex;                // 0 or 1
        public int Level = 1;
        public long Beans = 20000;     // carried
        public long Crabs = 1000;
        public long BankBeans;
        public long BankCrabs;
        public int Tickets;            // match tickets
        public int PayType;
        public string BankMd5Pwd;      // null while no bank password is set
        public DateTime LastExchange = DateTime.MinValue;
        public int PhoneWins;          // hands won towards the phone task (game server stand-in)
    }

    public class AccountStore
    {
        readonly Dictionary<string, Account> byName = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        int nextId = 10001;

        public static string Md5(string text)
        {
            byte[] data = MD5.HashData(Encoding.ASCII.GetBytes(text));
            return Convert.ToHexString(data).ToLowerInvariant();
        }

        /// <summary>Adds an account; null when the name is taken.</summary>
        public Account Add(string name, string md5Pwd, string nick, int sex)
        {
            lock (byName)
            {
                if (byName.ContainsKey(name))
                    return null;
                var a = new Account { Name = name, Md5Pwd = md5Pwd, UserId = nextId++, Nick = nick ?? name, Sex = sex };
                byName[name] = a;
                return a;
            }
        }

        public Account Find(string name)
        {
            lock (byName)
                return name != null && byName.TryGetValue(name, out var a) ? a : null;
        }

        public Account FindById(int id)
        {
            lock (byName)
                foreach (var a in byName.Values)
                    if (a.UserId == id)
                        return a;
            return null;
        }
    }
}
