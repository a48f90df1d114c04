/*
 * Holds recharge-activity data (start and end time, recharge text, entries) beside an empty
 * auto-fight window type.
 */
using System.Collections.Generic;

public class AccumulateActiveInfo
{
    public uint nStartTime;
    public uint nEndTime;
    public string strRechargeNum;
    public List<AccumulateInfo> actives;

    /// <summary>
    /// Defaults leave the list non-null, so entries can be added at once.
    /// </summary>
    public AccumulateActiveInfo()
    {
        nStartTime = 0;
        nEndTime = 0;
        strRechargeNum = string.Empty;
        actives = new List<AccumulateInfo>();
    }

    public void Clear()
    {
    }
}

public class UIAutoFight : UIWindow
{

}
