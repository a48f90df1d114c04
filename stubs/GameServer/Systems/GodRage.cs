// Stand-in for the game's server: the god-rage avatars (神魔, 21/96): fragments, activation, star up and the avatar that fights, from the client's godrage table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A role's god-rage avatars: the fragments held and the stars of those activated (by avatar index), and the one that fights.</summary>
    public class GodRageRecord
    {
        public Dictionary<uint, uint> Fragments { get; set; } = new Dictionary<uint, uint>();
        public Dictionary<uint, int> Stars { get; set; } = new Dictionary<uint, int>();
        public uint Default { get; set; }
    }

    public class GodRage : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_GODRAGE_SETDEFAULT>();
                yield return Of<MSGC2S_GODRAGE_RANKUP>();
                yield return Of<MSGC2S_GODRAGE_FRAGMENTCOMPOSE>();
            }
        }

        private static T New<T>()
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        private static void SendFragments(Client c, uint index)
        {
            MSGS2C_GODRAGE_FRAGMENTCOUNT_UPDATE f = New<MSGS2C_GODRAGE_FRAGMENTCOUNT_UPDATE>();
            f.fragmentid = index;
            f.count = c.Role.GodRage.Fragments.GetValueOrDefault(index);
            c.Send(f);
        }

        private static void SendStar(Client c, uint index)
        {
            MSGS2C_GODRAGE_RANKUP r = new MSGS2C_GODRAGE_RANKUP();
            r.rageid = index;
            r.starlv = c.Role.GodRage.Stars[index];
            c.Send(r);
        }

        private static void SendDefault(Client c)
        {
            MSGS2C_GODRAGE_SETDEFAULT d = new MSGS2C_GODRAGE_SETDEFAULT();
            d.rageindex = c.Role.GodRage.Default;
            c.Send(d);
        }

        /// <summary>
        /// The player data has no god-rage record the client reads (Player.DeserializeShenMoData has no
        /// record type), so the state goes with the replies' own messages while the map loads: the
        /// fragments, each activated avatar and its stars, the avatar that fights.
        /// </summary>
        public override void Entered(Client c)
        {
            GodRageRecord g = c.Role.GodRage;
            foreach (uint index in g.Fragments.Keys)
                SendFragments(c, index);
            foreach (uint index in g.Stars.Keys)
            {
                MSGS2C_GODRAGE_ACTIVATION a = New<MSGS2C_GODRAGE_ACTIVATION>();
                a.rageindex = index;
                c.Send(a);
                SendStar(c, index);
            }
            if (g.Default != 0)
                SendDefault(c);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: SetDefault(c, MySerializer.Deserialize<MSGC2S_GODRAGE_SETDEFAULT>(body).nGodRageID); break;
                case 2: StarUp(c, MySerializer.Deserialize<MSGC2S_GODRAGE_RANKUP>(body).nGodRageID); break;
                case 4: Activate(c, MySerializer.Deserialize<MSGC2S_GODRAGE_FRAGMENTCOMPOSE>(body).nGodRageIndex); break;
            }
        }

        private static XElement Row(Client c, uint index)
        {
            return c.Tables.Row("godrage", "GodRage", "Index", index);
        }

        /// <summary>NeedFragments of the avatar's fragments make it (as UIDeityDemon checks): 20/96 type 4 {index, fragments left}, type 3 {index}.</summary>
        private void Activate(Client c, uint index)
        {
            XElement row = Row(c, index);
            GodRageRecord g = c.Role.GodRage;
            uint need = row == null ? 0 : (uint)Tables.Int(row, "NeedFragments");
            if (row == null || g.Stars.ContainsKey(index) || g.Fragments.GetValueOrDefault(index) < need)
            {
                Log.Info(c.Name, "god-rage " + index + " activation refused");
                return;
            }
            g.Fragments[index] -= need;
            g.Stars[index] = 0;
            c.Save();
            SendFragments(c, index);
            MSGS2C_GODRAGE_ACTIVATION a = New<MSGS2C_GODRAGE_ACTIVATION>();
            a.rageindex = index;
            c.Send(a);
            Log.Info(c.Name, "god-rage " + index + " activated for " + need + " fragments");
        }

        /// <summary>
        /// One star up to MaxStarLv for the star's NeedGold in gold and NeedLilian in experience (as
        /// UIDeityDemon checks); the blessing points are not kept (every star up succeeds). 20/96 type 2
        /// {index, star, 0}.
        /// </summary>
        private void StarUp(Client c, uint index)
        {
            XElement row = Row(c, index);
            GodRageRecord g = c.Role.GodRage;
            int star = g.Stars.GetValueOrDefault(index);
            XElement lv = Tables.Child(row, "SLevel", "level", star);
            uint gold = lv == null ? 0 : (uint)Tables.Int(lv, "NeedGold");
            uint exp = lv == null ? 0 : (uint)Tables.Int(lv, "NeedLilian");
            if (lv == null || !g.Stars.ContainsKey(index) || star >= Tables.Int(row, "MaxStarLv")
                || c.Role.Gold < gold || Wallet.Have(c.Role, EMoneyList.EML_LILIAN) < exp)
            {
                Log.Info(c.Name, "god-rage " + index + " star up refused");
                return;
            }
            Wallet.Pay(c, EMoneyList.EML_GOLD, gold);
            Wallet.Pay(c, EMoneyList.EML_LILIAN, exp);
            g.Stars[index] = star + 1;
            c.Save();
            SendStar(c, index);
            Log.Info(c.Name, "god-rage " + index + " to star " + (star + 1) + " for " + gold + " gold and " + exp + " experience");
        }

        /// <summary>An activated avatar becomes the one that fights: 20/96 type 1 {index}.</summary>
        private void SetDefault(Client c, uint index)
        {
            if (!c.Role.GodRage.Stars.ContainsKey(index))
            {
                Log.Info(c.Name, "god-rage " + index + " to fight refused");
                return;
            }
            c.Role.GodRage.Default = index;
            c.Save();
            SendDefault(c);
            Log.Info(c.Name, "god-rage " + index + " fights");
        }
    }
}
