/*
 * Level-fund messages under MSGS2C_MISC, each taking its subtype from MSG2C_MISC_TYPE. The status
 * message receives a private ServerGrandFund array, and DisposeMe copies it into the public
 * serverData list and then drops the array. The invest and reward messages carry only integer
 * fields.
 */
using System.Collections.Generic;

#region 等阶
//全局基金信息
public class MSGS2C_MISC_LVFUND_STATUS : MSGS2C_MISC
{
    [Member(0)]
    public int nLvFundGem;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    private ServerGrandFund[] data;

    public List<ServerGrandFund> serverData = new List<ServerGrandFund>();

    public MSGS2C_MISC_LVFUND_STATUS()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_LVFUND_STATUS)
    {
        num = 0;
    }

    /// <summary>
    /// Clears serverData before copying and sets data to null afterwards, so a second call leaves
    /// serverData empty.
    /// </summary>
    public void DisposeMe()
    {
        serverData.Clear();
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                serverData.Add(data[i]);
            }
        }
        data = null;
    }
};

public class ServerGrandFund
{
    [Member(0)]
    public int level;
    [Member(1)]
    public int coupons;

    public ServerGrandFund()
    {
        level = 0;
        coupons = 0;
    }

    public ServerGrandFund(int Level, int gem)
    {
        level = Level;
        coupons = gem;
    }
}

public class MSGS2C_MISC_INVESTLVFUND : MSGS2C_MISC
{
    [Member(0)]
    public int nGemCost;

    public MSGS2C_MISC_INVESTLVFUND()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_INVESTLVFUND)
    {
        nGemCost = 0;
    }
};

public class MSGS2C_MISC_REWARDLVFUND : MSGS2C_MISC
{
    [Member(0)]
    public int nLevel;
    //这里增加领取返还元宝数
    [Member(1)]
    public int RewardGem;

    public MSGS2C_MISC_REWARDLVFUND()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_REWARDLVFUND)
    {
        nLevel = 0;
    }
};
#endregion
