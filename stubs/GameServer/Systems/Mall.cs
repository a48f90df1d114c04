// Stand-in for the game's server: the gem mall (MSGC2S_MALL, 21/97), answered with MSGS2C_MALL (20/S2C_MALL) as NetManager.OnMall reads it.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The mall. Opening it (type 1) answers MSGS2C_MALL_OPEN with the goods of the server's setup
    /// (Setup/commerce.xml Mall; the client's mall table names only the tabs), each with its place in
    /// the setup as its check code; no purchase limit (-1). Buying (type 2 {src, tab, slot, check
    /// code, count}) takes the now-price times the count (<see cref="Shop.Buy"/>) and answers
    /// MSGS2C_MALL_BUY {1, tab, -1, check code}.
    /// </summary>
    public class Mall : GameSystem
    {
        private const int NoLimit = -1;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MALL_OPEN>();
                yield return Of<MSGC2S_MALL_BUY>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            List<XElement> goods = Shop.Setup("Mall").Elements("Goods").ToList();
            if ((param, type) == Of<MSGC2S_MALL_OPEN>())
            {
                MSGS2C_MALL_OPEN open = new MSGS2C_MALL_OPEN();
                open.data = goods.Select((g, i) => new MallGoods
                {
                    lMallType = (byte)Tables.Int(g, "Type"),
                    lPosIdx = (byte)goods.Take(i).Count(o => Tables.Int(o, "Type") == Tables.Int(g, "Type")),
                    lIdx = (uint)Tables.Int(g, "Goods"),
                    nCount = (uint)Tables.Int(g, "Count"),
                    lPriceType = (byte)Tables.Int(g, "PriceType"),
                    dwOrigPrice = (uint)Tables.Int(g, "Price"),
                    dwNowPrice = (uint)Tables.Int(g, "NowPrice"),
                    dwVipLimit = (byte)Tables.Int(g, "VipLimit"),
                    dwAmountLimit = NoLimit,
                    dwCheckCode = (uint)(i + 1),
                }).ToArray();
                open.num = open.data.Length;
                c.Send(open);
                Log.Info(c.Name, "mall: " + open.num + " goods");
                return;
            }
            MSGC2S_MALL_BUY m = MySerializer.Deserialize<MSGC2S_MALL_BUY>(body);
            XElement g = goods.ElementAtOrDefault(m.dwCheckCode - 1);
            if (g == null || Tables.Int(g, "Type") != m.nMallType || !Shop.Buy(c, g, m.nCount, Tables.Int(g, "NowPrice")))
                return;
            MSGS2C_MALL_BUY bought = new MSGS2C_MALL_BUY();
            bought.nRet = 1;
            bought.lMallType = (byte)m.nMallType;
            bought.dwAmountLimit = NoLimit;
            bought.dwCheckCode = (uint)m.dwCheckCode;
            c.Send(bought);
        }
    }
}
