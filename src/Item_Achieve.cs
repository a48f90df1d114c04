/*
 * Shows one achievement row. SetData fills the name, the description with an optional progress
 * counter, the points and the icon. It then works out a state for the entry and passes it to
 * SetReward, which sets the claim button, a status sprite and up to two reward slots. The row
 * keeps the script index and queue id of the entry it shows. Refresh uses them to reload that
 * entry from DataManager, and GetReward uses them to send a claim request. Hide resets both ids to
 * zero, and Refresh reads that as "no entry shown".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Item_Achieve : MonoBehaviour
{
    private bool bInit = false;
    /// <summary>
    /// Finds the child widgets by name on the first call only. SetData calls it before touching any
    /// label, so the widget fields stay null until the first SetData.
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labDist = transform.FindChild("Lab_Dist").GetComponent<UILabel>();
        labPoint = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        icon = transform.FindChild("Icon").GetComponent<UISprite>();
        spState = transform.FindChild("SprReward").GetComponent<UISprite>();
        btnGet = transform.FindChild("BtnReward").gameObject;

        itemGoods[0] = transform.FindChild("Item_Goods1").GetComponent<Item_Good>();
        itemGoods[1] = transform.FindChild("Item_Goods2").GetComponent<Item_Good>();
    }

    private UILabel labName;
    private UILabel labDist;
    private UILabel labPoint;

    private UISprite spState;
    private GameObject btnGet;
    private UISprite icon;
    private Item_Good[] itemGoods = new Item_Good[2];

    /// <summary>
    /// These two ids identify the shown entry. The pair (0, 0) means nothing is shown, which is how
    /// Refresh decides to do nothing.
    /// </summary>
    private int curScriptIndex = 0;
    private int curQueueID = 0;

    public void Hide()
    {
        curScriptIndex = 0;
        curQueueID = 0;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示目标
    /// </summary>
    /// <param name="info"></param>
    public void SetData(AchievementQueue info)
    {
        Init();
        curScriptIndex = info.ScriptEnum;
        curQueueID = info.Idx;
        gameObject.SetActive(true);
        int value = 0;
        // Progress defaults to 0 when the player has no value recorded for this script enum.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue.ContainsKey(info.ScriptEnum))
        {
            value = UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue[info.ScriptEnum];
        }
        //1完成，0未领取，-1未达成
        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.StringID);
        labDist.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(info.TextID), info.FinalValue);
        // The counter is added only for targets above 1 that are not yet reached. For example,
        // FinalValue 10 with value 3 appends "(3/10)". A target of 1, or a reached target, shows
        // no counter.
        if (info.FinalValue > 1)
        {
            if (value < info.FinalValue)
            {
                labDist.text += "(" + value + "/" + info.FinalValue + ")";
            }
        }

        int uniqueIdx = curScriptIndex * 100 + curQueueID;
        // State 0 means the entry is finished and HaveAchieveReward reports a pending reward.
        // State 1 means it is finished with no pending reward, and -1 means it is not finished.
        int co = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveFinish(curScriptIndex, curQueueID) ? 
            (UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward(curScriptIndex, curQueueID) ? 0 : 1) 
            : -1;

        // The points label is left empty when the entry gives zero or fewer points.
        if (info.Point > 0)
        {
            labPoint.text = info.Point.ToString();
        }
        else
        {
            labPoint.text = string.Empty;
        }
        icon.spriteName = info.Icon;
        SetReward(info, co);
    }
    /// <summary>
    /// 刷新目标显示数据
    /// </summary>
    public void Refresh()
    {
        // Returns when both ids are zero, which is the case after Hide or before any SetData.
        if (curScriptIndex == curQueueID && curQueueID == 0)
        {
            return;
        }
        AchievementQueue info = UnitySingleton<DataManager>.Instance.GetAchieveQueue(curScriptIndex, curQueueID);
        if (info != null)
        {
            SetData(info);
        }
    }
    /// <summary>
    /// 显示奖励
    /// </summary>
    /// <param name="info"></param>
    private void SetReward(AchievementQueue info, int state)
    {
        List<AcheiveRewarInfo> list = info.GetRewardInfo();

        // The claim button appears only for state 0, and only when the entry has rewards.
        btnGet.SetActive(state == 0 && list.Count > 0);
        // Finished entries with rewards get the "get_icon" sprite. Unfinished entries worth no
        // points get the "weijiesuo" sprite. Every other case hides the sprite.
        if (state == 1 && list.Count > 0)
        {
            spState.enabled = true;
            spState.spriteName = "get_icon";
        }
        else if(state == -1 && info.Point == 0)
        {
            spState.enabled = true;
            spState.spriteName = "weijiesuo";
        }
        else
        {
            spState.enabled = false;
        }

        // There are exactly two reward slots. With one reward, slot 0 is filled and slot 1 is
        // shown empty. Rewards past the second are not shown. When the list is empty, the slots
        // keep whatever they showed before.
        if (list.Count > 0)
        {
            for (int i = 0; i < 2; i++)
            {
                if (i < list.Count)
                {
                    itemGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(list[i].RewardIndex), list[i].Count);
                    
                }
                else
                {
                    itemGoods[i].ShowEmpty();
                }
            }
        }
    }


    /// <summary>
    /// 领取该条目奖励
    /// </summary>
    public void GetReward()
    {
        // Sends a claim only while the player still has a pending reward for the stored entry. The
        // request carries the stored script and queue ids.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveAchieveReward(curScriptIndex, curQueueID))
        {
            MSGC2S_MISC_ACHIEVEREWARD msg = new MSGC2S_MISC_ACHIEVEREWARD();
            msg.nScriptIdx = curScriptIndex;
            msg.nQueneIdx = curQueueID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }
}
