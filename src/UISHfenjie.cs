/*
 * Shows up to three materials the player holds, with their counts and a total of each count times
 * that entry's exp, and sends a decompose request to the server. Show reloads the material list
 * from DataManager, fills the slots and the total, and activates the panel. _SendMsg relies on the
 * total stored by the last Show call. Other code sets the static IsRefreshUI flag to ask for a
 * redraw, and FixedUpdate carries it out. CheckRed computes the same total without touching any
 * widget and stores the result in the static HaveRedTip.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISHfenjie : MonoBehaviour
{

    /// <summary>
    /// Makes Init run its child lookups only once, however often Show is called.
    /// </summary>
    bool bInit = false;

    /// <summary>
    /// Slot n (1 to 3) comes from the children under "good/obj_CLn"; both arrays share the same
    /// slot index.
    /// </summary>
    UISprite[] uiCaiLiao = new UISprite[3];
    UILabel[] labNums = new UILabel[3];

    UILabel labValue;
    GameObject objRed;

    int index;
    /// <summary>
    /// Total set by Show and read by _SendMsg; it stays 0 until Show has run.
    /// </summary>
    uint allNum;
    public static bool IsRefreshUI = false;
    /// <summary>
    /// Kept from the last Show so ShowGoods can map a clicked slot id to its goods index.
    /// </summary>
    List<SHCaiLiaoInfo> clInfo = new List<SHCaiLiaoInfo>();
    void Init()
    {
        if( bInit )
        {
            return;
        }
        bInit = true;
        labValue = transform.FindChild("Lab_Value").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            uiCaiLiao[i] = transform.FindChild("good/obj_CL" + (i+1)+"/Spr_Icon").GetComponent<UISprite>();
            labNums[i] = transform.FindChild("good/obj_CL" + (i + 1) + "/Lab_Num").GetComponent<UILabel>();
        }
        objRed = transform.FindChild("Btn_OK/Spr_Red").gameObject;
    }

    public static bool HaveRedTip = false;
    /// <summary>
    /// Works like Show but without widgets. Example: counts 4 and 0 with exp 10 and 5 give 4*10 +
    /// 0*5 = 40, so HaveRedTip becomes true.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        List<SHCaiLiaoInfo> clInfo = UnitySingleton<DataManager>.Instance.GetSHFenJieCLInfoByID();
        uint totalExp = 0;
        for (int i = 0; i < clInfo.Count; i++ )
        {
            if (clInfo[i].id <= 3)
            {
                uint tmp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(clInfo[i].gdIndex);
                totalExp += tmp * (uint)clInfo[i].exp;
            }
        }
        if (totalExp > 0)
        {
            HaveRedTip = true;
        }
    }

    public void Show()
    {
        Init();
        // Reloaded on every Show so the counts and total reflect the current bag.
        clInfo = UnitySingleton<DataManager>.Instance.GetSHFenJieCLInfoByID();
        allNum = 0;
        for (int i = 0; i < clInfo.Count; i++)
        {
            if (clInfo[i].id <= 3)
            {
                // The slot is chosen by the entry's position in the list, not by its id.
                uiCaiLiao[i].spriteName = clInfo[i].bookIcon;
                uint value;
                // A zero count shows "0" and adds nothing. A count of 5 with exp 20 adds 100 to
                // the total.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(clInfo[i].gdIndex) == 0)
                {
                    labNums[i].text = 0.ToString();
                }
                else
                {
                    value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(clInfo[i].gdIndex);
                    allNum += value * (uint)clInfo[i].exp;
                    labNums[i].text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(clInfo[i].gdIndex).ToString();
                }
            }
        }
        labValue.text = allNum.ToString();
        gameObject.SetActive(true);
        // The red dot on the OK button follows the same nonzero-total rule as CheckRed.
        objRed.SetActive(allNum != 0);
    }

    public void _Onclick(string name)
    {
        if (name.StartsWith("obj_CL"))
        {
            // "obj_CL2" parses to 2, which ShowGoods compares against entry ids. int.Parse throws
            // if the suffix is not numeric.
            index = int.Parse(name.Replace("obj_CL", string.Empty));
            ShowGoods(index);
        }
        else
        {
            switch (name)
            {
                case "Btn_OK":
                    _SendMsg();
                    break;
                default:
                    break;
            }
        }
    }

    void ShowGoods(int index)
    {
        for (int i = 0; i < clInfo.Count; i++)
        {
            // Every entry whose id matches opens a goods tip.
            if (index == clInfo[i].id)
            {
                UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(clInfo[i].gdIndex), GoodsPosType.OtherDefault, null);
            }
        }
    }

    public void _SendMsg()
    {
        // allNum is unsigned, so this test passes only at 0. In that case the panel shows a system
        // tip instead of sending.
        if (allNum <= 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199971));
            return;
        }
        // No fields of the request are set here.
        MSGC2S_STIGMATA_DUST_DECOMPOSE msg = new MSGC2S_STIGMATA_DUST_DECOMPOSE();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_STIGMATA_DUST_DECOMPOSE>(msg);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Clearing the flag before Show means each request causes exactly one redraw.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            Show();
        }
    }
}
