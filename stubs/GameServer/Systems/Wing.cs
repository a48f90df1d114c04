// Stand-in for the game's server: the wings (UIWingMake, UIWingRefine, UIWingSystemUpgrade and its souls UIWingSystemJP, UIWingSystemJL).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>The wing system of a role: its level and experience, the uses of each soul, and each JL attribute's level and experience.</summary>
    public class WingRecord
    {
        public uint Level { get; set; }
        public ulong Exp { get; set; }
        public Dictionary<uint, int> Souls { get; set; } = new Dictionary<uint, int>();
        public Dictionary<int, WingJL> JL { get; set; } = new Dictionary<int, WingJL>();
    }

    public class WingJL
    {
        public uint Level { get; set; }
        public ulong Exp { get; set; }
    }

    /// <summary>
    /// Making wings (MSGC2S_WING_COMPOSE): the winglist ComposeList recipe takes its StuffCount of StuffID goods
    /// from the bag and gives the first of its ResultItems (the table's success rate is taken as success), answered
    /// with the result 1; nothing is taken and the result is 0 (the client's "failed" tip) when the bag lacks them.
    /// Refining, the wing level, the souls and the JL attributes follow the winglist rows the client's windows read
    /// (each below); a request the rows refuse (too little material, at the top) changes nothing and is answered
    /// with the state as it is.
    /// </summary>
    public class WingSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_WING_COMPOSE>();
                yield return Of<MSGC2S_WING_EVOLUTION>();
                yield return Of<MSGC2S_WING_LEVELUP>();
                yield return Of<MSGC2S_WING_FEED_SOUL>();
                yield return Of<MSGC2S_WING_JINGLIAN>();
                yield return Of<MSGC2S_WING__JIHUO>();
            }
        }

        /// <summary>ECB_WING (Player.DeserializeWingSystem: level, experience, the souls' uses) and ECB_WINGJINGLIAN
        /// (Player.DeserializeWingSysJinLian: each JinLian WingProperty's level and experience, 0 until activated).</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            WingRecord r = role.Wing;
            RecordWriter w = new RecordWriter();
            w.UInt(r.Level);
            w.ULong(r.Exp);
            RideSystem.Souls(w, r.Souls);
            yield return (ECBINARYDATAWITHCLIENT.ECB_WING, w.ToArray());
            List<XElement> jl = tables.Rows("winglist", "WingProperty").ToList();
            w = new RecordWriter();
            w.UInt((uint)jl.Count);
            foreach (XElement p in jl)
            {
                WingJL j = JL(r, Tables.Int(p, "ListID"));
                w.UInt((uint)Tables.Int(p, "ListID"));
                w.UInt(j.Level);
                w.ULong(j.Exp);
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_WINGJINGLIAN, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            if (m == Of<MSGC2S_WING_COMPOSE>())
                Make(c, MySerializer.Deserialize<MSGC2S_WING_COMPOSE>(body));
            else if (m == Of<MSGC2S_WING_EVOLUTION>())
                Refine(c, MySerializer.Deserialize<MSGC2S_WING_EVOLUTION>(body).nWingID);
            else if (m == Of<MSGC2S_WING_LEVELUP>())
                LevelUp(c, MySerializer.Deserialize<MSGC2S_WING_LEVELUP>(body).nStuffID);
            else if (m == Of<MSGC2S_WING_FEED_SOUL>())
                Soul(c, MySerializer.Deserialize<MSGC2S_WING_FEED_SOUL>(body).nSoulID);
            else if (m == Of<MSGC2S_WING_JINGLIAN>())
            {
                MSGC2S_WING_JINGLIAN q = MySerializer.Deserialize<MSGC2S_WING_JINGLIAN>(body);
                Attribute(c, q.listid, q.goodid, false);
            }
            else if (m == Of<MSGC2S_WING__JIHUO>())
            {
                MSGC2S_WING__JIHUO q = MySerializer.Deserialize<MSGC2S_WING__JIHUO>(body);
                Attribute(c, q.listid, q.goodid, true);
            }
            c.Save();
        }

        private static void Make(Client c, MSGC2S_WING_COMPOSE req)
        {
            XElement recipe = c.Tables.Row("winglist", "ComposeList", "ListID", req.nListID);
            bool made = recipe != null && Bag.TakeByIndex(c, Tables.Int(recipe, "StuffID"), Tables.Int(recipe, "StuffCount"));
            if (made)
            {
                int result = int.Parse(((string)recipe.Attribute("ResultItems")).Split('_')[0]);
                Bag.GiveByIndex(c, result, 1);
                Log.Info(c.Name, "wing recipe " + req.nListID + " made goods " + result);
            }
            else
                Log.Info(c.Name, "wing recipe " + req.nListID + ": materials short");
            c.Send(new MSGS2C_WING_COMPOSE { nResult = (byte)(made ? 1 : 0) });
        }

        /// <summary>
        /// Refining the worn wing (UIWingRefine): its WingsList row's Recast tier (chosen as the window does, by HP plus
        /// the raise rate's worth) takes StuffCount of StuffID and sets the wing's HP and raise rate (EGAP_WING_HP,
        /// EGAP_WING_RAISERATE). The real server rolls them in the tier's range; the stand-in rolls none and gives the
        /// range's top, within the row's MaxHP and MaxRaiseRate. 20/54-59 goods update, then 67/2 {wing, 1 done or 0}.
        /// </summary>
        private static void Refine(Client c, uint wingId)
        {
            ItemRecord wing = c.Role.Equips.FirstOrDefault(i => i.Id == wingId);
            XElement row = wing == null ? null : c.Tables.Row("winglist", "WingsList", "GoodIndex", Tables.Int(Bag.Row(c, wing.Name), "Index"));
            int hp = wing == null ? 0 : Bag.Prop(wing, EGOODS_ADDON_PRO.EGAP_WING_HP);
            int rate = wing == null ? 0 : Bag.Prop(wing, EGOODS_ADDON_PRO.EGAP_WING_RAISERATE);
            int worth = hp + (int)(rate / 10000.0f * 7447 * 20);
            List<XElement> tiers = row == null ? new List<XElement>() : row.Elements("Recast").ToList();
            int t = tiers.FindIndex(e => worth < Tables.Int(e, "MaxFightPwr"));
            XElement tier = t < 0 ? null : tiers[Math.Max(0, t - 1)];
            bool done = tier != null && Bag.TakeByIndex(c, Tables.Int(tier, "StuffID"), Tables.Int(tier, "StuffCount"));
            if (done)
            {
                Bag.SetProp(wing, EGOODS_ADDON_PRO.EGAP_WING_HP, Math.Min(Tables.Int(tier, "MaxHp"), Tables.Int(row, "MaxHP")));
                Bag.SetProp(wing, EGOODS_ADDON_PRO.EGAP_WING_RAISERATE, Math.Min(Tables.Int(tier, "MaxRaiseRate"), Tables.Int(row, "MaxRaiseRate")));
                Equip.Update(c, wing);
            }
            Log.Info(c.Name, "wing " + wingId + " refine" + (done ? ": hp " + Bag.Prop(wing, EGOODS_ADDON_PRO.EGAP_WING_HP) + ", raise rate " + Bag.Prop(wing, EGOODS_ADDON_PRO.EGAP_WING_RAISERATE) : " refused"));
            MSGS2C_WING_EVOLUTION r = (MSGS2C_WING_EVOLUTION)Activator.CreateInstance(typeof(MSGS2C_WING_EVOLUTION), true);
            r.nEquipID = wingId;
            r.nResult = done ? 1 : 0;
            c.Send(r);
        }

        /// <summary>
        /// The wing level (UIWingSystemUpgrade), for a worn permanent wing (no EGAP_ACTUAL_TIMEOUT): one of a
        /// wingUpGood goods adds its stuffExp; each WingSystem level's upNextexp reached goes to the next level
        /// (upNextexp 0: the top). 67/3 {level, experience}.
        /// </summary>
        private static void LevelUp(Client c, uint stuff)
        {
            WingRecord r = c.Role.Wing;
            ItemRecord wing = c.Role.Equips.FirstOrDefault(i => i.Pos == (int)EQUIP_POS.EPOS_WINGS);
            XElement feed = c.Tables.Row("winglist", "wingUpGood", "stuffID", stuff);
            if (wing != null && Bag.Prop(wing, EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT) == 0 && feed != null && Next(c, r.Level) > 0 && Bag.TakeByIndex(c, (int)stuff, 1))
            {
                r.Exp += (ulong)Tables.Int(feed, "stuffExp");
                for (ulong next = Next(c, r.Level); next > 0 && r.Exp >= next; next = Next(c, r.Level))
                {
                    r.Exp -= next;
                    r.Level++;
                }
                Log.Info(c.Name, "wing level-up with goods " + stuff + ": level " + r.Level + ", " + r.Exp + " exp");
            }
            else
                Log.Info(c.Name, "wing level-up with goods " + stuff + " refused");
            c.Send(new MSGS2C_WING_LEVELUP { nLevel = r.Level, lCurExp = r.Exp });
        }

        /// <summary>The experience from that wing level to the next; 0 at the top or past the table.</summary>
        private static ulong Next(Client c, uint level)
        {
            XElement row = c.Tables.Row("winglist", "level", "level", level);
            return row == null ? 0 : (ulong)Tables.Int(row, "upNextexp");
        }

        /// <summary>A soul (UIWingSystemJP's rows, WingSoul): below its MaxUseNum and at its NeedWingLevel, StuffCount of
        /// Stuffid make one more use, as the mount's souls are fed (RideSystem.Feed). 67/4 {soul, uses}.</summary>
        private static void Soul(Client c, uint id)
        {
            WingRecord r = c.Role.Wing;
            XElement row = c.Tables.Row("winglist", "WingSoul", "SoulID", id);
            RideSystem.Feed(c, row, r.Souls, row != null && r.Level >= Tables.Int(row, "NeedWingLevel"));
            r.Souls.TryGetValue(id, out int used);
            c.Send(new MSGS2C_WING_FEED_SOUL { nSoulID = id, nCurCount = used });
        }

        private static WingJL JL(WingRecord r, int id)
        {
            if (!r.JL.TryGetValue(id, out WingJL j))
                r.JL[id] = j = new WingJL();
            return j;
        }

        /// <summary>
        /// A JL attribute (UIWingSystemJL, JinLian WingProperty by ListID). Activating (67/6 {attribute, level}) takes
        /// Neednum of jhIndex and gives level 1. Refining an active attribute below MaxLevel (67/5 {attribute, exp,
        /// level}) takes one of a CaiLiao goods of its qhType and adds its AddValue; each Level row's Needexp reached
        /// goes to the next level.
        /// </summary>
        private static void Attribute(Client c, int id, int goods, bool activate)
        {
            XElement row = c.Tables.Row("winglist", "WingProperty", "ListID", id);
            WingJL j = JL(c.Role.Wing, id);
            int max = row == null ? 0 : Tables.Int(row, "MaxLevel");
            if (activate)
            {
                if (row != null && j.Level == 0 && Bag.TakeByIndex(c, Tables.Int(row, "jhIndex"), Tables.Int(row, "Neednum")))
                    j.Level = 1;
                c.Send(new MSGS2C_WING_JIHUO { listid = (uint)id, level = j.Level });
            }
            else
            {
                XElement cai = row == null ? null : Tables.Child(c.Tables.Row("winglist", "CaiLiao", "Type", Tables.Int(row, "qhType")), "Good", "gdIndex", goods);
                if (cai != null && j.Level > 0 && j.Level < max && Bag.TakeByIndex(c, goods, 1))
                {
                    j.Exp += (ulong)Tables.Int(cai, "AddValue");
                    for (XElement lv = Tables.Child(row, "Level", "ID", j.Level); lv != null && j.Level < max && j.Exp >= (ulong)Tables.Int(lv, "Needexp"); lv = Tables.Child(row, "Level", "ID", j.Level))
                    {
                        j.Exp -= (ulong)Tables.Int(lv, "Needexp");
                        j.Level++;
                    }
                }
                c.Send(new MSGS2C_WING_JINGLIAN { listid = (uint)id, exp = j.Exp, level = j.Level });
            }
            Log.Info(c.Name, "wing attribute " + id + (activate ? " activation" : " refine") + ": level " + j.Level + ", " + j.Exp + " exp");
        }
    }
}
