/*
 * Shows one tier of consecutive-hold rewards: a count label, up to three reward slots and a send
 * or done button. SetData looks up the tier's rewards for a reward type and world level and keeps
 * the count in RewardTimes. SetBtnState then picks the button by comparing that count with the
 * manager's current occupation count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_TradeBattleR : MonoBehaviour
{
    private UILabel labTimeString;

    private Item_Good[] Itemrewards = new Item_Good[3];

    private GameObject objSend;

    private GameObject objSendOver;

    private int RewardTimes;

    private bool bInit;

    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.labTimeString = base.transform.FindChild("Lab_Times").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            this.Itemrewards[i] = base.transform.FindChild("ItemMyGoods" + (i + 1)).GetComponent<Item_Good>();
        }
        this.objSend = base.transform.FindChild("Btn_FP").gameObject;
        this.objSendOver = base.transform.FindChild("Btn_FPED").gameObject;
    }

    public void SetData(int wLV, int times, int rewardType)
    {
        this.InitComponent();
        this.labTimeString.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502088), times);
        int soldWLV = wLV;
        List<TradeBattleReward> battleSRRewardInfo = UnitySingleton<TradeManager>.Instance.GetBattleSRRewardInfo(rewardType, soldWLV);
        int n = 0;
        this.RewardTimes = times;
        // Only type 1 entries fill slots, in list order, and any past the third are dropped. For
        // example, four type 1 entries fill three slots, while one entry fills one slot and the
        // loop below empties the other two.
        for (int i = 0; i < battleSRRewardInfo.Count; i++)
        {
            if (battleSRRewardInfo[i].type == 1)
            {
                if (n >= 3)
                {
                    break;
                }
                this.Itemrewards[n].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(battleSRRewardInfo[i].goodIndex), battleSRRewardInfo[i].goodNum, false);
                n++;
            }
        }
        for (int j = n; j < 3; j++)
        {
            this.Itemrewards[j].ShowEmpty(null);
        }
        this.SetBtnState();
    }

    public void SetBtnState()
    {
        this.InitComponent();
        // Only the tier equal to the current occupy count shows a button. The done button appears
        // once the reward is allotted. Otherwise the send button appears only for a player whose
        // family holds the war and whose main trade job value is 3.
        if (UnitySingleton<TradeManager>.Instance.TradeWarOccupyCount == this.RewardTimes)
        {
            bool tradeWarRewardIsAllot = UnitySingleton<TradeManager>.Instance.TradeWarRewardIsAllot;
            this.objSendOver.SetActive(tradeWarRewardIsAllot);
            this.objSend.SetActive(!tradeWarRewardIsAllot && UnitySingleton<TradeManager>.Instance.myTradeInfo != null && UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == UnitySingleton<TradeManager>.Instance.TradeWarOwnerFamilyID && UnitySingleton<TradeManager>.Instance.GetMianTradeJob() == 3);
        }
        else
        {
            this.objSendOver.SetActive(false);
            this.objSend.SetActive(false);
        }
    }

    public void Hide()
    {
        // With the count reset, the hidden row no longer matches any nonzero occupy count in
        // SetBtnState.
        this.RewardTimes = 0;
        base.gameObject.SetActive(false);
    }
}
