using UnityEngine;

/// <summary>
/// Compose window; every handler below currently does nothing.
/// </summary>
public class UICompose : UIWindow {
    /// <summary>
    /// 从背包中拖入物品
    /// </summary>
    public void PutInGoods(Goods goods, int item_Index) {
		
    }

    /// <summary>
    /// 从transform中拖出物品
    /// </summary>
    public void PutOutGoods(int item_Index) {
		
    }

    /// <summary>
    /// 进行中页面切换会合成页面
    /// </summary>
    public void PageChange() {
		
    }

    public void UpDataUI() {
		
    }
}
