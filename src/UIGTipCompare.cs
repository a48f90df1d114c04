/*
 * Fills a comparison tooltip for one Goods item. ShowTip looks up the item's GoodsData by OrgName
 * and sets the price and currency icon. For equipment it hands off to _ShowEquip, which writes the
 * header labels and pushes the item into each detail section of the table. Child components are
 * found on the first ShowTip through InitComponent and then kept in fields. A null item or an
 * unknown OrgName hides the window rather than showing it half filled.
 */
using UnityEngine;
using System;

public class UIGTipCompare : MonoBehaviour {

    bool bInit = false;
    UITable tabTip;
    UIPanel panelT;
    SpringPanel sPanel;
    
    UILabel labT0, labT1, labT2, labT3, labT5;
    UISprite sprHB;
    UILabel labPrice;

    Item_Good itemGoods;
    Item_GBP itemGBP;
    Item_GJBP itemGJBP;
    Item_GAP itemGAP;
    Item_GXLP itemGXLP;
    Item_GEP itemGEP;
    Item_GIP itemGIP;
    Item_GFP itemGFP;
    Item_GQLP itemGQLP;

    Goods gs;
    GoodsData gd;

    /// <summary>
    /// Runs its lookups only once. The paths are fixed child names under this object, Panel and
    /// Panel/Table, so a renamed child makes FindChild return null and the GetComponent call on it
    /// throw.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        labT0 = this.transform.FindChild("Item_GBase/Lab_T0").GetComponent<UILabel>();
        labT1 = this.transform.FindChild("Item_GBase/Lab_T1").GetComponent<UILabel>();
        labT2 = this.transform.FindChild("Item_GBase/Lab_T2").GetComponent<UILabel>();
        labT3 = this.transform.FindChild("Item_GBase/Lab_T3").GetComponent<UILabel>();
        labT5 = this.transform.FindChild("Item_GBase/Lab_T5").GetComponent<UILabel>();
        itemGoods = this.transform.FindChild("Item_GBase/Item_Goods").GetComponent<Item_Good>();
        labPrice = this.transform.FindChild("Item_GBase/Lab_Price").GetComponent<UILabel>();
        sprHB = this.transform.FindChild("Item_GBase/SprHB").GetComponent<UISprite>();

        panelT = this.transform.FindChild("Panel").GetComponent<UIPanel>();
        sPanel = panelT.GetComponent<SpringPanel>();
        tabTip = this.transform.FindChild("Panel/Table").GetComponent<UITable>();

        itemGBP = tabTip.transform.FindChild("Item_GBaseP").GetComponent<Item_GBP>();
        itemGAP = tabTip.transform.FindChild("Item_GAddP").GetComponent<Item_GAP>();
        itemGXLP = tabTip.transform.FindChild("Item_GXiLianP").GetComponent<Item_GXLP>();
        itemGEP = tabTip.transform.FindChild("Item_GEnchantP").GetComponent<Item_GEP>();
        itemGIP = tabTip.transform.FindChild("Item_GinlayP").GetComponent<Item_GIP>();
        itemGFP = tabTip.transform.FindChild("Item_GForgingP").GetComponent<Item_GFP>();
        itemGQLP = tabTip.transform.FindChild("Item_GQiLingP").GetComponent<Item_GQLP>();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowTip(Goods Good)
    {
        InitComponent();

        if (Good == null)
        {
            if (LOG.LogError)
                Debug.LogError("ERROR: good tips good is null!");
            Hide();
            return;
        }
        gs = Good;
        // The item slot is filled and the window activated before the GoodsData lookup, so a
        // failed lookup below hides a window that had already been shown.
        itemGoods.SetData(Good, 0);
        this.gameObject.SetActive(true);
        GoodsData good_data = UnitySingleton<GoodsManager>.Instance.GetGoods(Good.OrgName);

        if (good_data == null)
        {
            if (LOG.LogError)
                Debug.LogError("not found this :" + Good.OrgName);
            Hide();
            return;
        }
        
        // Resets the scroll panel to its starting position and clip offset. The SpringPanel is
        // disabled so a spring animation still running from the previous tip does not pull the
        // panel off the reset position.
        panelT.transform.localPosition = new Vector3(2f, -341f);
        panelT.clipOffset = new Vector2(0, 0);
        sPanel.enabled = false;
        gd = good_data;
        labPrice.text = good_data.Price.ToString();
        sprHB.spriteName = GameCurrency.GetCurrencyIcon(good_data.PriceType);
        
        // Only equipment shows the detail table. Other goods get blank header labels, so text from
        // an earlier equipment tip does not remain.
        bool isEquip = good_data.Type == GOODS_TYPE.GT_EQUIPMENT;
        tabTip.gameObject.SetActive(isEquip);
        if (isEquip)
            _ShowEquip(good_data);
        else
            labT0.text = labT1.text = labT2.text = labT3.text = labT5.text = string.Empty;
    }

    /// <summary>
    /// Relies on gs having been set by ShowTip. When the upgrade level is above zero the name gets
    /// a bold orange suffix; for example, level 3 appends +3.
    /// </summary>
    void _ShowEquip(GoodsData gdata)
    {
        int upgrade = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        string name = gdata.GetName();

        if (upgrade > 0)
            name += "[b]" + MyColor.SetColor("+" + upgrade, EMyColor.Orange) + "[/b]";

        labT0.text = name;
        labT1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100061), gdata.LevelLimit);
        labT2.text = UnitySingleton<DataManager>.Instance.GetString(100241);
        labT5.text = string.Empty;

        int fight = gs.GetGoodsFightPower();

        labT3.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100063), fight.ToString());

        itemGBP.SetData(gs, gdata.addInfo, gdata.MaxUpgradeLevel > 0, gdata.BaseDescID);
        itemGEP.SetData(gs, gdata.bEnchant == 1);
        // Ornament goods clear the inlay section. Every other equipment passes its inlay flag,
        // slot, step level and star level.
        if (gdata.Type == GOODS_TYPE.GT_ORNAMENT)
            itemGIP.SetData(false, null, 0);
        else
            itemGIP.SetData(gdata.bCanInlay, gs, (int)gdata.EquipPos, gdata.StepLv, gdata.StarLv);
        itemGFP.SetData(gs, gdata.EquipPos);

        // The table is marked for reposition between deactivating and reactivating this object, so
        // its rows are laid out again for the sections just filled.
        this.gameObject.SetActive(false);
        tabTip.repositionNow = true;
        this.gameObject.SetActive(true);
    }
}
