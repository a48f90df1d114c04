/*
 * One selectable rune slot in the decomposition view. It shows the rune through a child Item_Good,
 * with a check mark while the rune's ID is in the static UIYsSkill_FenJie.CurrChoseFjYsRune
 * collection. Selection state lives in that shared collection, not in the slot: clicks toggle
 * membership, and UpdateChoiceState brings the mark back in line after the collection changes
 * elsewhere.
 */
using UnityEngine;

public class Item_YsFJGoods : MonoBehaviour
{
    Item_Good goods;
    GameObject Gou;
    bool bInit = false;
    uint GoodID = 0;
    // Use this for initialization
    void InitComponent()
    {
        if (bInit)
        { return; }
        bInit = true;
        goods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        Gou = transform.FindChild("objGou").gameObject;
        Gou.SetActive(false);
    }

    public void Init(GoodsPosType iType, bool bClick = true)
    {
        InitComponent();
        goods.Init(iType, bClick);
    }

    public void Show(PlayerYsRuneInfo thGoods)
    {
        InitComponent();
        GoodID = thGoods.RuneID;

        goods.SetData(thGoods.GetThisGoodsData(), 0L);
        goods.SetYsFuShiGoodsData(thGoods.GetThisGoodsData());
        UpdateChoiceState();
    }

    public void UpdateChoiceState()
    {
        InitComponent();
        Gou.SetActive(UIYsSkill_FenJie.CurrChoseFjYsRune.Contains(GoodID));
    }

    public void OnClickUpdata()
    {
        InitComponent();
        // GoodID 0 marks an empty slot, so clicks on it change nothing.
        if (GoodID != 0)
        {
            if(UIYsSkill_FenJie.CurrChoseFjYsRune.Contains(GoodID))
            {
                UIYsSkill_FenJie.CurrChoseFjYsRune.Remove(GoodID);
            }
            else
            {
                UIYsSkill_FenJie.CurrChoseFjYsRune.Add(GoodID);
            }
            // The mark is read back from the collection after the toggle, so it shows the result
            // rather than the previous state.
            Gou.SetActive(UIYsSkill_FenJie.CurrChoseFjYsRune.Contains(GoodID));
        }
    }

    public void ShowEmpty()
    {
        InitComponent();
        GoodID = 0;
        Gou.SetActive(false);
        goods.ShowEmpty();
    }
}
