/*
 * Shows the refining state of the player's equipped wing: name, model, HP and raise-rate ranges, a
 * star bar with a percentage, and the stuff a refine costs. _SetWingRefine computes all of this
 * and sets errorType, which SendRefineMsg reads to either send the evolution request or show a
 * tip. EquipAndShowRefine sends an equip request for a chosen wing and shows it at once.
 * FixedUpdate reloads from the equipped slot whenever the static wingRefineResult is set.
 */
using UnityEngine;

public class UIWingRefine : MonoBehaviour
{
    private UILabel labName;
    private UILabel labPro;
    private UILabel labStar;

    private UILabel labCostName;
    private UILabel labCostNum;

    private UISprite sprStar;

    private Item_Good itemRefineCost;
    private Item_WingRefine itemWR;

    private Item_UIModelShow modelShow;

    private bool bInit = false;

    /// <summary>
    /// Set from outside; FixedUpdate reloads on any positive value and resets it to 0.
    /// </summary>
    public static int wingRefineResult=0;

    private Goods MyEquipWing = null;

    /// <summary>
    /// Set on every fill and read only by SendRefineMsg; a later check overrides an earlier one.
    /// </summary>
    private int errorType = 0;//0 可进阶  1没有装备翅膀 2没有材料 3满级

    /// <summary>
    /// Stuff ID for the missing-goods tip; updated only when errorType becomes 2.
    /// </summary>
    private int needCostID = 0;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labPro = transform.FindChild("LabPro").GetComponent<UILabel>();
        labStar = transform.FindChild("LabStar").GetComponent<UILabel>();
        labCostName = transform.FindChild("LabCostName").GetComponent<UILabel>();
        labCostNum = transform.FindChild("LabCostNum").GetComponent<UILabel>();
        sprStar = transform.FindChild("spr_Star").GetComponent<UISprite>();
        itemWR = transform.FindChild("ItemMyWing").GetComponent<Item_WingRefine>();
        itemRefineCost = transform.FindChild("ItemUPCost").GetComponent<Item_Good>();
        modelShow = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        SetMyWingRefine();
    }

    /// <summary>
    /// Clears labels and the cost item and sets errorType 1, so a refine attempt shows the no-wing
    /// tip.
    /// </summary>
    private void ShowEmptyUI()
    {
        labName.text = string.Empty;
        sprStar.SetDimensions(0, 0);
        labPro.text = string.Empty;
        labStar.text = string.Empty;
        itemRefineCost.ShowEmpty();
        labCostName.text = string.Empty;
        labCostNum.text = string.Empty;
        errorType = 1;

        itemWR.ShowWing(null);
    }

    private void SetMyWingRefine()
    {
        MyEquipWing = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WINGS);
        if (MyEquipWing == null)
        {
            ShowEmptyUI();
        }
        else
        {
            _SetWingRefine();
        }
    }

    /// <summary>
    /// Starts from errorType 0, which the checks below may raise to 2 or 3; it stops early if
    /// GetWingRefineInfo or GetWingCast returns null.
    /// </summary>
    private void _SetWingRefine()
    {
        errorType = 0;
        GoodsData curWingData = UnitySingleton<GoodsManager>.Instance.GetGoods(MyEquipWing.OrgName);
        if (curWingData == null)
        {
            ShowEmptyUI();
            return;
        }
        WingRefineInfo curWingInfo = UnitySingleton<DataManager>.Instance.GetWingRefineInfo(curWingData.GoodIndex);
        if (curWingInfo == null)
            return;
        modelShow.ShowModel(curWingInfo.ModelID, curWingInfo.PosY, curWingInfo.ModelScale, -150, 8);
        labName.text = curWingData.GetName();

        itemWR.ShowWing(MyEquipWing);

        int hpPro = MyEquipWing.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP);
        int raRate = MyEquipWing.GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_RAISERATE);
        // The cast tier is chosen by HP addon plus raise rate scaled by 7447 × 20 / 10000.
        // Example: HP 500 and rate 100 give 500 + (int)(0.01 × 148940) = 500 + 1489 = 1989.
        int addHp = hpPro + (int)((raRate / 10000.0f) * 7447 * 20);

        WingRefineCast curWingCast = curWingInfo.GetWingCast(addHp);
        if (curWingCast == null)
            return;
        string attriShow = string.Empty;
        // Below its maximum each value is shown with the tier's min and max; at or above it a
        // capped line is shown. Raise rate is divided by 100, so 250 shows as 2.5.
        if (hpPro < curWingInfo.MaxHP)
        {
            attriShow += string.Format(UnitySingleton<DataManager>.Instance.GetString(501703), hpPro, curWingCast.MinHp, curWingCast.MaxHp) + "\n";
        }
        else
            attriShow += string.Format(UnitySingleton<DataManager>.Instance.GetString(501708), hpPro) + "\n";

        if (raRate < curWingInfo.MaxRaiseRate)
        {
            attriShow += string.Format(UnitySingleton<DataManager>.Instance.GetString(501704), raRate / 100.0f, curWingCast.MinRaiseRate / 100.0f, curWingCast.MaxRaiseRate / 100.0f);
        }
        else
        {
            attriShow += string.Format(UnitySingleton<DataManager>.Instance.GetString(501709), raRate / 100.0f);
        }
        labPro.text = attriShow;
        
        // Progress weighs current against maximum the same way (HP / 10 plus rate × 7447 × 2 /
        // 10000). The percentage is truncated and each full 20 adds a 35-pixel star, so 67 gives 3
        // stars and a 105-wide sprite; a zero maximum leaves 0.
        float curPro = hpPro / 10.0f + raRate/10000.0f * 7447 * 2;

        float proMax = curWingInfo.MaxHP/10.0f + curWingInfo.MaxRaiseRate/10000.0f*7447 * 2;
        int wingPro = 0;
        if (Mathf.Abs(proMax) > 0.00001f)
        {
            wingPro = (int)(100 * curPro / proMax);
        }
        int i = wingPro / 20;
        sprStar.SetDimensions(35 * i, 33);
        labStar.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501705),wingPro);


        // Cost is shown only when the tier names a stuff; if the player holds fewer than
        // StuffCount, the count turns red and errorType becomes 2 with needCostID set.
        if (curWingCast.StuffID > 0)
        {
           itemRefineCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(curWingCast.StuffID));
           uint hasNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curWingCast.StuffID);
           GoodsData curCostData = UnitySingleton<GoodsManager>.Instance.GetGoods(curWingCast.StuffID);
           if (curCostData != null)
           {
               labCostName.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101418), curCostData.GetName());
               if (hasNum < curWingCast.StuffCount)
               {
                   errorType = 2;
                   needCostID = curWingCast.StuffID;
                   labCostNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101419), "[ff0000]" + hasNum + "[-]/" + curWingCast.StuffCount); 
               }
               else
                   labCostNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101419),  hasNum + "[-]/" + curWingCast.StuffCount); 
           }

        }
        // Counts as full only when both values equal their maxima exactly; this replaces an
        // errorType of 2, so a full wing reports 3 even when stuff is short.
        if (hpPro == curWingInfo.MaxHP && raRate == curWingInfo.MaxRaiseRate)
        {
            errorType = 3;
        }
    }

    /// <summary>
    /// A null goods clears the panel; otherwise the equip request is sent and the panel is filled
    /// from gs at once, without waiting for a reply.
    /// </summary>
    public void EquipAndShowRefine(Goods gs)
    {
        MyEquipWing = gs;

        if (MyEquipWing == null)
        {
            ShowEmptyUI();
        }
        else
        {
            MSGC2S_EQUIP _msg = new MSGC2S_EQUIP();
            _msg.nGoodID = gs.ID;
           _msg.nBackPackPosIndex =  gs.PackegPos;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(_msg));
            _SetWingRefine();
        }
    }

    /// <summary>
    /// Acts on errorType from the last fill: 0 sends the evolution request for the shown wing, 1 to
    /// 3 show a tip.
    /// </summary>
    public void SendRefineMsg()
    {
        switch (errorType)
        {
            case 0:
                MSGC2S_WING_EVOLUTION _msg = new MSGC2S_WING_EVOLUTION();
                _msg.nWingID = MyEquipWing.ID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(_msg));
                break;
            case 1:
                UIManager.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501707));
                break;
            case 2:
                UIManager.Instance.ShowNoGoodTip(needCostID);
                break;
            case 3:
                UIManager.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501729));
                break;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reloading goes through GetEquipment, so the panel shows whatever wing is equipped at that
    /// moment.
    /// </summary>
    void FixedUpdate()
    {
        if (wingRefineResult > 0)
        {
            SetMyWingRefine();
            wingRefineResult = 0;
        }
    }
}
