// Stand-in for the game's server: the offline hang-up's summary (what a role gained while it was away) and the offline experience it claims.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Auto-fight. Auto-fight itself is the client's (Player.AutoFightAI picks the
    /// nearest monster and uses the skills, which Combat answers); the offline play settings are
    /// the settings window's. The server keeps when a role leaves (LeftAt) and, when it has loaded
    /// its map again (so that the summary's window outlives the scene load), settles the time away
    /// as offline hang-up on its map: whole minutes away times the experience a minute
    /// (OneMiniteExp) of the client's MiscConfig MonsterInMap entry for that map whose
    /// CommandMinLevel the role has reached (as GetPlayerCommandAutoFightName picks, with no upper
    /// bound), the hardest first as the client sorts them; the experience goes to the role
    /// (MSGS2C_ADDPLAYEREXP, 20/1 type 22) and the summary to the client (MSGS2C_SETTLEMENTOFFLINEAF, 20/1 type 201 →
    /// NetManager.OnAutoFightInfoData → UIOfflineResult). Levels are not raised here (a level-up,
    /// Role.ChangeLevel, reads the function-limit, adventure and effect tables of the character's
    /// growth); no hang-up time is left over (the client ships no such allowance); nothing dies
    /// and nothing is picked up.
    /// The same time away also gathers offline experience (the client's OfflineExp table): whole
    /// minutes away, at most Limit, times the exp of the last OfflineExp row whose Level the role
    /// has reached, added to what is unclaimed (kept on the role, up to Limit minutes' worth) and
    /// sent (MSGS2C_OFFLINEFOREXP_INFO, MISC 69 → BtnOffline → UIOfflineExp). A claim
    /// (MSGC2S_MISC_OFFLINEFOREXP_ADDEXP: nType 0 free, 1 GoldNum gold for Gold times, 2
    /// CrystalNum coupons for Crystal times, as the window shows) pays it once and clears it,
    /// answered by MSGS2C_OFFLINEFOREXP_RETURNINFO (MISC 71, nSuccess 1; 0 with nothing to claim
    /// or the price short).
    /// </summary>
    public class AutoFight : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            int grade = MySerializer.Deserialize<MSGC2S_MISC_OFFLINEFOREXP_ADDEXP>(body).nType;
            RoleRecord r = c.Role;
            XElement info = c.Tables.Rows("OfflineExp", "OfflineInfo").FirstOrDefault();
            float times = info == null ? 0 : grade == 1 ? Carriage.Ratio(info, "Gold") : grade == 2 ? Carriage.Ratio(info, "Crystal") : 1;
            uint price = info == null || grade == 0 ? 0 : (uint)Tables.Int(info, grade == 1 ? "GoldNum" : "CrystalNum");
            EMoneyList money = grade == 2 ? EMoneyList.EML_COUPONS : EMoneyList.EML_GOLD;
            MSGS2C_OFFLINEFOREXP_RETURNINFO m = new MSGS2C_OFFLINEFOREXP_RETURNINFO();
            if (r.OfflineExp <= 0 || times <= 0 || grade > 2 || price > 0 && !Wallet.Pay(c, money, price))
            {
                c.Send(m);
                Log.Info(c.Name, "offline experience claim (grade " + grade + ") refused: " + r.OfflineExp + " unclaimed, price " + price + " " + money);
                return;
            }
            ulong exp = (ulong)(r.OfflineExp * times);
            r.OfflineExp = 0;
            string paid = Quests.AddExp(c, exp);
            c.Save();
            m.nSuccess = 1;
            c.Send(m);
            Log.Info(c.Name, "offline experience claimed at grade " + grade + " for " + price + " " + money + ": " + paid);
        }

        public override void Left(Client c)
        {
            c.Role.LeftAt = (uint)Clock.Unix.ToUnixTimeSeconds();
            c.Save();
        }

        public override void Loaded(Client c)
        {
            RoleRecord r = c.Role;
            if (r.LeftAt == 0)
                return;
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            uint away = now > r.LeftAt ? now - r.LeftAt : 0;
            uint since = r.LeftAt;
            r.LeftAt = 0;
            Gather(c, away);
            c.Save();
            XElement hunt = c.Tables.Rows("MiscConfig", "MDBInfo")
                .Where(m => Tables.Int(m, "MapID") == r.MapId && Tables.Int(m, "CommandMinLevel") <= r.Level)
                .OrderBy(m => Tables.Int(m, "CommandDefense")).ThenBy(m => Tables.Int(m, "CommandMinLevel")).LastOrDefault();
            if (hunt == null || away < 60)
            {
                Log.Info(c.Name, "away " + away + " s: no offline hang-up" + (hunt == null ? " (no monster of its level on map " + r.MapId + ")" : ""));
                return;
            }
            ulong exp = away / 60 * (ulong)Tables.Int(hunt, "OneMiniteExp");
            r.Exp += exp;
            c.Save();
            MSGS2C_ADDPLAYEREXP add = new MSGS2C_ADDPLAYEREXP();
            add.unExp = r.Exp;
            add.AddExp = exp;
            c.Send(add);
            MSGS2C_SETTLEMENTOFFLINEAF m = new MSGS2C_SETTLEMENTOFFLINEAF();
            m._costaf_time = away;
            m._playerlevel = r.Level;
            m._totalexp = exp;
            m._starttime = since;
            m.pickinfo = new int[6];
            c.Send(m);
            Log.Info(c.Name, "away " + away + " s hunting " + (string)hunt.Attribute("OrgName") + ": " + exp + " experience");
        }

        /// <summary>Adds the offline experience of the time away to what the role has unclaimed and tells the client of it.</summary>
        private static void Gather(Client c, uint away)
        {
            RoleRecord r = c.Role;
            XElement info = c.Tables.Rows("OfflineExp", "OfflineInfo").FirstOrDefault();
            XElement row = info?.Elements("OfflineExp").LastOrDefault(e => Carriage.Ratio(e, "Level") <= r.Level);
            if (row == null)
                return;
            long limit = Tables.Int(info, "Limit"), rate = (long)Carriage.Ratio(row, "exp");
            r.OfflineExp = (int)Math.Min(r.OfflineExp + Math.Min(away / 60, limit) * rate, limit * rate);
            if (r.OfflineExp <= 0)
                return;
            MSGS2C_OFFLINEFOREXP_INFO m = new MSGS2C_OFFLINEFOREXP_INFO();
            m.nExp = r.OfflineExp;
            c.Send(m);
            Log.Info(c.Name, "offline experience: " + away / 60 + " min away at " + rate + " a minute, " + r.OfflineExp + " unclaimed");
        }
    }
}
