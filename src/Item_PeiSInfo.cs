/*
 * Drives one ornament slot on screen: an Item_Good child shows the item and a "RedTip" child marks
 * that something can be done with the slot. Show and ShowEmpty set the displayed goods and GIndex.
 * UpDataRedTip decides whether the tip is on from a function-unlock check, the slot position
 * parsed from this GameObject's name and the main player's current item. Each public method calls
 * InitComponent first, so they can be called in any order.
 */
using UnityEngine;

public class Item_PeiSInfo : MonoBehaviour
{
    public uint GIndex;
    private Item_Good goods;
    private GameObject redTip;
    
    /// <summary>
    /// Guards InitComponent so the child lookups run once per instance.
    /// </summary>
    bool bInit = false;
    private void InitComponent()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;

        goods = transform.FindChild("Item_Good").GetComponent<Item_Good>();
        redTip = transform.FindChild("RedTip").gameObject;
    }

    public void Init(GoodsPosType iType, int EquipPos, bool bClick = true)
    {
        InitComponent();
        goods.Init(iType, EquipPos, bClick);
    }

    public void Show(Goods thGoods)
    {
        InitComponent();
        // GIndex must be set before UpDataRedTip, because the tip logic reads it to tell an empty
        // slot from a filled one.
        GIndex = thGoods.ID;
        UpDataRedTip();
        goods.SetData(thGoods, 0, false);
    }

    public void ShowEmpty()
    {
        InitComponent();
        GIndex = 0;
        redTip.SetActive(false);
        goods.ShowEmpty();
    }

    public void UpDataRedTip()
    {
        InitComponent();
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse(87, false) == false)
        {
            redTip.SetActive(false);
            return;
        }

        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // The slot position comes from the object name, so "Item_PeiSInfo_3" gives 3; int.Parse
        // throws if the suffix is not a number.
        int EquipPos = int.Parse(name.Replace("Item_PeiSInfo_",string.Empty));
        // GIndex 0 is the empty-slot state that ShowEmpty sets, and then the tip only tells
        // whether the player has something equippable for this position.
        if (GIndex == 0)
        {
            redTip.SetActive(player.CheckHaveCanEqueByPos((EQUIP_PeiShiPOS)EquipPos));           
        }
        else
        {
            Goods curpei = player.GetPeiShiEquipmentByPos((EQUIP_PeiShiPOS)EquipPos);
            if (curpei == null)
            {
                redTip.SetActive(false);
                return;
            }
            // An item that can take no more exp shows no tip, and the upgrade and step checks
            // below are skipped.
            if (curpei.GetPeiShiExpCanAdd() == 0)
            {
                redTip.SetActive(false);
                return;
            }
            // Upgrade case: the tip is on when the player's "OrnamentUpgradeNum" is below limit 3,
            // the ornament package is not empty and the item's upgrade level is below limit 1.
            if(player.GetIntData("OrnamentUpgradeNum") < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(3)
                && player.PackagePeiS.Count > 0
                && curpei.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1))
            {
                redTip.SetActive(true);
            }
            else
            {
                // Step-up case: needs step below limit 2, a rank-up row for the current step and
                // upgrade level at or above limit 1; then the tip is on only if the player holds
                // enough material, e.g. GoodsCount 5 with 3 held leaves it off.
                PeiSRankUp curpeiup = UnitySingleton<DataManager>.Instance.GetPeiSRankUpInfoByID(curpei.GetStepLV());
                if (curpei.GetStepLV() < UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(2)
                    && curpeiup != null &&curpei.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) >= UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1))
                {
                    redTip.SetActive(player.GetSameGoodsNum(curpeiup.GoodsIndex) >= curpeiup.GoodsCount);
                }
                else
                {
                    redTip.SetActive(false);
                }
            }
        }
    }
}
