// Stand-in for the game's server: adventures: the adventure list, starting an adventure at its NPC, the cohesion and stars its quests bring, and the star rewards.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>An adventure of the role (RoleRecord.Adventures): its stars, cohesion and the stars whose reward is not taken yet.</summary>
    public class AdventureRecord
    {
        public int Id { get; set; }
        public int Star { get; set; }
        public int Cohesion { get; set; }
        public List<int> Unclaimed { get; set; } = new List<int>();
    }

    /// <summary>
    /// Adventures, from the client's adventure table and the quest table's adventure quests (type
    /// 105, their Adventure id and Cohesion). On entering: 20/77 type 81 MSGS2C_MISC_ADVENTURE_UPDATEALL
    /// (the one under way, then each adventure's id, stars, cohesion and unclaimed stars, as
    /// QuestManager.SerializerAdventure reads it) and the script value the table's script names (the
    /// adventure quests handed in). The window's go button (MSGC2S_MISC_ADVENTURE_PATHWAYNPC {id}) for
    /// an adventure the role's level opens (levellimit), none under way and adventures left
    /// (totalcount) starts it: 20/77 type 83 MSGS2C_MISC_ADVENTURE_CURID {id} and type 84
    /// MSGS2C_MISC_ADVENTURE_PATHWAYNPC {id, its NPC} → the role walks there; its NPC then offers the
    /// adventure's quest (Quests). Handing that in adds its Cohesion; each Star whose cohesion is
    /// reached is a star (20/77 type 80 MSGS2C_MISC_ADVENTURE_UPDATE {id, stars, cohesion}) with its
    /// reward to take, and the adventure ends (CURID 0). Taking a star's reward
    /// (MSGC2S_MISC_ADVENTURE_GETREWARD {id, star}; id 0: all) puts its goods in the bag and answers
    /// 20/77 type 82 MSGS2C_MISC_ADVENTURE_REWARDRESULT {id, star, 1}.
    /// </summary>
    public class Adventure : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_ADVENTURE_PATHWAYNPC>();
                yield return Of<MSGC2S_MISC_ADVENTURE_GETREWARD>();
            }
        }

        public override void Entered(Client c)
        {
            RoleRecord role = Today(c.Role);
            RecordWriter w = new RecordWriter();
            w.Int(role.AdventureId);
            w.Int(role.Adventures.Count);
            foreach (AdventureRecord a in role.Adventures)
            {
                w.Int(a.Id);
                w.Byte((byte)a.Star);
                w.Int(a.Cohesion);
                w.Int(a.Unclaimed.Count);
                foreach (int s in a.Unclaimed)
                    w.Byte((byte)s);
            }
            MSGS2C_MISC_ADVENTURE_UPDATEALL all = new MSGS2C_MISC_ADVENTURE_UPDATEALL();
            all.data = w.ToArray();
            all.num = all.data.Length;
            c.Send(all);
            XElement table = c.Tables.Get("adventure");
            if (table != null)
                Carriage.ScriptVar(c, (string)table.Attribute("script"), role.AdventureCount);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord role = Today(c.Role);
            XElement table = c.Tables.Get("adventure");
            if ((param, type) == Of<MSGC2S_MISC_ADVENTURE_PATHWAYNPC>())
            {
                int id = MySerializer.Deserialize<MSGC2S_MISC_ADVENTURE_PATHWAYNPC>(body).id;
                XElement npc = Npc(c, id);
                if (npc == null || role.Level < Tables.Int(npc, "levellimit") || role.AdventureId != 0 || role.AdventureCount >= Tables.Int(table, "totalcount"))
                {
                    Log.Info(c.Name, "adventure " + id + " not started (under way: " + role.AdventureId + ", " + role.AdventureCount + " done)");
                    return;
                }
                role.AdventureId = id;
                c.Save();
                c.Send(new MSGS2C_MISC_ADVENTURE_CURID { id = id });
                c.Send(new MSGS2C_MISC_ADVENTURE_PATHWAYNPC { id = id, orgName = (string)npc.Attribute("npcOrgName") });
                Log.Info(c.Name, "'" + role.Name + "' starts adventure " + id + " at " + (string)npc.Attribute("npcOrgName"));
                return;
            }
            MSGC2S_MISC_ADVENTURE_GETREWARD m = MySerializer.Deserialize<MSGC2S_MISC_ADVENTURE_GETREWARD>(body);
            List<(AdventureRecord A, int Star)> take = role.Adventures.Where(a => m.id == 0 || a.Id == m.id)
                .SelectMany(a => a.Unclaimed.Where(s => m.id == 0 || s == m.star).Select(s => (a, s))).ToList();
            if (take.Count == 0)
            {
                Log.Info(c.Name, "adventure reward " + m.id + "/" + m.star + ": nothing to take");
                return;
            }
            List<string> paid = new List<string>();
            foreach ((AdventureRecord a, int star) in take)
            {
                a.Unclaimed.Remove(star);
                XElement s = Npc(c, a.Id)?.Elements("Star").FirstOrDefault(e => Tables.Int(e, "level") == star);
                foreach (XElement r in s == null ? Enumerable.Empty<XElement>() : s.Elements("Reward"))
                {
                    string goods = Treasure.GoodsName(c, Tables.Int(r, "index"));
                    if (goods == null)
                        continue;
                    Rewards.ToBag(c, new ItemRecord { Name = goods, Amount = System.Math.Max(1, Tables.Int(r, "count")) });
                    paid.Add(goods);
                }
                if (m.id != 0)
                    c.Send(new MSGS2C_MISC_ADVENTURE_REWARDRESULT { id = a.Id, star = (byte)star, state = 1 });
            }
            if (m.id == 0)
                c.Send(new MSGS2C_MISC_ADVENTURE_REWARDRESULT { id = 0, state = 1 });
            c.Save();
            Log.Info(c.Name, "adventure rewards taken: " + string.Join(", ", paid));
        }

        /// <summary>An adventure quest is offered and taken only while its adventure is under way.</summary>
        public static bool Allows(Client c, XElement quest)
        {
            return Tables.Int(quest, "Type") != (int)EQuestType.QUESTTYPE_ADVENTURE || c.Role.AdventureId == Tables.Int(quest, "Adventure");
        }

        /// <summary>An adventure quest handed in: its cohesion, the stars it reaches, the adventure ended.</summary>
        public static string Finish(Client c, XElement quest)
        {
            RoleRecord role = Today(c.Role);
            int id = Tables.Int(quest, "Adventure");
            AdventureRecord a = role.Adventures.FirstOrDefault(e => e.Id == id);
            if (a == null)
                role.Adventures.Add(a = new AdventureRecord { Id = id });
            a.Cohesion += Tables.Int(quest, "Cohesion");
            List<XElement> stars = Npc(c, id)?.Elements("Star").ToList() ?? new List<XElement>();
            while (a.Star < stars.Count && a.Cohesion >= Tables.Int(stars[a.Star], "cohesion"))
                a.Unclaimed.Add(++a.Star);
            role.AdventureId = 0;
            role.AdventureCount++;
            c.Send(new MSGS2C_MISC_ADVENTURE_UPDATE { id = id, curstar = (byte)a.Star, cohesion = a.Cohesion });
            c.Send(new MSGS2C_MISC_ADVENTURE_CURID { id = 0 });
            XElement table = c.Tables.Get("adventure");
            Carriage.ScriptVar(c, (string)table.Attribute("script"), role.AdventureCount);
            return "adventure " + id + ": cohesion " + a.Cohesion + ", " + a.Star + " star(s)";
        }

        /// <summary>The role, its adventure quests handed in started afresh on a new day.</summary>
        private static RoleRecord Today(RoleRecord r)
        {
            int day = Clock.Day;
            if (r.AdventureDay != day)
            {
                r.AdventureDay = day;
                r.AdventureCount = 0;
            }
            return r;
        }

        private static XElement Npc(Client c, int id)
        {
            return c.Tables.Rows("adventure", "NpcInfo").FirstOrDefault(n => Tables.Int(n, "id") == id);
        }
    }
}
