/*
 * Shows the first-recharge reward: up to five goods from the static curInfo and a button whose
 * action follows the claim status. Other code sets curInfo and raises the static bUpdate or
 * bUpdateReward flags. FixedUpdate polls those flags and either rebuilds goods and status or marks
 * the reward as claimed. Show only caches components, so the content appears once bUpdate is
 * handled.
 */
using UnityEngine;

public class UIFirstRecharge : UIWindow
{
    bool bInit = false;
    UILabel labGet;
    GameObject btnGet;
    GameObject sprGet;
    Item_Good[] itemGoods = new Item_Good[5];
    /// <summary>
    /// Holds the claim status: 0 sends the player to recharge, 2 means claimed and swaps the button
    /// for SprGet, and any other value lets the button request the reward.
    /// </summary>
    int curResult = 0;

    public static FirstRechargeInfo curInfo;
    public static bool bUpdate = false;
    public static bool bUpdateReward = false;

    public static bool RedTip = false;
    public static int State = 0;

    void Init()
    {
        if(bInit)
        {
            return;
        }

        bInit = true;

        labGet = transform.FindChild("btn_Get/Label").GetComponent<UILabel>();
        btnGet = transform.FindChild("btn_Get").gameObject;
        sprGet = transform.FindChild("SprGet").gameObject;

        for (int i = 0; i < 5; ++i)
        {
            itemGoods[i] = transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>();
        }
    }

    public override void Show()
    {
        Init();

        base.Show();
    }

    void SetData()
    {
        Init();

        if (curInfo == null)
        {
            return;
        }

        // Slots past the goods list are hidden rather than shown empty.
        for (int i = 0; i < 5; ++i)
        {
            if(i >= curInfo.goodsList.Count)
            {
                itemGoods[i].gameObject.SetActive(false);
                continue;
            }
            itemGoods[i].gameObject.SetActive(true);
            itemGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(curInfo.goodsList[i].orgname), curInfo.goodsList[i].count, false);
        }

        UpdateResult(curInfo.nStatus);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void UpdateResult(int result)
    {
        curResult = result;

        // Any status other than 0 uses the second label text.
        labGet.text = result == 0 ? UnitySingleton<DataManager>.Instance.GetString(150632) : UnitySingleton<DataManager>.Instance.GetString(150228);
        btnGet.SetActive(result != 2);
        sprGet.SetActive(result == 2);
    }

    public void GetReward()
    {
        if (curResult == 0)
        {
            UnitySingleton<UIManager>.Instance.OpenRecharge();
        }
        else
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_FSTCHARGE_REWARD>();
        }
    }

    void FixedUpdate()
    {
        if(bUpdate)
        {
            bUpdate = false;
            SetData();
        }

        if (bUpdateReward)
        {
            bUpdateReward = false;
            UpdateResult(2);
        }
    }
}
