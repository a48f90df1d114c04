/*
 * Shows one arena rank reward row: a rank label from a text id and up to four goods slots filled
 * from the reward list.
 */
using UnityEngine;

public class Item_ArenaReward : MonoBehaviour
{


    private bool bInit = false;
    private UILabel lab;
    private Item_Good[] goodsList = new Item_Good[4];
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        lab = transform.FindChild("Lab_Rank").GetComponent<UILabel>();
        // Slots are named Item_Goods1 to Item_Goods4 and start hidden, so only the slots that
        // SetData fills become visible.
        for (int i = 0; i < 4; i++)
        {
            goodsList[i] = transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
            goodsList[i].gameObject.SetActive(false);
        }
    }
    public void SetData(ArenaRewardList info)
    {
        Init();
        lab.text = UnitySingleton<DataManager>.Instance.GetString(info.stringID);
        // Each reward i goes into slot i, which is then turned on.
        for (int i = 0; i < info.rewardList.Count; i++)
        {
            GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(info.rewardList[i].index);
            goodsList[i].SetData(data, info.rewardList[i].count,false);
            goodsList[i].gameObject.SetActive(true);
        }
    }
}
