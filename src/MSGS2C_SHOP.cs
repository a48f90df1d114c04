/// <summary>
/// Shop and activity-shop replies that derive straight from MSGS2C_BASEMSG. Each passes a MALLResID
/// or SHOPResID value as its message ID instead of using a separate sub-type field. The shop-open
/// reply carries a tab list and a counted list of ShopGoods. The activity-shop open reply carries
/// three currency types and a counted list of ActiveShopGood, each with one price per currency. Two
/// update messages report a changed buy limit for a single item, named by its index and goods ID.
/// </summary>
public class MSGS2C_SHOPOPEN : MSGS2C_BASEMSG
{
    [Member(0)] public int nShopID;
    [Member(1)] public byte lMainPriceType1;
    [Member(2)] public byte lMainPriceType2;
    [Member(3)] public byte lDefaultContainer;
    [Member(4)] public byte lTableNum;
    /// <summary>
    /// stags gets a size argument of 5 in its attribute, the slot that string fields use for their
    /// length, while goods is instead tied to num by name.
    /// </summary>
    [Member(5, 5, INTERNALTYPE.COMPLEX, "")] public ShopTag[] stags; 
    [Member(6, "goods")]
    public int num;
    [Member(7)] public ShopGoods[] goods;

    /// <summary>
    /// Sets no fields, so every count and ID starts at 0 and both arrays start at null.
    /// </summary>
    public MSGS2C_SHOPOPEN():base((byte)MALLResID.C_SHOP_OPEN)
    {
    }
}
public class ShopTag
{
    [Member(0)] public int nTableID;
    [Member(1)] public int nTableTextID;
    public ShopTag(){}
}
public class ShopGoods
{
    [Member(0)] public int nTableID;		//商品所属类型的ID
    [Member(1)] public byte lIdx;						//商品索引
    [Member(2)] public uint dwGoodsIndex;				//商品链接索引，记录商品的ID或商品包ID
    [Member(3)] public uint buyNum;
    [Member(4)] public byte lPriceType;				//和MSGNOTICE里定义的PRICE_TYPE
    [Member(5)] public uint dwPrice;					//限时商品原始价格
    [Member(6)] public int nNum;			//商品购买限制数量（<0代表不限制）
    [Member(7)] public uint nArenaRank;			//竞技场排名显示控制（0为无限制）
    [Member(8)] public byte TradeShopLevel;		//交易所开启等级显示控制（0为无限制）
    [Member(9)] public byte bBind;			//商品是否绑定（0为非绑定）
    public ShopGoods() { }
};

public class MSGS2C_SHOPSELLRET : MSGS2C_BASEMSG
{
    [Member(0)] public int nState;

    public MSGS2C_SHOPSELLRET():base((byte)MALLResID.C_SHOP_SELL_RET)
    {
        nState = 0;
    }
}


public class MSGS2C_GOODSCANBUYNUMCHANGE : MSGS2C_BASEMSG
{
    [Member(0)] public byte ucIndex;			//商品索引
    [Member(1)] public uint unGoodIndex;		//商品ID
    [Member(2)] public int nGoodsCanBuyNum;	//商品可购数量

    public MSGS2C_GOODSCANBUYNUMCHANGE() : base((byte)MALLResID.C_GOODS_CANBUYNUM_CHANGE)
	{
        unGoodIndex = 0;
        nGoodsCanBuyNum = 0;
	}
}

/// <summary>
/// The medal-exchange and shop-buy replies carry only the base message ID and no body fields.
/// </summary>
public class MSGS2C_MEDALEXCHANGE : MSGS2C_BASEMSG
{
    public MSGS2C_MEDALEXCHANGE() : base((byte)MALLResID.C_POSSESSION_MEDALEXCHANGE)
	{
	}
}
public class MSGS2C_SHOPBUY : MSGS2C_BASEMSG
{
    public MSGS2C_SHOPBUY() : base((byte)MALLResID.C_SHOP_BUY)
	{
	}
}

public class MSGS2C_ACTIVITYSHOPOPEN : MSGS2C_BASEMSG
{
    [Member(0)] public int nACTIVITYID;
    [Member(1)] public uint GoodsPriceType1;	//第一路主货币类型
    [Member(2)] public uint GoodsPriceType2;	//第二路主货币类型
    [Member(3)] public uint GoodsPriceType3;	//第三路主货币类型
    [Member(4)] public uint unstarttime;		//货物出售开始时间
    [Member(5)] public uint unendtime;		//货物出售结束时间
    [Member(6, "goods")]
    public int num;
    [Member(7)] public ActiveShopGood[] goods;
    public MSGS2C_ACTIVITYSHOPOPEN()
        : base((byte)SHOPResID.C_ACTIVITYSHOP_OPEN)
    {
        nACTIVITYID = 0;
        GoodsPriceType1 = 0;
        GoodsPriceType2 = 0;
        GoodsPriceType3 = 0;
        unstarttime = 0;
        unendtime = 0;
        num = 0;
    }
}

public class ActiveShopGood
{
    [Member(0)] public byte lIdx;				//商品索引
    [Member(1)] public uint dwGoodsIndex;		//商品ID
    [Member(2)] public uint dwBaseCount;		//商品数量
    /// <summary>
    /// pricenum1 to pricenum3 line up by number with GoodsPriceType1 to GoodsPriceType3 of the open
    /// reply.
    /// </summary>
    [Member(3)] public int pricenum1;		//主货币类型1价格
    [Member(4)] public int pricenum2;		//主货币类型2价格
    [Member(5)] public int pricenum3;		//主货币类型3价格
    [Member(6)] public int limittype;		//限制类型
    [Member(7)] public int limitnum;		//限数量
    [Member(8)] public byte lBind;				//是否绑定
    public ActiveShopGood() { }
}

public class MSGS2C_ACTIVITYSHOPUPDATE : MSGS2C_BASEMSG
{
    [Member(0)] public int nACTIVITYID;
    [Member(1)] public byte lIdx;				//商品索引
    [Member(2)] public uint dwGoodsIndex;		//商品ID
    [Member(3)] public int limittype;		//限制类型
    [Member(4)] public int limitnum;		//限数量

    /// <summary>
    /// Carries the same limittype and limitnum pair as an ActiveShopGood entry, for the one item
    /// named by lIdx and dwGoodsIndex.
    /// </summary>
    public MSGS2C_ACTIVITYSHOPUPDATE() : base((byte)SHOPResID.C_ACTIVITYSHOP_UPDATE)
    {
        nACTIVITYID = 0;
        lIdx = 0;
        dwGoodsIndex = 0;
        limittype = 0;
        limitnum = 0;   
    }
}
