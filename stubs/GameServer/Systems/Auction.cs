// Stand-in for the game's server: the auction house (MSGC2S_AUCTION, 21/26), answered with MSGS2C_AUCTION (20/26) as NetManager.OnAuctionMsg reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A lot on sale: its item (out of the seller's bag), total price in gems and end (Unix s).</summary>
    public class AuctionLot
    {
        public uint Id { get; set; }
        public uint SellerId { get; set; }
        public ItemRecord Item { get; set; }
        public int Price { get; set; }
        public uint EndTime { get; set; }
    }

    /// <summary>A sale or purchase in a role's auction log.</summary>
    public class AuctionLogRecord
    {
        public bool Bought { get; set; }
        public int GoodsIndex { get; set; }
        public int Count { get; set; }
        public int Gems { get; set; }
        public uint Time { get; set; }
    }

    /// <summary>
    /// The auction house. Its lots are kept in the store (StoreData.Auctions), so they outlast a
    /// restart. Putting an item up (type 2 {item, count, time type, price}) moves it (or count of its
    /// stack) out of the bag into a lot that lasts the setup's hours (Setup/commerce.xml Auction; the
    /// client gives none), up to the AuctionConfig MaxSellGroup lots a role; the list (type 1
    /// {category: the goods table Type, -1 all}) shows the lots still on sale; buying (type 3 {lot,
    /// price}) moves the price in gems from the buyer to the seller (when online, else into the
    /// stored role) and the item into the buyer's bag; a seller may take a lot back (type 4). Each
    /// side's log (type 6) keeps the sale or purchase, sent with how long ago it was (Helper.GetLastTime). No tax is taken.
    /// </summary>
    public class Auction : GameSystem
    {
        private const int LogSold = 0, LogBought = 1;
        /// <summary>MSGS2C_AUCTIONADDLIST.nClear: drop the old list first, and the last part.</summary>
        private const int ClearList = 1, LastPart = 2;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_QUESTAUCTION>();
                yield return Of<MSGC2S_ADDAUCTION>();
                yield return Of<MSGC2S_BIDDINGAUCTION>();
                yield return Of<MSGC2S_CANCELAUCTION>();
                yield return Of<MSGC2S_PERSONALAUCTION>();
                yield return Of<MSGC2S_LOGAUCTION>();
                yield return Of<MSGC2S_PERSONALAUCTIONCOUNT>();
                yield return Of<MSGC2S_REFERAUCTION>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            (byte, int) m = (param, type);
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            if (m == Of<MSGC2S_QUESTAUCTION>())
            {
                int kind = MySerializer.Deserialize<MSGC2S_QUESTAUCTION>(body).nType;
                List<AuctionLot> lots = c.Store.WithAuctions(d => d.Auctions.Where(l => l.EndTime > now && (kind == -1 || Tables.Int(Row(c, l.Item.Name), "Type") == kind)).ToList());
                MSGS2C_AUCTIONADDLIST clear = new MSGS2C_AUCTIONADDLIST();
                clear.nType = kind;
                clear.nClear = ClearList;
                clear.data = new byte[0];
                c.Send(clear);
                MSGS2C_AUCTIONADDLIST list = new MSGS2C_AUCTIONADDLIST();
                list.nType = kind;
                list.nClear = LastPart;
                list.data = Lots(lots, now, true);
                list.num = list.data.Length;
                c.Send(list);
                Log.Info(c.Name, "auction list " + kind + ": " + lots.Count + " lots");
            }
            else if (m == Of<MSGC2S_ADDAUCTION>())
                PutUp(c, MySerializer.Deserialize<MSGC2S_ADDAUCTION>(body), now);
            else if (m == Of<MSGC2S_BIDDINGAUCTION>())
                Buy(c, MySerializer.Deserialize<MSGC2S_BIDDINGAUCTION>(body).Auctionid, now);
            else if (m == Of<MSGC2S_CANCELAUCTION>())
            {
                uint id = MySerializer.Deserialize<MSGC2S_CANCELAUCTION>(body).Auctionid;
                AuctionLot lot = c.Store.WithAuctions(d => Remove(d, l => l.Id == id && l.SellerId == c.Role.CharId));
                if (lot == null || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0)
                {
                    Log.Info(c.Name, "auction " + id + ": not this role's lot or a full bag");
                    return;
                }
                Back(c, lot.Item);
                c.Send(Count(c));
                c.Send(Mine(c, now));
                Log.Info(c.Name, "auction " + id + " taken back: " + lot.Item.Amount + " x " + lot.Item.Name);
            }
            else if (m == Of<MSGC2S_PERSONALAUCTION>())
                c.Send(Mine(c, now));
            else if (m == Of<MSGC2S_LOGAUCTION>())
            {
                int kind = (int)MySerializer.Deserialize<MSGC2S_LOGAUCTION>(body).nType;
                MSGS2C_AUCTIONLOG log = new MSGS2C_AUCTIONLOG();
                log.nType = kind;
                log.data = c.Role.AuctionLog.Where(l => l.Bought == (kind == LogBought)).Select(l => new AuctionLogInfo
                {
                    nGoodIndex = l.GoodsIndex,
                    nGoodCount = l.Count,
                    nCoinNum = l.Gems,
                    nLogTime = now - l.Time,
                }).ToArray();
                log.num = log.data.Length;
                c.Send(log);
            }
            else if (m == Of<MSGC2S_PERSONALAUCTIONCOUNT>())
                c.Send(Count(c));
            else
            {
                int index = (int)MySerializer.Deserialize<MSGC2S_REFERAUCTION>(body).nGoodIndex;
                List<AuctionLot> others = c.Store.WithAuctions(d => d.Auctions.Where(l => l.EndTime > now && l.SellerId != c.Role.CharId && Tables.Int(Row(c, l.Item.Name), "Index") == index).ToList());
                MSGS2C_AUCTIONREFERLIST refer = (MSGS2C_AUCTIONREFERLIST)Activator.CreateInstance(typeof(MSGS2C_AUCTIONREFERLIST), true);
                refer.nGoodeIndex = (uint)index;
                refer.fUnitPrice = others.Count == 0 ? 0 : (float)others.Sum(l => l.Price) / others.Sum(l => l.Item.Amount);
                RecordWriter w = new RecordWriter();
                w.Int(others.Count);
                foreach (AuctionLot l in others)
                {
                    w.Int(l.Price);
                    w.UInt(0);
                    PlayerData.Goods(w, l.Item);
                }
                refer.data = w.ToArray();
                refer.num = refer.data.Length;
                c.Send(refer);
            }
        }

        private static void PutUp(Client c, MSGC2S_ADDAUCTION m, uint now)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Items.FirstOrDefault(i => i.Id == m.nGoodID);
            XElement config = c.Tables.Get("AuctionConfig")?.Element("SellConfig");
            int mine = c.Store.WithAuctions(d => d.Auctions.Count(l => l.SellerId == r.CharId));
            if (item == null || m.nCount <= 0 || m.nCount > item.Amount || m.nPrice <= 0 || config == null || mine >= Tables.Int(config, "MaxSellGroup"))
            {
                Log.Info(c.Name, "put up item " + m.nGoodID + " x" + m.nCount + " for " + m.nPrice + ": refused (" + mine + " lots)");
                return;
            }
            ItemRecord sold = new ItemRecord { Id = item.Id, Name = item.Name, Amount = m.nCount, Addons = item.Addons };
            Bag.Take(c, item, m.nCount);
            uint hours = (uint)Tables.Int(Shop.Setup("Auction").First(), "Hours");
            AuctionLot lot = c.Store.WithAuctions(d =>
            {
                AuctionLot l = new AuctionLot { Id = d.NextAuctionId++, SellerId = r.CharId, Item = sold, Price = m.nPrice, EndTime = now + hours * 3600 };
                d.Auctions.Add(l);
                return l;
            });
            c.Send(new MSGS2C_AUCTIONRET());
            c.Send(Count(c));
            Log.Info(c.Name, "auction " + lot.Id + ": " + sold.Amount + " x " + sold.Name + " put up for " + lot.Price + " gems");
        }

        private static void Buy(Client c, uint id, uint now)
        {
            RoleRecord r = c.Role;
            AuctionLot lot = c.Store.WithAuctions(d => Remove(d, l => l.Id == id && l.EndTime > now && l.SellerId != r.CharId && r.Gem >= l.Price && Bag.FreePos(r.Items, r.BagSize) >= 0));
            if (lot == null)
            {
                Log.Info(c.Name, "auction " + id + ": not on sale, own, too few gems (" + r.Gem + ") or a full bag");
                return;
            }
            Wallet.Pay(c, EMoneyList.EML_GEM, (uint)lot.Price);
            Back(c, lot.Item);
            int index = Tables.Int(Row(c, lot.Item.Name), "Index");
            r.AuctionLog.Add(new AuctionLogRecord { Bought = true, GoodsIndex = index, Count = lot.Item.Amount, Gems = lot.Price, Time = now });
            c.Send(Complete(lot.Id, LogBought));
            Client there = Relation.Online(lot.SellerId);
            RoleRecord seller = there?.Role ?? c.Store.FindRole(s => s.CharId == lot.SellerId);
            seller.AuctionLog.Add(new AuctionLogRecord { GoodsIndex = index, Count = lot.Item.Amount, Gems = lot.Price, Time = now });
            if (there != null)
            {
                Wallet.Gain(there, EMoneyList.EML_GEM, (uint)lot.Price);
                there.Send(Complete(lot.Id, LogSold));
            }
            else
                Wallet.Gain(seller, EMoneyList.EML_GEM, (uint)lot.Price);
            c.Save();
            Log.Info(c.Name, "auction " + lot.Id + ": '" + r.Name + "' bought " + lot.Item.Amount + " x " + lot.Item.Name + " from '" + seller.Name + "' for " + lot.Price + " gems");
        }

        /// <summary>Takes out and returns the first lot that matches, or null.</summary>
        private static AuctionLot Remove(StoreData d, Func<AuctionLot, bool> match)
        {
            AuctionLot lot = d.Auctions.FirstOrDefault(match);
            if (lot != null)
                d.Auctions.Remove(lot);
            return lot;
        }

        /// <summary>A lot's item into the role's bag, as a new item of the role.</summary>
        private static void Back(Client c, ItemRecord item)
        {
            item.Id = Bag.NewId(c.Role);
            Bag.Put(c, item);
            c.Save();
        }

        private static XElement Row(Client c, string name)
        {
            return Bag.Row(c, name) ?? new XElement("none");
        }

        /// <summary>The lots as OnAuctionGoodsList (with the seller) or OnMyAuction reads them: count, then id, price, seconds left, [seller,] 0, goods record.</summary>
        private static byte[] Lots(List<AuctionLot> lots, uint now, bool withSeller)
        {
            RecordWriter w = new RecordWriter();
            w.Int(lots.Count);
            foreach (AuctionLot l in lots)
            {
                w.UInt(l.Id);
                w.Int(l.Price);
                w.UInt(l.EndTime > now ? l.EndTime - now : 0);
                if (withSeller)
                    w.UInt(l.SellerId);
                w.UInt(0);
                PlayerData.Goods(w, l.Item);
            }
            return w.ToArray();
        }

        private static MSGS2C_AUCTIONPERSONALLIST Mine(Client c, uint now)
        {
            MSGS2C_AUCTIONPERSONALLIST mine = new MSGS2C_AUCTIONPERSONALLIST();
            mine.data = Lots(c.Store.WithAuctions(d => d.Auctions.Where(l => l.SellerId == c.Role.CharId).ToList()), now, false);
            mine.num = mine.data.Length;
            return mine;
        }

        private static MSGS2C_AUCTIONPERSONALCOUNT Count(Client c)
        {
            MSGS2C_AUCTIONPERSONALCOUNT count = new MSGS2C_AUCTIONPERSONALCOUNT();
            count.num = c.Store.WithAuctions(d => d.Auctions.Count(l => l.SellerId == c.Role.CharId));
            return count;
        }

        /// <summary>The trade-done message: nType 1 to the seller (a lot sold), 0 to the buyer.</summary>
        private static MSGS2C_AUCTIONCOMPLETE Complete(uint id, int log)
        {
            MSGS2C_AUCTIONCOMPLETE done = (MSGS2C_AUCTIONCOMPLETE)Activator.CreateInstance(typeof(MSGS2C_AUCTIONCOMPLETE), true);
            done.AuctionID = id;
            done.nType = log == LogSold ? 1 : 0;
            return done;
        }
    }
}
