/*
 * Fills one lottery slot from a LotteryItem: an optional tag label, an Item_Good icon with its
 * count, and a name string, all resolved through DataManager and GoodsManager. The slot remembers
 * the item's position so callers can find it later through IsThisGoods.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class Item_Lottery : MonoBehaviour
{
    GameObject tagGo;
    UILabel tag_Text;
    UILabel item_Name;
    Item_Good item_Goods;
    bool bInit = false;
    int index = 0;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        tagGo = transform.Find("Tag").gameObject;
        tag_Text = tagGo.GetComponentInChildren<UILabel>();
        item_Goods = transform.Find("Item_Goods").GetComponent<Item_Good>();
        item_Name = transform.Find("Item_Name").GetComponent<UILabel>();
    }

    public void SetData(LotteryItem item)
    {
        Init();
        // A tag index of zero or below means no tag, so the tag object is hidden.
        if (item.tag > 0)
        {
            tag_Text.text = UnitySingleton<DataManager>.Instance.GetString(item.tag);
            tagGo.SetActive(true);
        }
        else
        {
            tagGo.SetActive(false);
        }


        // Items with no goods index but a repository take their goods from the totem repository,
        // keyed by the main player's m_ThousandOverLayer with 0 read as 1; e.g. a value of 0 or 1
        // looks up entry 1, and a value of 3 looks up entry 3.
        if (item.goodsIndex == 0 && item.repository != 0)
        {
            int index = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer;
            int goodsIndex = UnitySingleton<DataManager>.Instance.GetTotemRepositoryItem(item.repository, index == 0 ? 1 : index);
            item_Goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goodsIndex), item.count);
        }
        else
        {
            item_Goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(item.goodsIndex), item.count);
        }
        item_Name.text = UnitySingleton<DataManager>.Instance.GetString(item.nameIndex);
        index = item.position;
    }

    public bool IsThisGoods(int index)
    {
        return this.index == index;
    }
}
