// Stand-in for the game's server: the genie companion (UIGenie), its level, forms and essence.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The role's genie (ECB_PET_DETAIL): its level and experience, the form in use, its essence and the level of
    /// each unlocked form (petgenie PetEvo). Evolving a form (MSGC2S_PET_EVOLUTION) spends the essence its
    /// current level's Adv row asks (MaxEsse) for the next level, up to AdvMLevel; unlocking a form of
    /// UnLockType 1 (MSGC2S_PET_EVOUNLOCK) needs its UnLockPreID form at UnLockPreLv; an unlocked form at
    /// UseModeNeedLevel can be put in use (MSGC2S_PET_CHANGE_EVO). Devouring goods (MSGC2S_PET_DEVOUR) gives the
    /// genie experience, decomposing them (MSGC2S_PET_ESSEDECOMPOSE) essence: their goods rows' EGAP_PET_EXP /
    /// EGAP_PET_ESSE times the amount. A soul (petgenie PetSoul) is fed as the mount's are (RideSystem.Feed, 21/2 type 6 →
    /// 20/2 type 6 MSGS2C_PET_FEED_SOUL), once its UnLockPreID form (when not 0) is unlocked.
    /// </summary>
    public class PetSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PET_EVOLUTION>();
                yield return Of<MSGC2S_PET_EVOUNLOCK>();
                yield return Of<MSGC2S_PET_CHANGE_EVO>();
                yield return Of<MSGC2S_PET_FEED_SOUL>();
                yield return Of<MSGC2S_PET_DEVOUR>();
                yield return Of<MSGC2S_PET_ESSEDECOMPOSE>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt(role.GenieLevel);
            w.UInt(role.GenieExp);
            w.UInt(role.GenieUseEvo);
            w.UInt(role.GenieEssence);
            RideSystem.Souls(w, role.GenieSouls);
            w.Int(role.GenieEvos.Count);
            foreach (KeyValuePair<uint, uint> e in role.GenieEvos)
            {
                w.UInt(e.Key);
                w.UInt(e.Value);
            }
            w.Int(0);                           // extra properties
            yield return (ECBINARYDATAWITHCLIENT.ECB_PET_DETAIL, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            if ((param, type) == Of<MSGC2S_PET_FEED_SOUL>())
            {
                uint soulId = MySerializer.Deserialize<MSGC2S_PET_FEED_SOUL>(body).nSoulID;
                XElement soul = c.Tables.Row("petgenie", "PetSoul", "SoulID", soulId);
                uint pre = soul == null ? 0 : (uint)Tables.Int(soul, "UnLockPreID");
                int n = RideSystem.Feed(c, soul, r.GenieSouls, pre == 0 || r.GenieEvos.ContainsKey(pre));
                if (n > 0)
                    c.Send(new MSGS2C_PET_FEED_SOUL { nSoulID = soulId, nCurCount = n });
                return;
            }
            if ((param, type) == Of<MSGC2S_PET_DEVOUR>() || (param, type) == Of<MSGC2S_PET_ESSEDECOMPOSE>())
            {
                Feed(c, (param, type) == Of<MSGC2S_PET_DEVOUR>(), MySerializer.Deserialize<MSGC2S_PET_DEVOUR>(body).nGoodList);
                return;
            }
            uint id = MySerializer.Deserialize<MSGC2S_PET_EVOLUTION>(body).nEvoID;
            XElement evo = c.Tables.Rows("petgenie", "PetEvo").FirstOrDefault(e => Tables.Int(e, "ID") == id);
            r.GenieEvos.TryGetValue(id, out uint level);
            if (evo == null)
            {
                Log.Info(c.Name, "genie form " + id + ": not in petgenie");
                return;
            }
            if ((param, type) == Of<MSGC2S_PET_EVOLUTION>())
            {
                XElement adv = evo.Elements("Adv").FirstOrDefault(e => Tables.Int(e, "Level") == level);
                uint need = adv == null ? 0 : (uint)Tables.Int(adv, "MaxEsse");
                if (level == 0 || level >= Tables.Int(evo, "AdvMLevel") || adv == null || r.GenieEssence < need)
                {
                    Log.Info(c.Name, "genie form " + id + " level " + level + ": " + need + " essence asked, " + r.GenieEssence + " held");
                    return;
                }
                r.GenieEssence -= need;
                r.GenieEvos[id] = level + 1;
                c.Send(new MSGS2C_PET_EVOLUTION { nEvoID = id, nLevel = level + 1, nCurEsse = r.GenieEssence });
            }
            else if ((param, type) == Of<MSGC2S_PET_EVOUNLOCK>())
            {
                r.GenieEvos.TryGetValue((uint)Tables.Int(evo, "UnLockPreID"), out uint pre);
                if (level > 0 || Tables.Int(evo, "UnLockType") != 1 || pre < Tables.Int(evo, "UnLockPreLv"))
                {
                    Log.Info(c.Name, "genie form " + id + ": not unlocked (level " + level + ", the form before at " + pre + ")");
                    return;
                }
                r.GenieEvos[id] = 1;
                c.Send(new MSGS2C_PET_EVOUNLOCK { nEvoID = id, nLevel = 1, nCurEsse = r.GenieEssence });
            }
            else
            {
                if (level == 0 || level < Tables.Int(evo, "UseModeNeedLevel"))
                {
                    Log.Info(c.Name, "genie form " + id + " at level " + level + ": not usable");
                    return;
                }
                r.GenieUseEvo = id;
                c.Send(new MSGS2C_PET_CHANGE_MODEL { nModelID = id });
            }
            Log.Info(c.Name, "genie form " + id + ": level " + r.GenieEvos[id] + ", in use " + r.GenieUseEvo + ", essence " + r.GenieEssence);
            c.Save();
        }

        /// <summary>
        /// The bag items named are taken and their goods rows' EGAP_PET_EXP (devour) or EGAP_PET_ESSE (essence)
        /// times the amount added: essence answered 2/3 {essence}; experience raises the level while it reaches
        /// the petgenie PetInfo List row's Exp of the level, below MaxLevel, answered 2/2 {level, experience}.
        /// </summary>
        private static void Feed(Client c, bool devour, uint[] ids)
        {
            RoleRecord r = c.Role;
            EGOODS_ADDON_PRO kind = devour ? EGOODS_ADDON_PRO.EGAP_PET_EXP : EGOODS_ADDON_PRO.EGAP_PET_ESSE;
            uint gain = 0;
            foreach (ItemRecord item in r.Items.Where(i => ids.Contains(i.Id)).ToList())
            {
                int each = Bag.Addon(Bag.Row(c, item.Name), kind);
                if (each <= 0)
                    continue;
                gain += (uint)(each * item.Amount);
                Bag.Take(c, item, item.Amount);
            }
            if (gain == 0)
            {
                Log.Info(c.Name, "genie " + (devour ? "devour" : "essence") + ": no such goods");
                return;
            }
            if (devour)
            {
                XElement info = c.Tables.Rows("petgenie", "PetInfo").FirstOrDefault();
                XElement row;
                r.GenieExp += gain;
                while (r.GenieLevel < Tables.Int(info, "MaxLevel") && (row = Tables.Child(info, "List", "Level", r.GenieLevel)) != null && r.GenieExp >= Tables.Int(row, "Exp"))
                {
                    r.GenieExp -= (uint)Tables.Int(row, "Exp");
                    r.GenieLevel++;
                }
                c.Send(new MSGS2C_PET_DEVOUR { nLevel = r.GenieLevel, nCurExp = r.GenieExp });
            }
            else
            {
                r.GenieEssence += gain;
                c.Send(new MSGS2C_PET_ESSEDECOMPOSE { nCurEsse = r.GenieEssence });
            }
            c.Save();
            Log.Info(c.Name, "genie " + (devour ? "devoured" : "took essence from") + " goods for " + gain + ": level " + r.GenieLevel + ", experience " + r.GenieExp + ", essence " + r.GenieEssence);
        }
    }
}
