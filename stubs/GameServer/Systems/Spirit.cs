// Stand-in for the game's server: the spirit (神格) of the activity calendar's spirit page: its level and the points that raise it.
using System.Collections.Generic;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>What the spirit keeps of a role (RoleRecord.Spirit): its level, and the points spent on it on Day (yyyyMMdd).</summary>
    public class SpiritRecord
    {
        public int Level { get; set; }
        public int Day { get; set; }
        public int Spent { get; set; }
    }

    /// <summary>
    /// The spirit (UIShenge, the activity calendar's spirit page). Its points are the day's vitality
    /// points (<see cref="Activities.Points"/>) less those spent on it that day (the client shows no
    /// other source). The info (MSGC2S_MISC_SPIRIT_INFO, 21/77 type 78, on each map and from UIShenge)
    /// is answered with MSGS2C_MISC_SPIRIT_INFO (20/77 type 106 → UIShenge.SetData); a level-up
    /// (MSGC2S_MISC_SPIRIT_LEVEL_UP, type 79) spends the spirit level's LevelUpPoint (spiritlist, 0 the
    /// top) when the points reach it, kept on the role, and answers the info with its level-up flag.
    /// </summary>
    public class Spirit : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_SPIRIT_INFO>();
                yield return Of<MSGC2S_MISC_SPIRIT_LEVEL_UP>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            SpiritRecord s = Today(c.Role);
            int up = 0;
            if ((param, type) == Of<MSGC2S_MISC_SPIRIT_LEVEL_UP>())
            {
                XElement row = c.Tables.Row("spiritlist", "SpiritInfo", "Level", s.Level);
                int cost = row == null ? 0 : Tables.Int(row, "LevelUpPoint");
                if (cost <= 0 || Points(c) < cost)
                {
                    Log.Info(c.Name, "spirit level up refused at level " + s.Level + ", " + Points(c) + " points");
                    return;
                }
                s.Level++;
                s.Spent += cost;
                c.Save();
                up = 1;
            }
            MSGS2C_MISC_SPIRIT_INFO r = new MSGS2C_MISC_SPIRIT_INFO();
            r.nLevel = s.Level;
            r.nPoint = Points(c);
            r.nIsLevelUp = up;
            c.Send(r);
            Log.Info(c.Name, "spirit: level " + r.nLevel + ", " + r.nPoint + " points" + (up == 1 ? " (levelled up)" : ""));
        }

        private static int Points(Client c)
        {
            return System.Math.Max(0, Activities.Points(c.Role, c.Tables) - Today(c.Role).Spent);
        }

        private static SpiritRecord Today(RoleRecord role)
        {
            if (role.Spirit.Day != Clock.Day)
            {
                role.Spirit.Day = Clock.Day;
                role.Spirit.Spent = 0;
            }
            return role.Spirit;
        }
    }
}
