/*
 * Shows one reward stage on a dice score track. SetData places the node, reads its claim state
 * from the main player's int data, and forces state -1 when the current score is below the stage
 * threshold. OnClick sends a week-reward request only while state is 0. StageGet marks the node
 * with the matching stage index as claimed.
 */
using UnityEngine;

public class Item_TDiceStage : MonoBehaviour
{
    public void Hide()
    {
        state = -1;
        gameObject.SetActive(false);
    }

    int stageIndex = 0;
    /// <summary>
    /// Only state 0 sends the request. The reward ID is stageIndex cast to a byte.
    /// </summary>
    void OnClick()
    {
        if (state == 0)
        {
            MSGC2S_DICE_WEEKREWARD geStage = new MSGC2S_DICE_WEEKREWARD();
            geStage.nRewardID = (byte)(stageIndex);
            NetManager nm = UnitySingleton<NetManager>.Instance;
            nm.GetGameNet().Send(MySerializer.Serialize(geStage));
        }
    }

    /// <summary>
    /// Only the node whose stageIndex equals st switches to state 1 and swaps the red marker for
    /// the claimed marker.
    /// </summary>
    public void StageGet(int st)
    {
        if (stageIndex == st)
        {
            state = 1;
            transform.FindChild("SprGet").gameObject.SetActive(true);
            transform.FindChild("SprRed").gameObject.SetActive(false);
        }
    }
    ///0-没有领取过；1-领取过，2-没有资格领取；-1未知状态；
    int state = -1;

    public void SetData(TradeDiceScoreReward sRInfo, int nowScore)
    {
        state = -1;
        stageIndex = sRInfo.index;

        gameObject.SetActive(true);
        transform.localPosition = new Vector3(sRInfo.ItemPosX, 276, 0);

        state = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(sRInfo.RewardScrip);

        // Example: nowScore 40 against a tradeScore of 50 gives state -1. Neither SprGet nor
        // SprRed then shows, and OnClick does nothing, whatever the stored claim value is.
        if (nowScore < sRInfo.tradeScore)
        {
            state = -1;
        }

        transform.FindChild("SprGet").gameObject.SetActive(state == 1);
        transform.FindChild("SprRed").gameObject.SetActive(state == 0);
        transform.FindChild("Label_NGold").GetComponent<UILabel>().text = sRInfo.strGold;
        transform.FindChild("Label_NLuck").GetComponent<UILabel>().text = sRInfo.tradeScore.ToString();

    }
}
