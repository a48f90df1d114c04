using UnityEngine;

/// <summary>
/// Holds the goods flag enum; the MonoBehaviour has no behaviour of its own.
/// </summary>
public class Item_GoodsData : MonoBehaviour
{
    /// <summary>
    /// 限时，稀有，绝版，碎片
    /// </summary>
    public enum EGoodsFlagType
    {
        /// <summary>
        /// Values run 0 to 4 in declaration order, so inserting a member renumbers every later one.
        /// </summary>
        NormalGoods = 0, //普通
        TimeLimitGoods, //限时
        RareGoods,      //稀有
        OutOfPrintGoods,//绝版
        SuiPian,    //碎片
    };
    
    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
