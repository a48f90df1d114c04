/*
 * One line of the world drop log. SetData formats the time, player, map, boss and item name into a
 * localized template and keeps the dropped item. Clicking the label finds the link under the
 * pointer and opens the item tip when that link is ShowMyGood, and Hide clears the stored item so
 * a hidden row opens nothing.
 */
using UnityEngine;
using System;

public class Item_WorldLog : MonoBehaviour 
{
    bool bInit = false;
    UnityEngine.GameObject objInTop;
    UILabel labInfo;

    Goods gs;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labInfo = transform.FindChild("LabInfo").GetComponent<UILabel>();
        objInTop = transform.FindChild("InTop").gameObject;
    }
    public void SetData(MyServerWorldLogInfo info)
    {
        InitComponent();
        gameObject.SetActive(true);

        gs = info.gs;
        objInTop.SetActive(info.dropTop == 1);
        // Rows with dropTop 1 show the top marker and have text 85 units narrower, 974 instead of
        // 1059.
        labInfo.width = info.dropTop != 1 ? 1059 : 974;
        // The timestamp is converted through Helper.GetUTCTime and printed as year-month-day
        // hours:minutes:seconds.
        string time = Helper.GetUTCTime(info.time).ToString("yyyy-MM-dd HH:mm:ss");
        string mapname = UnitySingleton<DataManager>.Instance.GetString(info.mapNameID);
        string bossname = UnitySingleton<DataManager>.Instance.GetString(info.monsterNameID);
        string goodsName = UnitySingleton<GoodsManager>.Instance.GetGoodsName(info.gs.OrgName, true);
        labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(801373),
                                     time,
                                     info.playerName,
                                     mapname,
                                     bossname,
                                     goodsName);
    }

    public void Hide()
    {
        gs = null;
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        if (labInfo != null)
        {
            // Returns the link under the last pointer world position. Clicks outside any link give
            // an empty result and are ignored.
            string url = labInfo.GetUrlAtPosition(UICamera.lastWorldPosition);
            if (string.IsNullOrEmpty(url))
            {
                return ;
            }
            if (url.Equals("ShowMyGood"))
            {
                if (gs != null)
                {
                    UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs, GoodsPosType.OtherDefault);
                }
            }
        }
    }
}
