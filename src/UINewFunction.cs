/*
 * Shows the upcoming function chosen by DataManager.newFunctionID, with its name, descriptions and
 * icon. A GoodIndex of 0 uses the config icon and hides the quality frame; otherwise the reward
 * goods' icon and quality are shown. _SetBtnShow then chooses among the not-reached panel, a reach
 * button and a get button, based on player level or quest state. GoNextFunction and GetReward both
 * send the achieve message with the shown ID and then close the window.
 */
using UnityEngine;

public class UINewFunction : UIWindow
{
    int rewardGoodIndex;
    int showFunctionID;
    public override void Show()
    {
        NewFunction info = DataManager.Instance.GetNewFunction(DataManager.Instance.newFunctionID);
        // No config for the current ID closes the window before any label is touched.
        if (info == null)
        {
            this.Hide();
            return;
        }
        showFunctionID = info.ID;

        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = DataManager.Instance.GetString(info.NameID);
        transform.FindChild("ObjNoReach/Lab_Des").GetComponent<UILabel>().text = DataManager.Instance.GetString(info.DesID);
        transform.FindChild("Lab_Tip").GetComponent<UILabel>().text = DataManager.Instance.GetString(info.DesID1);
        
        rewardGoodIndex = info.GoodIndex;
        // An index of 0 means the function grants no goods. rewardGoodIndex keeps this value for
        // the buttons and ShowGoods.
        if (info.GoodIndex == 0)
        {
            // 不获得装备
            transform.FindChild("Icon").GetComponent<UISprite>().spriteName = info.Icon;
            transform.FindChild("sprQuality").GetComponent<UISprite>().enabled = false;
        }
        else
        {
            // 获得装备
            GoodsData data = GoodsManager.Instance.GetGoods(rewardGoodIndex); 
            if (data == null)
            {
                // A missing goods record hides the window, but _SetBtnShow below still runs.
                if (LOG.LogError)
                {
                    Debug.LogError("没有找到预告奖励物品 " + rewardGoodIndex);
                }
                this.Hide();
            }
            else
            {
                transform.FindChild("Icon").GetComponent<UISprite>().spriteName = data.IconName;
                Helper.SetGoodQualityName(transform.FindChild("sprQuality").GetComponent<UISprite>(), data.Quality);
            }
        }
        _SetBtnShow(info);

    }

    /// <summary>
    /// 设置按钮的显示
    /// </summary>
    /// <param name="info"></param>
    void _SetBtnShow(NewFunction info)
    {
        // FinishType 1 compares byLevel with openLvl. Below it, only ObjNoReach shows. At or above
        // it, Btn_Reach shows when there are no reward goods, and Btn_Get when there are. For
        // example, level 20 against openLvl 25 shows only ObjNoReach. Other FinishType values
        // leave all three as they were.
        if (info.FinishType == 1)      // 玩家等级
        {
            transform.FindChild("ObjNoReach").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.openLvl);
            transform.FindChild("Btn_Reach").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= info.openLvl  && rewardGoodIndex == 0);
            transform.FindChild("Btn_Get").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= info.openLvl && rewardGoodIndex > 0);
        }
        else if (info.FinishType == 2)  // 任务状态
        {
            // The quest state is compared as an int. The function counts as reached when the
            // current state is at or below info.QuestState.
            int QuestState = (int)QuestManager.Instance.GetQuestState(info.QuestID, info.GroupID);

            transform.FindChild("ObjNoReach").gameObject.SetActive(QuestState > info.QuestState);
            transform.FindChild("Btn_Reach").gameObject.SetActive(QuestState <= info.QuestState && rewardGoodIndex == 0);
            transform.FindChild("Btn_Get").gameObject.SetActive(QuestState <= info.QuestState && rewardGoodIndex > 0);
        }
    }

    /// <summary>
    /// 显示物品 确保点的确实是物品
    /// </summary>
    public void ShowGoods()
    {
        // With no reward goods (index 0), a click opens no tip.
        if (rewardGoodIndex > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(rewardGoodIndex), GoodsPosType.OtherDefault);
        }
    }

    /// <summary>
    /// 前往功能
    /// </summary>
    public void GoNextFunction()
    {
    
        GetReward();
    }


    /// <summary>
    /// 领取新功能开启奖励
    /// </summary>
    public void GetReward()
    {
        // 先发个领取消息给服务器 这样服务器才能往下发下一个预告功能
        MSGC2S_MISC_NEWFUNC_ACHIEVE msg = new MSGC2S_MISC_NEWFUNC_ACHIEVE();
        // Uses the ID saved in Show. The message must go out before Hide, because the server sends
        // the next preview only after it.
        msg.nID = (uint)showFunctionID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

        Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
