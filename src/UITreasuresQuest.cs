/*
 * Shows where the current treasure quest points and how many of a given goods item the player
 * holds, and offers to walk there or transfer there. SetQuestInfo stores the group and quest ids
 * that GoForSelf and GoForTransfor use later, so Show must run before either of them.
 */
using UnityEngine;

public class UITreasuresQuest : UIWindow
{
    private int QuestID = 0;
    private int GroupID = 0;

    public UITreasuresQuest()
    {

    }

    public override void Show()
    {
        base.Show();
        SetQuestInfo();
    }

    private void SetQuestInfo()
    {
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetTreasureQuest(out GroupID,out QuestID);

        // Both ids being zero means no treasure quest was found, so the window logs an error and
        // hides.
        if (GroupID == 0 && QuestID == 0)
        {
            Debug.LogError("没有找到宝藏任务信息");
            Hide();
            return;
        }
        Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(QuestID, GroupID);

        //设定宝藏寻找的位置
        string mapName = UnitySingleton<DataManager>.Instance.GetMonsterInMapName(UnitySingleton<QuestManager>.Instance.getQuestTargetString(quest));
        transform.FindChild("LabTreasuresPos").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(107066),mapName);

        //拥有碎片数量
       transform.FindChild("LabNum").GetComponent<UILabel>().text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
    }

    public void GoForSelf()
    {
        int resultMoney=0;
        // Starts path finding to the stored quest and then closes the window, while GoForTransfor
        // leaves the window open.
        QuestManager.QuestFindWay(GroupID, QuestID, ref resultMoney, EQuestState.NULL, null);

        Hide();
    }
    public void GoForTransfor()
    {
        TransferManager.Transfer_Quest(GroupID, QuestID, 2);
    }


    public override void Hide()
    {
        base.Hide();
    }

}
