/*
 * One row of a world-boss result list that pairs a player's damage with a reward item. SetData
 * shows the name and damage, or string 100373 with no damage text when the damage is zero, then
 * fills the reward slot from the goods ID.
 */
using UnityEngine;

public class Item_WorldHurtReward : MonoBehaviour 
{
    Item_Good reward;
    UILabel labName;
    UILabel labHurt;
    bool bInit = false;
    void InitComponet()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labHurt = transform.FindChild("Label_Hurt").GetComponent<UILabel>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        reward = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(worldBossResultInfo brInfo, int rewardID)
    {
        InitComponet();
        gameObject.SetActive(true);
        if (brInfo.damageoutput_value == 0)
        {
            labName.text = UnitySingleton<DataManager>.Instance.GetString(100373);
            labHurt.text = string.Empty;
        }
        else if (brInfo.damageoutput_value > 0)
        {
            labName.text = brInfo.szName;
            labHurt.text = brInfo.damageoutput_value.ToString();
        }
        // The reward slot is filled in every case, including the zero-damage row.
        reward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardID), 0);
    }
}
