/*
 * Shows one owned equipment item as a selectable row: its icon, its name with a "+level" upgrade
 * suffix, and a selection marker. Clicking the row posts its goods id and equip position into
 * UISagecraft's static fields and sets IsRefreshUI, which that panel acts on. Init caches the
 * child components once, so SetCheck has no effect until SetData has run.
 */
using UnityEngine;

public class Item_JL : MonoBehaviour {
    bool bInit = false;
    Item_Good curEquip;
    UILabel curName;
    GameObject checkThis;
    int curGoodID = 0;
    int equipPos;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        curEquip = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        curName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        checkThis = transform.FindChild("Select").gameObject;
    }

    public void SetData(Goods good)
    {
        Init();
        GoodsData gd = new GoodsData();

        // The id is kept even when the goods lookup fails below, so OnClick and SetCheck still
        // work for the row.
        curGoodID = (int)good.ID;
        gd = UnitySingleton<GoodsManager>.Instance.GetGoods(good.GoodIndex);
        if (gd == null)
            return;
        equipPos = gd.EquipType;

        curEquip.SetData(good);

        curName.text = gd.GetName(true);

        // An upgrade level of 3 turns "Name" into "Name +3"; a level of 0 adds nothing.
        int upLv = good.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        if (upLv > 0)
            curName.text += " +" + upLv.ToString();

        SetCheck(UISagecraft.myEquipID);

        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        // A zero id means SetData never ran. Clicking the item that is already shown does nothing.
        if (curGoodID <= 0)
            return;

        if (curGoodID == UISagecraft.myEquipID)
            return;

        UISagecraft.wantShowEquipID = curGoodID;
        UISagecraft.wantShowItemId = equipPos;
        UISagecraft.IsRefreshUI = true;
    }

    public void SetCheck(int ID)
    {
        if (!bInit)
            return;
        checkThis.SetActive(curGoodID == ID);
    }

    public void Hide(){
        gameObject.SetActive(false);
    }
}
