/*
 * Displays one reward tier with up to four goods slots. One SetData overload fills it from a
 * score-range tier, showing a level icon and a "min~max" range. The other fills it from a stage
 * reward, hiding the icon and formatting localized text with the score and stage. Both overloads
 * call InitComponent first, fill the slots from the reward list and show the remaining slots as
 * empty.
 */
using UnityEngine;
using System;

public class Item_TradeBReward :MonoBehaviour
{
    /// <summary>
    /// Slot count. The children must be named "Item_Goods1" through "Item_Goods4", and rewards past
    /// the fourth are never shown.
    /// </summary>
    private const int RewardCnt = 4;
    private UISprite sprLv;
    private UILabel labScroe;
    private Item_Good[] goods = new Item_Good[RewardCnt];
    private bool bInit = false;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        sprLv = transform.FindChild("sprLv").GetComponent<UISprite>();
        labScroe = transform.FindChild("LabScore").GetComponent<UILabel>();

        for (int i = 0; i < RewardCnt; i++)
        {
            // The name suffix is i + 1 because child names start at 1.
            goods[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }
    }

    public void Hide ()
    {
        gameObject.SetActive(false);
    }

    public void SetData(TradeBossScroeInfo tbsinfo)
    {
        InitComponent();
        gameObject.SetActive(true);
        sprLv.spriteName = tbsinfo.LevelIcon;
        sprLv.enabled = true;
        // For example, min 100 and max 200 display as "100~200".
        labScroe.text = tbsinfo.minscore.ToString() + "~" + tbsinfo.maxscore.ToString();
        for (int i = 0; i < RewardCnt; i++)
        {
            // Slots past the end of the reward list are shown empty, so entries from an earlier
            // SetData do not linger.
            if (i >= tbsinfo.rewardGoods.Count)
            {
                goods[i].ShowEmpty(null);
            }
            else
            {
                goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tbsinfo.rewardGoods[i].Index), tbsinfo.rewardGoods[i].num, false);
            }
        }
    }

    public void SetData(TradeBossStageReward tbsinfo)
    {
        InitComponent();
        gameObject.SetActive(true);
        // Stage rewards have no level icon, so the sprite is disabled instead of renamed.
        sprLv.enabled = false;
        // Localized string 101103 receives the score as argument 0 and the stage as argument 1.
        labScroe.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101103), tbsinfo.Score, tbsinfo.stage); 
        for (int i = 0; i < RewardCnt; i++)
        {
            if (i >= tbsinfo.rewardGoods.Count)
            {
                goods[i].ShowEmpty(null);
            }
            else
            {
                goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tbsinfo.rewardGoods[i].Index), tbsinfo.rewardGoods[i].num, false);
            }
        }
    }
}
