/*
 * Shows the cross-server season rank rewards. Show writes the season end date and a participation
 * tip, then copies the current season's rank targets from DataManager in their stored order. It
 * fills six reusable rows of a wrap-content scroll list. OnInitializeItem maps each recycled row
 * to an entry by the absolute value of its real index, the same scheme the honor reward panel
 * uses. When the current season has no data, the panel is hidden instead.
 */
using UnityEngine;
using System.Collections.Generic;
//跨服战-段位奖励
public class UIKfbf_MB : MonoBehaviour
{
    bool bInit = false;
    Item_MBGlory[] Item_MBGlory = new Item_MBGlory[6];
    UILabel labTime;
    UILabel labTip;
    List<KFSeaDanTarget> showList = new List<KFSeaDanTarget>();
    #region UI控件
    UIMyWrapContent uiWrap;
    SpringPanel springP;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    #endregion    

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labTip = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            // Row objects must be named Item_MBGlory1 to Item_MBGlory6; the trailing number picks
            // the array slot in OnInitializeItem.
            Item_MBGlory[i] = transform.FindChild("Panel/Item_MBGlory" + (i + 1)).GetComponent<Item_MBGlory>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (IsTarget(go.name))
        {
            int iPos = 0;
            int.TryParse(go.name.Replace(heroItemCountName, string.Empty), out iPos);
            int curIndex = Mathf.Abs(realIndex);
            // Real indices count down from 0, so Abs gives the list position; a row whose position
            // is past the end of the list is hidden.
            if (curIndex > showList.Count - 1)
            {
                Item_MBGlory[iPos - 1].Hide();
                return;
            }
            Item_MBGlory[iPos - 1].SetData(showList[curIndex]);
        }
    }
    public void Show()
    {
        Init();
        //赛季末月底23:59:59
        System.DateTime dateTime = Helper.GetServerUTCTime();
        System.DateTime nowT = new System.DateTime(dateTime.Year, dateTime.Month, 1);
        System.DateTime endT = nowT.AddMonths(1).AddDays(-1);
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532009), endT.Year, endT.Month, endT.Day);
        KFSeasonList currSeason = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (currSeason == null)
        {
            Hide();
            return;
        }
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(532015);
        // While the player's match count is below the season's NeedParamCount, the tip gets a
        // second formatted part with both counts, for example 3 of 10.
        if(MyKFBattleFieldInfo.CurrRankAllNum < currSeason.kfSeaSeasonTarget.NeedParamCount)
        {
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(532015) + string.Format(UnitySingleton<DataManager>.Instance.GetString(532075), MyKFBattleFieldInfo.CurrRankAllNum, currSeason.kfSeaSeasonTarget.NeedParamCount);
        }
        GetCurrShowList();
        uiWrap.minIndex = -(showList.Count - 1);
        // With more than six entries, all six rows get data and recycling covers the rest;
        // otherwise the surplus rows are hidden.
        if (showList.Count > 6)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = -(showList.Count - 1);
            for (int i = 0; i < 6; i++)
            {
                Item_MBGlory[i].SetData(showList[i]);
                Item_MBGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
            }
        }
        else
        {
            uiWrap.minIndex = -(showList.Count - 1);
            for (int i = 0; i < 6; i++)
            {
                Item_MBGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
                if (i >= showList.Count)
                {
                    Item_MBGlory[i].Hide();
                    continue;
                }
                Item_MBGlory[i].SetData(showList[i]);
            }
        }
        // Resets scrolling to the top so each Show starts at the first entry.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(104, 225, 0);
        panelSe.clipOffset = Vector2.zero;
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Unlike the honor list, entries keep the order they have in the season table.
    /// </summary>
    void GetCurrShowList()
    {
        showList.Clear();
        KFSeasonList currSeason = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (currSeason == null) return;
        List<KFSeaDanTarget> currList = currSeason.kfSeaSeasonTarget.kfSeaDanTarget;
        for (int i = 0; i < currList.Count; i++)
        {
            showList.Add(currList[i]);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    static bool IsTarget(string name)
    {
        return name.StartsWith(heroItemCountName);
    }
    //这个控件的名字
    static string heroItemCountName = "Item_MBGlory";    
}
