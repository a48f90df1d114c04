// Stand-in for the game's server: the monster card album (图鉴, 21/134): the cards a role holds, their levels, the card exchange, from the client's pokedex table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>One album card of a role: the cards of it held and its level (0: not activated yet).</summary>
    public class CardRecord
    {
        public uint Id { get; set; }
        public int Have { get; set; }
        public uint Level { get; set; }
    }

    public class TuJian : GameSystem
    {
        /// <summary>Nothing in the pokedex table limits an exchange: -1 is the client's "no limit" (UITJ_DH).</summary>
        private const int NoLimit = -1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_POKEDEX_LEVELUP>();
                yield return Of<MSGC2S_POKEDEX_BUY>();
                yield return Of<MSGC2S_POKEDEX_BUY_OPEN>();
            }
        }

        /// <summary>ECB_POKEDEX as Player.DeserializePokedex reads it: the cards (with their table quality), then the stages per quality (none kept).</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt((uint)role.Cards.Count);
            foreach (CardRecord card in role.Cards)
            {
                w.UInt(card.Id);
                XElement row = tables.Row("pokedex", "PokedexInfo", "index", card.Id);
                w.Int(row == null ? 0 : Tables.Int(row, "Quality"));
                w.Int(card.Have);
                w.UInt(card.Level);
            }
            w.UInt(0);
            yield return (ECBINARYDATAWITHCLIENT.ECB_POKEDEX, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: LevelUp(c, MySerializer.Deserialize<MSGC2S_POKEDEX_LEVELUP>(body).id); break;
                case 2: Buy(c, MySerializer.Deserialize<MSGC2S_POKEDEX_BUY>(body)); break;
                case 4: Open(c); break;
            }
        }

        private static XElement CardRow(Client c, uint id)
        {
            return c.Tables.Row("pokedex", "PokedexInfo", "index", id);
        }

        private static void SendCard(Client c, CardRecord card)
        {
            MSGS2C_POKEDEX_LEVELUP m = new MSGS2C_POKEDEX_LEVELUP();
            m.id = card.Id;
            m.nLevel = card.Level;
            m.nRemainCount = card.Have;
            c.Send(m);
        }

        /// <summary>
        /// Activates (level 0) or levels up a card for the cards its Level row's UpCost asks
        /// (PokedexInfo.GetNextLvCountByLv, as the album's button checks), below MaxLevel.
        /// </summary>
        private void LevelUp(Client c, uint id)
        {
            CardRecord card = c.Role.Cards.FirstOrDefault(x => x.Id == id);
            XElement row = CardRow(c, id);
            XElement level = card == null ? null : Tables.Child(row, "Level", "lv", card.Level);
            int cost = level == null ? 0 : Tables.Int(level, "UpCost");
            if (level == null || card.Level >= Tables.Int(row, "MaxLevel") || card.Have < cost)
            {
                Log.Info(c.Name, "card " + id + " level up refused");
                return;
            }
            card.Have -= cost;
            card.Level++;
            c.Save();
            SendCard(c, card);
            Log.Info(c.Name, "card " + id + " to level " + card.Level + " for " + cost + " card(s), " + card.Have + " left");
        }

        /// <summary>The exchange list: every card with a BuyCost, without a limit.</summary>
        private void Open(Client c)
        {
            MSGS2C_POKEDEX_BUY_OPEN m = new MSGS2C_POKEDEX_BUY_OPEN();
            m.data = c.Tables.Rows("pokedex", "PokedexInfo").Where(e => Tables.Int(e, "BuyCost") > 0)
                .Select(e => new Pokedex_BuyInfo { id = (uint)Tables.Int(e, "index"), dwLimitType = (byte)Tables.Int(e, "LimitType"), nAmountLimit = NoLimit }).ToArray();
            m.num = m.data.Length;
            c.Send(m);
        }

        /// <summary>Cards for BuyCost each in album coins (ECOIN_POKEDEX, as UITJ_DH checks); they go to the card's count in the album.</summary>
        private void Buy(Client c, MSGC2S_POKEDEX_BUY m)
        {
            XElement row = CardRow(c, m.id);
            int price = row == null ? 0 : Tables.Int(row, "BuyCost");
            if (price <= 0 || m.nCount <= 0 || !Wallet.Pay(c, EMoneyList.ECOIN_POKEDEX, (uint)(price * m.nCount)))
            {
                Log.Info(c.Name, "card exchange " + m.id + " x" + m.nCount + " refused");
                return;
            }
            CardRecord card = c.Role.Cards.FirstOrDefault(x => x.Id == m.id);
            if (card == null)
            {
                card = new CardRecord { Id = m.id };
                c.Role.Cards.Add(card);
            }
            card.Have += m.nCount;
            c.Save();
            SendCard(c, card);
            MSGS2C_POKEDEX_BUY r = new MSGS2C_POKEDEX_BUY();
            r.id = m.id;
            r.nAmountLimit = NoLimit;
            c.Send(r);
            Log.Info(c.Name, "card " + m.id + " x" + m.nCount + " for " + price * m.nCount + " album coins; " + card.Have + " held");
        }
    }
}
