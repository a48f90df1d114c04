/*
 * Fills one league ranking row from a TradeLeagueWarInfo. Ranks 1 to 3 get a sprite, and other
 * ranks get a number. Family name, server name, score and a numeric rank turn green when the row's
 * nID equals the player's own league id in TradeManager.myTradeLWInfo. The first reward configured
 * for the row's rank is shown in an Item_Good slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_KFZRank : MonoBehaviour
{
    bool bInit = false;
    UISprite iconNum;
    UILabel labNum;
    UILabel labName;
    UILabel labSever;
    UILabel labLv;
    UILabel labScore;

    Item_Good item_Good;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        iconNum = this.transform.FindChild("IconNum").GetComponent<UISprite>();
        labNum = this.transform.FindChild("LabNum").GetComponent<UILabel>();
        labName = this.transform.FindChild("LabName").GetComponent<UILabel>();
        labSever = this.transform.FindChild("LabSever").GetComponent<UILabel>();
        labLv = this.transform.FindChild("LabLv").GetComponent<UILabel>();
        labScore = this.transform.FindChild("LabScore").GetComponent<UILabel>();
        item_Good = this.transform.FindChild("ItemGoods").GetComponent<Item_Good>();
    }
    public void Show(TradeLeagueWarInfo info)
    {
        Init();
        // Cleared so that the top three ranks show only their sprite.
        labNum.text = string.Empty;

        // The player's own league id is read once and compared against this row for every tint
        // below.
        uint Zuid = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
        switch (info.nRank)
        {
            case 1:
                iconNum.spriteName = "fst_font";
                break;
            case 2:
                iconNum.spriteName = "snd_font";
                break;
            case 3:
                iconNum.spriteName = "tth_font";
                break;
            // Ranks beyond 3, for example 5, clear the sprite and show "5", green on the player's
            // own row.
            default:
                iconNum.spriteName = string.Empty;
                labNum.text = (info.nID == Zuid) ?
                    MyColor.GetColor(info.nRank.ToString(), EMyColor.Green) : MyColor.GetColor(info.nRank.ToString(), EMyColor.White);
                break;
        }

        labName.text = (info.nID == Zuid) ? MyColor.GetColor(info.cFamilyName, EMyColor.Green) : MyColor.GetColor(info.cFamilyName, EMyColor.White);
        labSever.text = (info.nID == Zuid) ? MyColor.GetColor(info.cServerName, EMyColor.Green) : MyColor.GetColor(info.cServerName, EMyColor.White);
        // The grade text comes from TradeManager and is not tinted.
        labLv.text = UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(info.nGrade);
        labScore.text = (info.nID == Zuid) ? MyColor.GetColor(info.nIntegral.ToString(), EMyColor.Green) : MyColor.GetColor(info.nIntegral.ToString(), EMyColor.White);

        List<CallWarReward> rwdList = UnitySingleton<TradeManager>.Instance.GetCWRewardByRank((int)info.nRank);
        // The slot is hidden first and refilled only when the rank has rewards; only the first
        // reward in the list is used.
        item_Good.gameObject.SetActive(false);
        if (rwdList.Count > 0)
            item_Good.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rwdList[0].Index), rwdList[0].Count);
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {

    }
}
