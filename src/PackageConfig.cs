using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The bag unlock table (MiscConfig's PackgeInfo): the goods that open bag slots (stuffid), how
/// many of them each slot costs, and the VIP levels that open more slots.
/// </summary>
[System.Serializable]
public class PackageConfig
{
    [XmlAttribute("stuffid")]
    public int stuffid;

    [XmlElement("Cost")]
    public List<PackageCostInfo> costs = new List<PackageCostInfo>();

    [XmlElement("VipUnlock")]
    public List<PackageVipInfo> vips = new List<PackageVipInfo>();

    /// <summary>
    /// The goods needed to open the slots after nowMax up to clickPos (slots count from 1), each
    /// slot costing the num of the range that holds it; a slot in no range costs nothing.
    /// </summary>
    public int GetCost(PackageTYPE pt, int nowMax, int clickPos)
    {
        int cost = 0;
        for (int pos = nowMax + 1; pos <= clickPos; pos++)
        {
            for (int i = 0; i < costs.Count; i++)
            {
                if (costs[i].type == pt && costs[i].minPos <= pos && pos <= costs[i].maxPos)
                {
                    cost += costs[i].num;
                    break;
                }
            }
        }
        return cost;
    }

    /// <summary>
    /// The lowest VIP step above the main player's VIP level for this bag, or null when none is left.
    /// </summary>
    public PackageVipInfo GetNextVip(PackageTYPE pt)
    {
        PackageVipInfo next = null;
        for (int i = 0; i < vips.Count; i++)
        {
            if (vips[i].type == pt && vips[i].level > MyVip.VipRealLV && (next == null || vips[i].level < next.level))
            {
                next = vips[i];
            }
        }
        return next;
    }
}

/// <summary>
/// The goods each slot from minPos to maxPos (both included) of one bag costs to open.
/// </summary>
[System.Serializable]
public class PackageCostInfo
{
    [XmlAttribute("type")]
    public PackageTYPE type;

    [XmlAttribute("minPos")]
    public int minPos;

    [XmlAttribute("maxPos")]
    public int maxPos;

    [XmlAttribute("num")]
    public int num;
}
