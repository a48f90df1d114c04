// Stand-in for the game's server: achievements (the achievement table's goals counted on the role's stored values, reached and claimed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A goal of the client's achievement table (List ScriptEnum/ScriptIdx, Queue Idx/FinalValue/Point)
    /// counts the role's stored value that its ScriptIdx names (a RoleRecord property: Level, Power,
    /// Gold...); it is reached when that value is at least FinalValue. The role keeps its reached goals
    /// by the client's key (script * 100 + queue) with whether they are claimed, and its points. A claim
    /// puts the stage's Reward goods (Occ 0 or the role's occupation, as the client lists them) in the bag.
    /// </summary>
    public class Achievement : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_ACHIEVEREWARD>();
                yield return Of<MSGC2S_MISC_ALLACHIEVEREWARD>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if (type == Of<MSGC2S_MISC_ACHIEVEREWARD>().Type)
            {
                MSGC2S_MISC_ACHIEVEREWARD m = MySerializer.Deserialize<MSGC2S_MISC_ACHIEVEREWARD>(body);
                MSGS2C_MISC_ACHIEVEMENT_REWARD r = new MSGS2C_MISC_ACHIEVEMENT_REWARD();
                r.nScriptIdx = m.nScriptIdx;
                r.nQueueIdx = m.nQueneIdx;
                r.nReward = Claim(c, m.nScriptIdx * 100 + m.nQueneIdx) ? 1 : 0;
                c.Send(r);
                return;
            }
            List<int> keys = c.Role.Achievements.Where(a => !a.Value).Select(a => a.Key).ToList();
            MSGS2C_ACHIEVEMENT_ALLREWARD all = new MSGS2C_ACHIEVEMENT_ALLREWARD();
            all.achieveInfo = keys.Where(k => Claim(c, k)).Select(k => new achieveIndex { nScriptIdx = k / 100, nQueueIdx = k % 100 }).ToArray();
            all.num = all.achieveInfo.Length;
            c.Send(all);
        }

        private static bool Claim(Client c, int key)
        {
            bool claimed;
            bool ok = c.Role.Achievements.TryGetValue(key, out claimed) && !claimed;
            Log.Info(c.Name, "achievement " + key / 100 + "/" + key % 100 + (ok ? " claimed" : " not claimable"));
            if (ok)
            {
                c.Role.Achievements[key] = true;
                XElement queue = c.Tables.Rows("achievement", "List").Where(l => Tables.Int(l, "ScriptEnum") == key / 100)
                    .SelectMany(l => l.Elements("Queue")).FirstOrDefault(q => Tables.Int(q, "Idx") == key % 100);
                foreach (XElement reward in queue?.Elements("Reward").Where(e => Tables.Int(e, "Occ") == 0 || Tables.Int(e, "Occ") == c.Role.Occupation) ?? Enumerable.Empty<XElement>())
                    Bag.GiveByIndex(c, Tables.Int(reward, "RewardIndex"), Tables.Int(reward, "Count"));
                c.Save();
            }
            return ok;
        }

        /// <summary>Sends each goal's count and marks the goals reached since the last time (each one a reach message).</summary>
        public override void Entered(Client c)
        {
            RoleRecord r = c.Role;
            HashSet<int> sent = new HashSet<int>();
            bool changed = false;
            foreach (XElement list in c.Tables.Rows("achievement", "List"))
            {
                int script = Tables.Int(list, "ScriptEnum");
                int value = Value(r, (string)list.Attribute("ScriptIdx"));
                if (sent.Add(script))
                {
                    MSGS2C_ACHIEVEMENT_VAR_REFRESH v = new MSGS2C_ACHIEVEMENT_VAR_REFRESH();
                    v.nScriptIdx = script;
                    v.scriptValue = value;
                    c.Send(v);
                }
                foreach (XElement q in list.Elements("Queue"))
                {
                    int key = script * 100 + Tables.Int(q, "Idx");
                    if (r.Achievements.ContainsKey(key) || value < Tables.Int(q, "FinalValue"))
                        continue;
                    r.Achievements[key] = false;
                    r.AchievePoints += Tables.Int(q, "Point");
                    changed = true;
                    Log.Info(c.Name, "achievement " + script + "/" + key % 100 + " reached (" + value + ")");
                    MSGS2C_ACHIEVEMENT_REACH reach = new MSGS2C_ACHIEVEMENT_REACH();
                    reach.nScriptIdx = script;
                    reach.nQueueIdx = key % 100;
                    reach.nCurPoint = r.AchievePoints;
                    c.Send(reach);
                }
            }
            if (changed)
                c.Save();
        }

        private static int Value(RoleRecord r, string counts)
        {
            PropertyInfo p = string.IsNullOrEmpty(counts) ? null : typeof(RoleRecord).GetProperty(counts);
            return p == null ? 0 : (int)Math.Min(int.MaxValue, Convert.ToInt64(p.GetValue(r)));
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            yield return (ECBINARYDATAWITHCLIENT.ECB_ACHIEVEMENT, Record(role));
        }

        /// <summary>
        /// The ACHIEVEMENT player-data record as Player.DeserializeAchievement reads it: the reached
        /// goals by script (queue, state 0 = reached and not claimed, 1 = claimed), no counts (they
        /// follow on entering), no conditions, the points.
        /// </summary>
        public static byte[] Record(RoleRecord r)
        {
            RecordWriter w = new RecordWriter();
            List<IGrouping<int, KeyValuePair<int, bool>>> scripts = r.Achievements.GroupBy(a => a.Key / 100).ToList();
            w.Int(scripts.Count);
            foreach (IGrouping<int, KeyValuePair<int, bool>> s in scripts)
            {
                w.Int(s.Key);
                w.Int(s.Count());
                foreach (KeyValuePair<int, bool> a in s)
                {
                    w.Int(a.Key % 100);
                    w.Int(a.Value ? 1 : (int)AchieveStates.eHaveFinish);
                }
            }
            w.Int(0);
            w.Int(0);
            w.Int(r.AchievePoints);
            return w.ToArray();
        }
    }
}
