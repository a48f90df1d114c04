/*
 * One entry in a pick list: SetData shows an item through a child Item_SSGoods, and a click puts
 * that item into the slot at UISSHCFuGood.itemPos and sets UISSHeCheng.bHideMe.
 */
using UnityEngine;

public class Item_SSHCgood : MonoBehaviour
{
    private bool bInit;
    private Item_SSGoods goods;
    private SSEquipServer curGd;
    private int pos;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        goods = base.transform.FindChild("ItemSSGoods").GetComponent<Item_SSGoods>();
    }

    public void SetData(SSEquipServer gd)
    {
        Init();
        curGd = gd;
        goods.SetData(gd.EquipID, (int)gd.baseIndex, 0);
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Clearing goods and bInit means a click after Hide skips the put-in but still sets
        // bHideMe, and the next SetData looks the child up again.
        goods = null;
        bInit = false;
        base.gameObject.SetActive(false);
    }


    public void OnClick()
    {
        if (goods != null)
        {
            UISSHeCheng.PutInGoodsByPos(curGd, UISSHCFuGood.itemPos);
        }
        UISSHeCheng.bHideMe = true;
    }
}
