/*
 * Receives a league ranking and builds a sorted copy: once num and data are filled, DisposData
 * appends every data entry to twsi and sorts twsi with SortList, by nFlag ascending and then by
 * nRank ascending, leaving data in its received order.
 */
using System;
using System.Collections.Generic;

public class MSGS2C_NEWFVF_LEAGUEINFO : MSGS2C_NEWFVF
{
    [Member(0)]
    public byte type;
    /// <summary>
    /// 前20名
    /// </summary>
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public TradeWarServerInfo[] data;

    // 排序之前 理论逻辑排序
    public List<TradeWarServerInfo> twsi = new List<TradeWarServerInfo>();

    public MSGS2C_NEWFVF_LEAGUEINFO()
        : base((byte)NEWFVFSType.s2c_UpdateLeagueInfo)
    {
        num = 0;
        type = 0;
    }

    /// <summary>
    /// 处理数据
    /// </summary>
    public void DisposData()
    {
        if (null == data) return;

        for (int i = 0; i < data.Length; i++)
        {
            twsi.Add(data[i]);
        }

        twsi.Sort(SortList);
    }

    /// <summary>
    /// 排序处理函数
    /// </summary>
    /// <param name="twA"></param>
    /// <param name="twB"></param>
    /// <returns></returns>
    private int SortList(TradeWarServerInfo twA, TradeWarServerInfo twB)
    {
        if (twA.nFlag < twB.nFlag)
        {
            return -1;
        }
        else if (twA.nFlag == twB.nFlag)
        {
            // Equal nRank returns 1, never 0; for nFlag 1 rank 3 versus nFlag 1 rank 5 it returns
            // -1, so rank 3 comes first.
            return (twA.nRank >= twB.nRank) ? 1 : -1;
        }

        return 1;
    }
}

public class TradeWarServerInfo
{
    [Member(0)]
    public int nFlag;
    [Member(1)]
    public int nRank;
    [Member(2, 32)]
    public string szFamilyName;
    [Member(3)]
    public byte winflag;
}
