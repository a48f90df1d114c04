// Stand-in for the game's server: the settings window's server part (offline play settings, safety lock).
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>The offline play settings as UIOffLineSetting sends them (MSGC2S_SETOFFLINEAF).</summary>
    public class OfflineSetting
    {
        public int Hp { get; set; }
        public int Mp { get; set; }
        public int Buy { get; set; }
        public int Sell { get; set; }
        public int Devour { get; set; }
        public int Relive { get; set; }
        public int[] Pick { get; set; } = new int[8];
    }

    /// <summary>The safety lock: its password, question and answer, and whether it is locked now.</summary>
    public class SafeLock
    {
        public string Password { get; set; } = string.Empty;
        public uint Question { get; set; }
        public string Answer { get; set; } = string.Empty;
        public bool Locked { get; set; }
    }

    public class Setting : GameSystem
    {
        // The client's texts for the safety lock are 199931-199951 and 900193-900211; the ones its
        // code does not show are the server's: these two are the stand-in's tips for a wrong entry.
        public const int WrongPassword = 900204;
        public const int WrongAnswer = 900205;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_SETOFFLINEAF>();
                yield return Of<MSGC2S_MISC_SAFE_LOCK>();
                yield return Of<MSGC2S_MISC_SAFE_UNLOCK>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_SETOFFLINEAF>())
            {
                MSGC2S_SETOFFLINEAF m = MySerializer.Deserialize<MSGC2S_SETOFFLINEAF>(body);
                c.Role.Offline = new OfflineSetting { Hp = m._autohp_prop, Mp = m._automp_prop, Buy = m._autobuy, Sell = m._autosell, Devour = m._autodevour, Relive = m._autorelive, Pick = m._autopickuplist };
                c.Save();
                Log.Info(c.Name, "offline settings: hp " + m._autohp_prop + "%, mp " + m._automp_prop + "%, buy " + m._autobuy + ", sell " + m._autosell + ", devour " + m._autodevour + ", relive " + m._autorelive + ", pick " + string.Join("", m._autopickuplist));
                SendOffline(c);
            }
            else if (type == Of<MSGC2S_MISC_SAFE_LOCK>().Type)
                Lock(c, MySerializer.Deserialize<MSGC2S_MISC_SAFE_LOCK>(body));
            else
                Unlock(c, MySerializer.Deserialize<MSGC2S_MISC_SAFE_UNLOCK>(body).cPassword);
        }

        /// <summary>The stored settings go back on entering: the offline page and the lock's script values.</summary>
        public override void Entered(Client c)
        {
            if (c.Role.Offline != null)
                SendOffline(c);
            if (c.Role.Safe != null)
                SendSafe(c);
        }

        private static void SendOffline(Client c)
        {
            OfflineSetting o = c.Role.Offline;
            MSGS2C_SETOFFLINEAF r = new MSGS2C_SETOFFLINEAF();
            r._autohp_prop = o.Hp;
            r._automp_prop = o.Mp;
            r._autobuy = o.Buy;
            r._autosell = o.Sell;
            r._autodevour = o.Devour;
            r._autorelive = o.Relive;
            o.Pick.CopyTo(r._autopickuplist, 0);
            c.Send(r);
        }

        /// <summary>nType 1 sets the lock, 2 changes the password and 3 clears the lock (both
        /// with the answer), 4 locks (MSGENUMMISC); the answer carries the type back.</summary>
        private static void Lock(Client c, MSGC2S_MISC_SAFE_LOCK m)
        {
            SafeLock s = c.Role.Safe;
            Log.Info(c.Name, "safety lock type " + m.nType + " (question " + m.nQuestion + ")");
            if (m.nType == 1)
                c.Role.Safe = new SafeLock { Password = m.cPassword, Question = m.nQuestion, Answer = m.cAnswer };
            else if (s == null)
                return;
            else if ((m.nType == 2 || m.nType == 3) && m.cAnswer != s.Answer)
            {
                Notice.Tip(c, WrongAnswer, TIPS_TYPE._System);
                return;
            }
            else if (m.nType == 2)
                s.Password = m.cPassword;
            else if (m.nType == 3)
                c.Role.Safe = null;
            else if (m.nType == (uint)MSGENUMMISC.MSG_MISC_SAFE_LOCK_LOCK)
                s.Locked = true;
            c.Save();
            SendSafe(c);
            MSGS2C_MISC_SAFE_LOCK r = new MSGS2C_MISC_SAFE_LOCK();
            r.nType = (int)m.nType;
            c.Send(r);
        }

        private static void Unlock(Client c, string password)
        {
            SafeLock s = c.Role.Safe;
            if (s == null || password != s.Password)
            {
                Log.Info(c.Name, "safety unlock: wrong password");
                Notice.Tip(c, WrongPassword, TIPS_TYPE.ENOTICE_TALKBOX);
                return;
            }
            s.Locked = false;
            c.Save();
            Log.Info(c.Name, "safety unlock: unlocked");
            SendSafe(c);
            c.Send(new MSGS2C_MISC_SAFE_UNLOCK());
        }

        /// <summary>The lock's state as the client reads it: the script values SafeQuestion and SafeFlag (1 locked).</summary>
        private static void SendSafe(Client c)
        {
            SafeLock s = c.Role.Safe;
            ScriptValue(c, "SafeQuestion", s == null ? 0 : (int)s.Question);
            ScriptValue(c, "SafeFlag", s != null && s.Locked ? 1 : 0);
        }

        private static void ScriptValue(Client c, string name, int value)
        {
            RecordWriter w = new RecordWriter();
            w.String(name);
            w.String(value.ToString());
            MSGS2C_UPDATESCRIPTVAR m = new MSGS2C_UPDATESCRIPTVAR();
            m.data = w.ToArray();
            m.num = m.data.Length;
            c.Send(m);
        }
    }
}
