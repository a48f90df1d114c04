/*
 * Shows one points-milestone reward row. SetData stores the target points and the player's current
 * total, fills the five reward slots, and chooses which of the not-reached marker, claim button
 * and claimed marker is visible. _SendGetMsg asks the server for the reward of the stored target.
 * A static message object is shared by every row; while it is non-null, each FixedUpdate re-reads
 * the row's entry and refreshes the markers, but it does not re-read the point total.
 */
using UnityEngine;

public class Item_Award : MonoBehaviour {
    /// <summary>
    /// Shared by every instance and created non-null here, so IsRefreshByMsg sets the refresh flag
    /// on each physics tick unless it is set to null.
    /// </summary>
    public static MSGS2C_MC_AQUEST_GETREWARD gMsg = new MSGS2C_MC_AQUEST_GETREWARD();
    bool bInit;
    UILabel info;
    GameObject isGet;
    GameObject isReach;
    GameObject btnGet;
    
    /// <summary>
    /// Five slots, bound to the children ItemRW_1 to ItemRW_5 in Init; SetData reads the same five
    /// server goods entries.
    /// </summary>
    Item_Good[] goods = new Item_Good[5];

    RewardServerList rewSL;
    bool IsRefreshAwardData;
    int curNeedPoint;
    int curPointValue;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        info = transform.FindChild("LabInfo").GetComponent<UILabel>();
        isGet = transform.FindChild("IsGet").gameObject;
        isReach = transform.FindChild("IsReach").gameObject;
        btnGet = transform.FindChild("Btn_GetReward").gameObject;
        for (int i = 0; i < 5; i++)
        {
            goods[i] = transform.FindChild("ItemRW_" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    void IsRefreshByMsg()
    {
        if (Item_Award.gMsg == null)
            return;
        if (Item_Award.gMsg != null)
        {
            IsRefreshAwardData = true;
        }
    }
    public void SetData(RewardServerList reSL)
    {
        Init();
        
        curNeedPoint = reSL.nTargetPoint;
        curPointValue = UnitySingleton<DataManager>.Instance.nCurTotalPoint;
        info.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900155), reSL.nTargetPoint);
        for (int i = 0; i < 5; i++)
        {
            // A goods index of 0 marks an empty slot.
            if (reSL.serverGoods[i].nGoodsIndex == 0)
            {
                goods[i].ShowEmpty(null);
            }
            else
            {
                goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(reSL.serverGoods[i].nGoodsIndex), reSL.serverGoods[i].nGoodsNum, false);
            }
        }
        
        SetBtnShow();

        this.gameObject.SetActive(true);
    }
    public void _SendGetMsg()
    {
        MSGC2S_MC_AQUEST_GETREWARD msg = new MSGC2S_MC_AQUEST_GETREWARD();
        msg.nTargetPoint = curNeedPoint;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void SetBtnShow()
    {
        // The entry is re-read by target points so the claimed flag is current, while
        // curPointValue is the total captured in SetData. Example: total 80 and target 100 show
        // only the not-reached marker; total 120 with isGet 0 shows the claim button; isGet 1
        // shows the claimed marker.
        rewSL = UnitySingleton<DataManager>.Instance.GetSRewardListByPoint(curNeedPoint);
        isReach.SetActive(curPointValue < rewSL.nTargetPoint);
        btnGet.SetActive(curPointValue >= rewSL.nTargetPoint && rewSL.isGet < 1);
        isGet.SetActive(rewSL.isGet == 1);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        IsRefreshByMsg();
        if (IsRefreshAwardData)
        {
            IsRefreshAwardData = false;
            SetBtnShow();
        }
    }
}
