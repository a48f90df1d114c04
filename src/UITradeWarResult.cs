/*
 * Shows the result of the activity from the static endMsg, which other code sets before opening
 * the window. Show closes the window and logs an error if no message is present. Otherwise it
 * fills the winner, reward and title, then the top three of the score and kill lists, and clears
 * endMsg so each message is shown once. Hide clears endMsg as well, so a later Show without a new
 * message closes at once.
 */
using UnityEngine;

/// <summary>
/// 押镖对抗结算
/// </summary>
public class UITradeWarResult : UIWindow 
{
    public static MSGS2C_NEWFVF_ROOMRESULT endMsg;          // 活动结算消息

    public override void Show()
    {
        base.Show();
        if (endMsg == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("结算信息为空");
            }
            Hide();
            return;
        }
        _SetWinnerInfo();
        _SetRankInfo();
        endMsg = null;
    }

    void _SetWinnerInfo()
    {
        // String 102148 is formatted with the city master's role name, and string 102143 with the
        // occupying family name and that role name.
        transform.FindChild("LabWinnerName").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(102148), endMsg.szCityMasterRoleName);
        transform.FindChild("LabWinnerInfo").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(102143), endMsg.szOccupyFamilyName, endMsg.szCityMasterRoleName);
        Item_Good item = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        // Init is called before SetData.
        item.Init(GoodsPosType.OtherDefault);
        item.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)UnitySingleton<DataManager>.Instance.GetTradeWarRewardIndex()), 0);

        RoleTitleInfo tinfo = UnitySingleton<DataManager>.Instance.GetTradeWarRewardTitleInfo();
        // With no title info, both the title label and the sprite are hidden. A title whose
        // SpiritName is empty hides only the sprite.
        if(tinfo != null)
        {
            string tname = UnitySingleton<DataManager>.Instance.GetString(tinfo.NameIndex);
            transform.FindChild("LabRewardTitle").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(102147), tname);

            if (!string.IsNullOrEmpty(tinfo.SpiritName))
            {
                transform.FindChild("sprTitle").GetComponent<UISprite>().spriteName = tinfo.SpiritName;
            }
            else
            {
                transform.FindChild("sprTitle").gameObject.SetActive(false);
            }
        }
        else
        {
            transform.FindChild("LabRewardTitle").gameObject.SetActive(false);
            transform.FindChild("sprTitle").gameObject.SetActive(false);
        }
    }

    void _SetRankInfo()
    {
        // A null list leaves its three slots as they are. Otherwise a slot is filled when its
        // index is inside the array and the family ID is above 0, and hidden in every other case.
        // Example: a list of length 2 hides slot 3.
        if (endMsg.stScoreList != null)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < endMsg.stScoreList.Length && endMsg.stScoreList[i].familyid > 0)
                {
                    transform.FindChild("ObjScoreRank/Item_TradeWResult" + (i + 1)).GetComponent<Item_TradeWResult>().SetData(
                        i+1, endMsg.stScoreList[i].familyname, endMsg.stScoreList[i].score);
                }
                else
                {
                    transform.FindChild("ObjScoreRank/Item_TradeWResult" + (i + 1)).gameObject.SetActive(false);
                }
            }
        }

        if (endMsg.stKillList != null)
        {
            // Same rule as the score list, but keyed on roleid and showing the kill count.
            for (int i = 0; i < 3; i++)
            {
                if (i < endMsg.stKillList.Length && endMsg.stKillList[i].roleid > 0)
                {
                    transform.FindChild("ObjKillRank/Item_TradeWResult" + (i + 1)).GetComponent<Item_TradeWResult>().SetData(
                         i + 1, endMsg.stKillList[i].rolename, endMsg.stKillList[i].killnum);
                }
                else
                {
                    transform.FindChild("ObjKillRank/Item_TradeWResult" + (i + 1)).gameObject.SetActive(false);
                }
            }
        }
    }

    public override void Hide()
    {
        endMsg = null;
        base.Hide();
    }
}
