// Stand-in for the game's server: the treasure draw (MSGC2S_MISC_LOTTERY, 21/77 type 23) and its record (type 45).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A draw kept on the role: when, which board, the prize's quality, name text and count.</summary>
    public class LotteryDraw
    {
        public uint Time { get; set; }
        public int Board { get; set; }
        public int Quality { get; set; }
        public int NameIndex { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// Lottery. A draw of a board of the client's lottery table (its Type; one draw, or ten with
    /// consflag 1) takes CostGoodsNum (CostGoodsTenNum) of the CostGoodsIndex goods from the bag, the
    /// lacking ones paid at OneGoodsEqualGem gems each (as UILottery.CheckCost counts them), and gives
    /// for each draw one of the board's prizes (List rows), picked at random with equal chances: the
    /// client's table gives no weights. The prizes go to the bag and the role's record
    /// (RoleRecord.LotteryLog); the answer is MSGS2C_MISC_LOTTERY (20/77 type 21) {type, the role's
    /// lottery points (EML_LOTTERY), 0 lucky value and sigils (the server keeps none), the prizes'
    /// positions, goods and counts}. The record (type 45) is answered with MSGS2C_MISC_LOTTERY_LOG
    /// (type 22): each draw's time, board, prize quality (its goods row's), name text and count.
    /// </summary>
    public class Lottery : GameSystem
    {
        private static readonly Random random = new Random();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MISC_LOTTERY>();
                yield return Of<MSGC2S_MISC_LOTTERY_RECORD>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_MISC_LOTTERY_RECORD>())
            {
                MSGS2C_MISC_LOTTERY_LOG log = new MSGS2C_MISC_LOTTERY_LOG();
                log.data = c.Role.LotteryLog.Select(d => new LotteryRecord { lottime = d.Time, lottype = d.Board, qualityid = d.Quality, nameindex = d.NameIndex, count = d.Count }).ToArray();
                log.num = log.data.Length;
                c.Send(log);
                Log.Info(c.Name, "lottery record: " + log.num + " draws");
                return;
            }
            MSGC2S_MISC_LOTTERY m = MySerializer.Deserialize<MSGC2S_MISC_LOTTERY>(body);
            XElement board = c.Tables.Row("lottery", "NewBase", "Type", m.type);
            List<XElement> prizes = board == null ? new List<XElement>() : board.Elements("List").ToList();
            XElement cost = board == null ? null : Bag.RowByIndex(c, Tables.Int(board, "CostGoodsIndex"));
            if (prizes.Count == 0 || cost == null)
            {
                Log.Info(c.Name, "lottery " + m.type + ": no such board");
                return;
            }
            int draws = m.consflag == 0 ? 1 : 10;
            string ticket = (string)cost.Attribute("OrigName");
            int need = Tables.Int(board, m.consflag == 0 ? "CostGoodsNum" : "CostGoodsTenNum");
            int have = Math.Min(need, c.Role.Items.Where(i => i.Name == ticket).Sum(i => i.Amount));
            uint gems = (uint)((need - have) * Tables.Int(board, "OneGoodsEqualGem"));
            if (Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 || !Wallet.Pay(c, EMoneyList.EML_GEM, gems))
            {
                if (c.Role.Gem < gems)
                    Notice.Tip(c, Notice.NoGems, TIPS_TYPE._System);
                else
                    Notice.Tip(c, Notice.BagFull, TIPS_TYPE._System);
                Log.Info(c.Name, "lottery " + m.type + ": " + have + "/" + need + " " + ticket + ", " + gems + " gems lacking (has " + c.Role.Gem + ") or a full bag");
                return;
            }
            Bag.TakeByName(c, ticket, have);
            MSGS2C_MISC_LOTTERY answer = new MSGS2C_MISC_LOTTERY();
            answer.ntype = m.type;
            answer.nCredit = (int)Wallet.Have(c.Role, EMoneyList.EML_LOTTERY);
            answer.data = Enumerable.Range(0, draws).Select(i => prizes[random.Next(prizes.Count)]).Select(p => new LotteryReward_S2C
            {
                nPosition = Tables.Int(p, "Position"),
                nGoodsIndex = Tables.Int(p, "GoodIndex"),
                nCount = Tables.Int(p, "Count"),
            }).ToArray();
            answer.num = answer.data.Length;
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            foreach (LotteryReward_S2C prize in answer.data)
            {
                XElement row = Bag.RowByIndex(c, prize.nGoodsIndex) ?? new XElement("none");
                if (row.Attribute("OrigName") != null)
                    Bag.Give(c, (string)row.Attribute("OrigName"), prize.nCount);
                c.Role.LotteryLog.Add(new LotteryDraw
                {
                    Time = now,
                    Board = m.type,
                    Quality = Tables.Int(row, "Quality"),
                    NameIndex = Tables.Int(prizes.First(p => Tables.Int(p, "Position") == prize.nPosition), "NameIndex"),
                    Count = prize.nCount,
                });
            }
            c.Save();
            c.Send(answer);
            Log.Info(c.Name, "lottery " + m.type + " x" + draws + " for " + have + " " + ticket + " and " + gems + " gems: " + string.Join(", ", answer.data.Select(p => p.nCount + " x goods " + p.nGoodsIndex + " (place " + p.nPosition + ")")));
        }
    }
}
