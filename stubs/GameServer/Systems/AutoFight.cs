// Stand-in for the game's server: the offline hang-up's summary (what a role gained while it was away).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Auto-fight (jobs.md 10). Auto-fight itself is the client's (Player.AutoFightAI picks the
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
    /// </summary>
    public class AutoFight : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield break; }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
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
    }
}
