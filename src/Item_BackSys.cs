using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Return-player activity data.
/// </summary>
public class _BackSInfo
{
    public struct GoodRI
    {
        public int gindex;
        public ulong rewardNum;
    }
    public int nID;
    public int nActivityID;
    public int remainnormalcount;
    public int remainvipcount;
	public int nGoldPerCost;
	public int nGemPerCost;
	public int nGemVipPerCost;
	public int nGoldGoodsNum;
	public int nGemGoodsNum;
	public List<GoodRI> nGoldgoodList = new List<GoodRI>();
	public List<GoodRI> nGemgoodList = new List<GoodRI>();
    /// <summary>
    /// Returns 1 only when both the normal and VIP remaining counts are zero, and 0 otherwise.
    /// </summary>
    public int nGemState
    {
        get
        {
            if (remainnormalcount ==0 && remainvipcount ==0)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Returns 1 when the normal remaining count is zero; the VIP count is ignored.
    /// </summary>
    public int nGoldState
    {
        get
        {
            if (remainnormalcount ==0)
            {
                return 1;
            }
            return 0;
        }
    }
}

public class Item_ActBack : MonoBehaviour
{
    
}
