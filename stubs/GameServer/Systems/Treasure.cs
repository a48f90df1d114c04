// Stand-in for the game's server: the ancient treasure hunt: the four treasures, refreshing them, starting a hunt, its pay and the final reward.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The ancient treasure hunt, from the client's treasure table. A role has four treasures
    /// (RoleRecord.Treasures: their qualities, first the table's qualities in order), sent on
    /// entering as MSGS2C_TREASURE_LIST (20/S2C_TREASURE type 1 {pos, index, quality}) with the script
    /// values TreasureCount, TreasureRefCount and TreasureRewardState that UIAncientTreasures reads. A
    /// refresh (MSGC2S_TREASURE_REFRESH) is free for the table's freeCount, then costs the RefreshCount
    /// row of its number; it raises each treasure one quality up to the table's best (the real
    /// server's roll is not in the client: the plainest rule) and sends the list again. Starting a hunt
    /// (MSGC2S_TREASURE_START {pos}) takes the treasure quest (type 104, Quests) and answers
    /// MSGS2C_TREASURE_UPDATECURPOS {pos} → UITreasuresQuest; another pos while hunting only changes
    /// the treasure. Handing the hunt's quest in pays the treasure's quality factors on the level's
    /// base experience and gold and its item rewards, counts the hunt and ends it (pos 0). Once
    /// totalcount hunts are done, MSGC2S_TREASURE_GETREWARD gives the TenReward goods once
    /// (MSGS2C_TREASURE_REWARDSTATE).
    /// </summary>
    public class Treasure : GameSystem
    {
        private const int Slots = 4;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_TREASURE_REFRESH>();
                yield return Of<MSGC2S_TREASURE_START>();
                yield return Of<MSGC2S_TREASURE_GETREWARD>();
            }
        }

        public override void Entered(Client c)
        {
            if (c.Role.Treasures.Count == 0)
            {
                c.Role.Treasures = Qualities(c).Take(Slots).ToList();
                c.Save();
            }
            SendList(c);
            Carriage.ScriptVar(c, "TreasureCount", Today(c.Role).TreasureCount);
            Carriage.ScriptVar(c, "TreasureRefCount", c.Role.TreasureRefCount);
            Carriage.ScriptVar(c, "TreasureRewardState", c.Role.TreasureRewardState);
            MSGS2C_TREASURE_UPDATECURPOS pos = new MSGS2C_TREASURE_UPDATECURPOS();
            pos.pos = c.Role.TreasurePos;
            c.Send(pos);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord role = Today(c.Role);
            XElement table = c.Tables.Get("treasure");
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_TREASURE_REFRESH>())
            {
                bool free = table != null && role.TreasureRefCount < Tables.Int(table, "freeCount");
                XElement price = c.Tables.Rows("treasure", "Count").LastOrDefault(r => Tables.Int(r, "count") <= role.TreasureRefCount + 1);
                if (table == null || !free && (price == null || !Wallet.Pay(c, (EMoneyList)Tables.Int(price, "type"), (uint)Tables.Int(price, "cost"))))
                {
                    Log.Info(c.Name, "treasure refresh refused (" + role.TreasureRefCount + " used)");
                    return;
                }
                int best = Qualities(c).DefaultIfEmpty(0).Max();
                role.Treasures = role.Treasures.Select(q => Math.Min(q + 1, best)).ToList();
                role.TreasureRefCount++;
                c.Save();
                Carriage.ScriptVar(c, "TreasureRefCount", role.TreasureRefCount);
                SendList(c);
                Log.Info(c.Name, "treasures refreshed" + (free ? " (free)" : "") + ": qualities " + string.Join(",", role.Treasures));
            }
            else if (m == Of<MSGC2S_TREASURE_START>())
            {
                int pos = MySerializer.Deserialize<MSGC2S_TREASURE_START>(body).pos;
                XElement quest = Quests.Offer(c, EQuestType.QUESTTYPE_TREASURES);
                bool hunting = Quests.RunningOf(c, EQuestType.QUESTTYPE_TREASURES) != null;
                if (table == null || pos < 1 || pos > role.Treasures.Count || !hunting && (quest == null || role.TreasureCount >= Tables.Int(table, "totalcount")))
                {
                    Log.Info(c.Name, "treasure hunt " + pos + " refused (" + role.TreasureCount + " done)");
                    return;
                }
                if (!hunting)
                    Quests.Take(c, quest);
                role.TreasurePos = pos;
                c.Save();
                MSGS2C_TREASURE_UPDATECURPOS r = new MSGS2C_TREASURE_UPDATECURPOS();
                r.pos = pos;
                c.Send(r);
                Log.Info(c.Name, "'" + role.Name + "' hunts treasure " + pos + " (quality " + role.Treasures[pos - 1] + ")");
            }
            else
            {
                if (table == null || role.TreasureRewardState != 0 || role.TreasureCount < Tables.Int(table, "totalcount"))
                {
                    Log.Info(c.Name, "treasure reward refused (" + role.TreasureCount + " done, state " + role.TreasureRewardState + ")");
                    return;
                }
                role.TreasureRewardState = 1;
                string goods = GoodsName(c, Tables.Int(table, "TenReward"));
                if (goods != null)
                    Rewards.ToBag(c, new ItemRecord { Name = goods });
                c.Save();
                Carriage.ScriptVar(c, "TreasureRewardState", 1);
                c.Send(new MSGS2C_TREASURE_REWARDSTATE());
                Log.Info(c.Name, "treasure hunt reward: " + goods);
            }
        }

        /// <summary>The hunt's pay (its quest handed in): the treasure's quality factors on the level's base experience and gold, its item rewards; the hunt counted and ended.</summary>
        public static string Finish(Client c)
        {
            RoleRecord role = Today(c.Role);
            int quality = role.TreasurePos > 0 && role.TreasurePos <= role.Treasures.Count ? role.Treasures[role.TreasurePos - 1] : 0;
            XElement q = c.Tables.Rows("treasure", "Quality").FirstOrDefault(e => Tables.Int(e, "quality") == quality);
            XElement level = c.Tables.Rows("treasure", "Level").FirstOrDefault(e => Tables.Int(e, "level") == role.Level);
            List<string> paid = new List<string>();
            if (q != null && level != null)
            {
                paid.Add(Quests.AddExp(c, (ulong)(Carriage.Ratio(q, "expfactor") * Tables.Int(level, "baseexp"))));
                uint gold = (uint)(Carriage.Ratio(q, "goldfactor") * Tables.Int(level, "basegold"));
                Wallet.Gain(c, EMoneyList.EML_GOLD, gold);
                paid.Add(gold + " gold");
            }
            foreach (XElement g in q == null ? Enumerable.Empty<XElement>() : q.Elements("Goods").Where(g => Tables.Int(g, "minlevel") <= role.Level && role.Level <= Tables.Int(g, "maxlevel")))
            {
                string goods = GoodsName(c, Tables.Int(g, "goodsindex"));
                if (goods == null)
                    continue;
                Rewards.ToBag(c, new ItemRecord { Name = goods, Amount = Math.Max(1, Tables.Int(g, "goodscount")) });
                paid.Add(goods);
            }
            role.TreasureCount++;
            role.TreasurePos = 0;
            Carriage.ScriptVar(c, "TreasureCount", role.TreasureCount);
            MSGS2C_TREASURE_UPDATECURPOS pos = new MSGS2C_TREASURE_UPDATECURPOS();
            pos.pos = 0;
            c.Send(pos);
            return "treasure of quality " + quality + ": " + string.Join(", ", paid) + "; " + role.TreasureCount + " hunt(s)";
        }

        /// <summary>The role, its hunts, refreshes and final reward started afresh on a new day.</summary>
        private static RoleRecord Today(RoleRecord r)
        {
            int day = Clock.Day;
            if (r.TreasureDay != day)
            {
                r.TreasureDay = day;
                r.TreasureCount = r.TreasureRefCount = r.TreasureRewardState = 0;
            }
            return r;
        }

        private static void SendList(Client c)
        {
            MSGS2C_TREASURE_LIST r = new MSGS2C_TREASURE_LIST();
            r.data = c.Role.Treasures.Select((q, i) => new MyAncientTreasuresInfo { pos = i + 1, index = i + 1, quality = q }).ToArray();
            r.num = r.data.Length;
            c.Send(r);
        }

        /// <summary>The table's qualities in order.</summary>
        private static IEnumerable<int> Qualities(Client c)
        {
            return c.Tables.Rows("treasure", "Quality").Select(e => Tables.Int(e, "quality"));
        }

        /// <summary>The OrigName of the goods table's row of that Index, or null.</summary>
        public static string GoodsName(Client c, int index)
        {
            return (string)c.Tables.Rows("goods", "GoodAttr").FirstOrDefault(g => Tables.Int(g, "Index") == index)?.Attribute("OrigName");
        }
    }
}
