/*
 * Shows one reward tier: the points it needs, up to four goods slots and one of three state
 * markers. Its claim button sends a request that names the tier by its needed point count.
 * SetBtnShow reads the tier's state again from DataManager by that count, not from the list passed
 * to SetData.
 */
using UnityEngine;

public class Item_BKAward : MonoBehaviour 
{
    bool bInit = false;
    private UILabel info;
    private GameObject isGet;
    private GameObject isReach;
    private GameObject btnGet;

    Item_Good[] goods = new Item_Good[4];
    private int curAllPoint = 0;
    private int curNeedP = 0;
    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        info = transform.FindChild("LabInfo").GetComponent<UILabel>();
        isGet = transform.FindChild("IsGet").gameObject;
        isReach = transform.FindChild("IsReach").gameObject;
        btnGet = transform.FindChild("Btn_GetReward").gameObject;
        // Children ItemRW_1 to ItemRW_4 fill goods slots 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            goods[i] = transform.FindChild("ItemRW_" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(MineServerAwardList MSAwardList)
    {
        Init();

        curAllPoint = UnitySingleton<DataManager>.Instance.CurAllPoint;
        curNeedP = MSAwardList.nNeedCount;

        info.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900186), MSAwardList.nNeedCount);

        // With more than four goods, no slot is touched. With fewer, slots past goodsCount keep
        // whatever they showed before.
        if (MSAwardList.goodsCount <= 4)
        {
            for (int i = 0; i < MSAwardList.goodsCount; i++)
            {
                // A goods index of 0 or below shows an empty slot.
                if (MSAwardList.mineSeverGoods[i].nGoodsIndex > 0)
                {
                    goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(MSAwardList.mineSeverGoods[i].nGoodsIndex),
                        MSAwardList.mineSeverGoods[i].nGoodsNum, false);
                }
                else
                {
                    goods[i].ShowEmpty();
                }
            }
        }

        SetBtnShow();

        gameObject.SetActive(true);
    }

    public void _SendGetMsg()
    {
        MSGC2S_MINE_REWARD mWard = new MSGC2S_MINE_REWARD();
        // The tier is named by its needed point count. This is also the key SetBtnShow uses to
        // look the tier up.
        mWard.nGoal = curNeedP;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mWard));
    }

    private void SetBtnShow()
    {
        MineServerAwardList MSAwardList = UnitySingleton<DataManager>.Instance.GetOneMineAwardInfo(curNeedP);

        // State 0 shows IsReach, 1 shows the claim button and 2 shows IsGet. Any other value hides
        // all three.
        isReach.SetActive(MSAwardList.nState == 0);
        btnGet.SetActive(MSAwardList.nState == 1);
        isGet.SetActive(MSAwardList.nState == 2);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
