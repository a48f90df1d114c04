/*
 * Keeps a static selection of the main player's goods IDs chosen as material on the PeiShi add
 * screen, with running totals of the experience value and the constant that they give.
 * AddThisGoods and DeleteThisGoods adjust the totals one item at a time. UpdataDouble flips the
 * double flag and rebuilds both totals from the list, and ClearData resets everything. Each change
 * that reaches the totals raises UIPeiShiAdd.upDataExp while that window is open, so the window
 * redraws.
 */
using UnityEngine;
using System.Collections.Generic;
public class CurrMyPSAddChioceInfo
{
    /// <summary>
    /// Holds each ID at most once, because AddThisGoods ignores an ID that is already present.
    /// </summary>
    public static List<uint> CurrChoiceList = new List<uint>();
    public static int CurrExpValue = 0;
    public static int CurrExpConst = 0;
    /// <summary>
    /// When non-zero, every experience sum uses GetPeiShiTunShiExpYesDob instead of
    /// GetPeiShiTunShiExpNoDob. Additions and removals must use the same setting, so toggling
    /// recomputes the totals instead of adjusting them.
    /// </summary>
    public static int CheckDouble = 0;
    public static void UpdataDouble()
    {
        if (CheckDouble == 0)
        {
            CheckDouble = 1;
        }
        else
        { CheckDouble = 0; }
        // Totals restart at zero and are summed again under the new flag. IDs whose goods can no
        // longer be found stay in the list but add nothing.
        CurrExpValue = 0;
        CurrExpConst = 0;
        for (int i = 0; i < CurrChoiceList.Count; i++)
        {
            Goods gs = PlayerManager.GetMainPlayerGoods(CurrChoiceList[i]);
            if (gs == null)
            {
                continue;
            }
            CurrExpValue = CurrExpValue + (CheckDouble != 0?gs.GetPeiShiTunShiExpYesDob():gs.GetPeiShiTunShiExpNoDob());
            CurrExpConst = CurrExpConst + gs.GetPeiShiExpConst();
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIPeiShiAdd))
        {
            UIPeiShiAdd.upDataExp = true;
        }
    }
    public static void ClearData()
    {
        CurrChoiceList.Clear();
        CurrExpValue = 0;
        CurrExpConst = 0;
        CheckDouble = 0;
    }
    public static bool CheckHaveThisGoods(uint uID)
    {
        return CurrChoiceList.Contains(uID);
    }
    public static void AddThisGoods(uint uID)
    {
        if (CurrChoiceList.Contains(uID))
        {
            return;
        }
        // Capacity is GetPeiShiMaxNum(3) minus the player's OrnamentUpgradeNum value. With a
        // maximum of 6 and 2 used, a fifth pick is refused with a tip.
        if (CurrChoiceList.Count >= (UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(3) - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OrnamentUpgradeNum") ))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532124));
            return;
        }
        int Scoure = 0;
        Goods CurrWantDest = PlayerManager.GetMainPlayerGoods(UIPeiShiAdd.CurrWantAddGoodsID);
        if (CurrWantDest == null)
        {
            return;
        }
        GoodsData CurrWantData = UnitySingleton<GoodsManager>.Instance.GetGoods(CurrWantDest.GoodIndex);
        if (CurrWantData == null)
        {
            return;
        }
        // The overflow test adds the target's current experience to the experience already chosen,
        // before this item counts. A pick is therefore refused only once the existing selection
        // already overflows.
        Scoure = UnitySingleton<DataManager>.Instance.GetPeiSLvOverFlowExp(CurrWantDest.GetQuality(), (int)CurrWantData.OrnamentPos, CurrWantData.StepLv, CurrWantDest.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL),CurrExpValue + CurrWantDest.GetAddValue(EGOODS_ADDON_PRO.EGAP_ORNAMENT_CUREXP));
        if (Scoure > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532130));
            return;
        }
        Goods gs = PlayerManager.GetMainPlayerGoods(uID);
        if (gs == null)
        {
            return;
        }
        CurrExpValue= CurrExpValue + (CheckDouble != 0 ? gs.GetPeiShiTunShiExpYesDob() : gs.GetPeiShiTunShiExpNoDob());
        CurrExpConst = CurrExpConst + gs.GetPeiShiExpConst();
        CurrChoiceList.Add(uID);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIPeiShiAdd))
        {
            UIPeiShiAdd.upDataExp = true;
        }
    }
    public static void DeleteThisGoods(uint uID)
    {
        if (!CurrChoiceList.Contains(uID))
        {
            return;
        }
        Goods gs = PlayerManager.GetMainPlayerGoods(uID);
        if (gs == null)
        {
            return;
        }
        // Subtracting under the current flag mirrors the addition made by AddThisGoods or
        // UpdataDouble, so the totals keep matching a fresh sum.
        CurrExpValue = CurrExpValue - (CheckDouble != 0 ? gs.GetPeiShiTunShiExpYesDob() : gs.GetPeiShiTunShiExpNoDob());
        CurrExpConst = CurrExpConst - gs.GetPeiShiExpConst();
        CurrChoiceList.Remove(uID);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIPeiShiAdd) &&(CurrExpValue>=0))
        {
            UIPeiShiAdd.upDataExp = true;
        }
        
    }
        
}
