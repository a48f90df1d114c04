using UnityEngine;
//说明： 物品tip类

public class UIGTip : UIWindow
{
    /// <summary>
    /// All behaviour comes from UIWindow; this type only gives the goods tooltip its own class.
    /// </summary>
    public UIGTip()
    {

    }
}
