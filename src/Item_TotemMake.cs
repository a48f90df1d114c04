/*
 * Shows one material requirement slot and answers whether it is met. ShowLock, SetTotemShow and
 * SetCurrencyShow each choose what is drawn and set isEnough and the goods indexes used for
 * shortage tips: ShowLock counts as met, SetTotemShow is met only for a positive runeID, and
 * SetCurrencyShow is met when the balance covers the cost. GetIsEnough returns that flag and, when
 * it is false, raises a tip for each positive index.
 */
using UnityEngine;

public class Item_TotemMake : MonoBehaviour
{
    private UILabel labName;
    private GameObject objLock;
    private Item_Good itemGood;
    private UILabel labNum;
    private int curTotemRuneID;
    private bool bInit;
    private bool isEnough;

    private int NeedGoodIndex;
    private string strNoMolName;
    private int NeedMolGoodIndex;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labName = transform.FindChild("LabGName").GetComponent<UILabel>();
        objLock = transform.FindChild("Lock").gameObject;
        labNum = transform.FindChild("LabGNum").GetComponent<UILabel>();
        itemGood = transform.FindChild("ItemMyGood").GetComponent<Item_Good>();
    }

    //获取此时现实的物品的材料是否足够
    public bool GetIsEnough()
    {
        // The plain tip uses NeedGoodIndex from SetCurrencyShow; the second uses NeedMolGoodIndex
        // and the rune name kept by SetTotemShow. Each mode zeroes the index it does not use.
        if (!isEnough)
        {
            if (NeedGoodIndex > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NeedGoodIndex, 0, null);
            }
            if (NeedMolGoodIndex > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(NeedMolGoodIndex,0, string.Format(UnitySingleton<DataManager>.Instance.GetString(160100), strNoMolName));
            }
        }

        return isEnough;
    }
    public void ShowLock()
    {
        InitComponent();
        curTotemRuneID = 0;
        isEnough = true;
        objLock.SetActive(true);
        NeedMolGoodIndex = 0;
        NeedGoodIndex = 0;
        labName.text = string.Empty;
        labNum.text = string.Empty;
        itemGood.ShowEmpty(null);
    }

    public void SetTotemShow(int totemIndex,int TotemLv, int runeID, bool NeedRune)
    {
        InitComponent();
        curTotemRuneID = runeID;
        NeedGoodIndex = 0;

        objLock.SetActive(false);
        TotemRuneInfo tri = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(totemIndex);
        if (tri != null)
        {
            NeedMolGoodIndex = tri.NoTotemTipIndex;
            strNoMolName = tri.GetNameWithQuality();
            labName.text = tri.GetNameWithQuality();
            itemGood.ShowEmpty(tri.iconName);
            // The level suffix appears once a rune is present or the level is positive; with
            // runeID 0 and level 0 only the name shows.
            if (runeID > 0 || TotemLv > 0)
                labName.text += (" Lv."+TotemLv);

            if (NeedRune)
            {
                RuneLevelInfo rI = tri.GetRuneLevelInfo(TotemLv);
                if (rI != null)
                {
                    string _pro = string.Empty;
                    for (int pI = 0; pI < rI.proList.Count; ++pI)
                    {
                        if (!string.IsNullOrEmpty(_pro))
                            _pro += "\n";
                        _pro += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(rI.proList[pI].Type, rI.proList[pI].Value);
                    }

                    labName.text += "\n" + _pro;
                }
            }
        }

        if (!NeedRune)
            labNum.text = string.Empty;
        else
            labNum.text = runeID != 0 ? "1/1" : "[ff0000]0[-]/1";
        isEnough = runeID > 0;
        gameObject.SetActive(true);
        //总数量不符合显示右下角红色数量,1/1符石  0/1普通、高级、终极
    }

    public void SetCurrencyShow(TotemCurrency mc)
    {
        InitComponent();

        curTotemRuneID = 0;
        NeedMolGoodIndex = 0;
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex(mc.CostType));
        // Without a goods entry the method stops here, leaving labels, isEnough, NeedGoodIndex and
        // visibility as they were.
        if (gd == null)
        {
            if (LOG.LogError)
                Debug.LogError("策划没有配置货币 " + mc.CostType + " 的物品显示");
            return;
        }
        itemGood.SetData(gd, 0L, false);
        labName.text = gd.GetName(true);
        uint hasV = GameCurrency.GetCurrency((EMoneyList)mc.CostType);
        NeedGoodIndex = gd.GoodIndex;
        // The shortage test and the red count below use the same comparison, so red text always
        // goes with isEnough being false.
        isEnough = hasV >= mc.CostValue;
        // With 30 owned and a cost of 50 the text is [ff0000]30[-]/50; with 60 owned it is 60/50.
        labNum.text = mc.CostValue > hasV ? "[ff0000]" + hasV + "[-]/" + mc.CostValue : hasV + "/" + mc.CostValue;
        gameObject.SetActive(true);
    }
}
