using System.Collections.Generic;

/// <summary>
/// One task of the open-server revelry, as the server sends it: its type, the count done, the
/// count a day allows and the points each gives.
/// </summary>
public class ActiveServerList
{
    public int type;
    public int nCurCount;
    public int nDayCount;
    public int nPerPoint;
}

/// <summary>
/// One reward of the open-server revelry: the points it needs, whether it was taken (1) and the
/// goods it gives (always five entries).
/// </summary>
public class RewardServerList
{
    public int nTargetPoint;
    public int isGet;
    public List<ServerShowGood> serverGoods = new List<ServerShowGood>();
}
