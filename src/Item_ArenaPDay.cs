/*
 * Shows one daily arena reward row: a win count line and up to three reward slots. Each slot has
 * an amount and a goods icon looked up through GoodsManager.
 */
using UnityEngine;

public class Item_ArenaPDay : MonoBehaviour {


    private bool bInit = false;
    private UILabel labWin;
    private UILabel[] labList = new UILabel[3];
    private UISprite[] sprList = new UISprite[3];

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labWin = transform.FindChild("Labe_win").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            labList[i] = transform.FindChild("Label" + i).GetComponent<UILabel>();
            sprList[i] = transform.FindChild("Icon" + i).GetComponent<UISprite>();
        }
    }
    public void Show(ArenaPVPReward info)
    {
        Init();
        gameObject.SetActive(true);
        labWin.text = info.wincount + UnitySingleton<DataManager>.Instance.GetString(150677);

        // Slots are filled in list order and unused ones are blanked, so a list of two rewards
        // leaves slot 2 empty; entries past the third are not shown.
        for(int i=0;i<3;i++)
        {
            if(i < info.RewardList.Count)
            {
                labList[i].text = info.RewardList[i].count.ToString();
                sprList[i].spriteName = UnitySingleton<GoodsManager>.Instance.GetGoods(info.RewardList[i].index).IconName;
            }
            else
            {
                labList[i].text = string.Empty;
                sprList[i].spriteName = string.Empty;
            }
        }
    }
    /// <summary>
    /// Only deactivates the object; the cached widgets stay for the next Show.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
