/*
 * Drives one skill button that shows a carriage quest skill, a timed skill with a cooldown overlay
 * and cost, or an empty slot. SetData picks the mode and sets curType, which OnClick later
 * switches on to send a network request or start quest path-finding. In the timed mode the
 * Foreground sprite's fill shrinks with the remaining time and is refreshed every fixed step while
 * haveCD holds. UpdateTime feeds in new times and needs SetData(ExpDDSkill) to have run first,
 * since only that overload caches spr.
 */
using UnityEngine;
/// <summary>
/// 奇遇技能
/// </summary>
public class Item_ExpSkill : MonoBehaviour
{
    UISprite spr;
    int curPos;
    /// <summary>
    /// cdTime is the server time in seconds at which the skill can be used again, or -1 when it has
    /// no cooldown; totalTime is the full cooldown length and serves as the fill denominator.
    /// </summary>
    int cdTime;
    int totalTime;
    bool haveCD;
    BottomSkill curType;
    public void ShowEmpty()
    {
        // With curType None, OnClick matches no case, so clicks on an empty slot do nothing.
        curType = BottomSkill.None;
        transform.FindChild("Foreground").GetComponent<UISprite>().enabled = false;
        transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "pingbi_btn_00";
        transform.FindChild("LabName").GetComponent<UILabel>().text = string.Empty;
        transform.FindChild("Icon1").GetComponent<UISprite>().spriteName = string.Empty;
        transform.FindChild("LabCost1").GetComponent<UILabel>().text = string.Empty;
        transform.FindChild("LabCost").GetComponent<UILabel>().text = string.Empty;
    }
    public void SetData(CarriageSkill info)
    {
        // Carriage skills never start a cooldown, so FixedUpdate does not call SetCD for them and
        // the overlay is hidden directly below.
        haveCD = false;
        curType = (BottomSkill)info.Type;
        transform.FindChild("Icon").GetComponent<UISprite>().spriteName = info.Icon;
        transform.FindChild("LabName").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.StringNameID);
        transform.FindChild("LabCost1").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.StringTipID);
        transform.FindChild("LabCost").GetComponent<UILabel>().text = string.Empty;
        transform.FindChild("Icon1").GetComponent<UISprite>().spriteName = string.Empty;
        transform.FindChild("Foreground").GetComponent<UISprite>().enabled = false;
    }
    public void SetData(ExpDDSkill info)
    {
        curType = BottomSkill.ExpDD;
        gameObject.SetActive(true);
        spr = transform.FindChild("Foreground").GetComponent<UISprite>();
        spr.enabled = true;
        curPos = info.pos;
        transform.FindChild("LabName").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.tip);
        transform.FindChild("Icon").GetComponent<UISprite>().spriteName = info.icon;
        cdTime = info.canusetime;
        totalTime = info.totalcdtime;
        // A value of -1 marks a skill without cooldown: SetCD then hides the overlay, and SetCost
        // shows the fixed string 150470 instead of a price.
        if (info.canusetime == -1)
        {
            haveCD = false;
        }
        else
        {
            haveCD = true;
        }
        SetCD();
        SetCost(info.canusetime, info.costtype, info.costvalue);
    }
    public void UpdateTime(int canusetime, int costType, int cost)
    {
        cdTime = canusetime;
        haveCD = !(canusetime == -1);
        SetCD();
        SetCost(canusetime, costType, cost);
    }
    /// <summary>
    /// Hides the overlay when there is no cooldown length or no active cooldown, and otherwise
    /// fills it by the share of time left. For example, totalTime 60 with cdTime 15 seconds past
    /// now gives fillAmount 0.25. Once 0.01 seconds or less remain, haveCD drops, which also stops
    /// FixedUpdate from polling.
    /// </summary>
    void SetCD(float deltaTime = 0)
    {
        if (totalTime == 0 || !haveCD)
        {
            spr.enabled = false;
            haveCD = false;
        }
        else
        {
            spr.enabled = true;
            // ServerTime is divided by 1000 so it can be compared with cdTime in whole seconds.
            int curServerTime = (int)(Global.ServerTime / 1000);
            float diffTime = cdTime - curServerTime;
            if (diffTime <= 0.01f)
            {
                haveCD = false;
                spr.enabled = false;
            }
            else
            {
                spr.fillAmount = diffTime / totalTime;
            }
        }
    }
    void SetCost(int canusetime, int costType, int cost)
    {
        // Cost text takes one of three forms: no cooldown shows string 150470, a free skill shows
        // string 150468, and a priced skill shows the amount with its currency icon.
        if (canusetime != -1)
        {
            if (cost == 0)
            {
                transform.FindChild("LabCost1").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150468);
                transform.FindChild("LabCost").GetComponent<UILabel>().text = string.Empty;
                transform.FindChild("Icon1").GetComponent<UISprite>().spriteName = string.Empty;
            }
            else
            {
                transform.FindChild("LabCost").GetComponent<UILabel>().text = cost.ToString();
                transform.FindChild("LabCost1").GetComponent<UILabel>().text = string.Empty;
                transform.FindChild("Icon1").GetComponent<UISprite>().spriteName = GameCurrency.GetCurrencyIcon(costType);
            }
        }
        else
        {
            transform.FindChild("LabCost").GetComponent<UILabel>().text = string.Empty;
            transform.FindChild("LabCost1").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150470);
            transform.FindChild("Icon1").GetComponent<UISprite>().spriteName = string.Empty;
        }
    }

    /// <summary>
    /// NGUI calls OnClick on the clicked object. The quest gid and qid are read first because both
    /// carriage cases need them.
    /// </summary>
    void OnClick()
    {
        int gid = UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID;
        int qid = UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID;
        switch (curType)
        {
            case BottomSkill.ExpDD:
                // The request carries only the slot position stored by the last
                // SetData(ExpDDSkill).
                MSGC2S_COPYROOM_RUNSKILLSCRIPT req = new MSGC2S_COPYROOM_RUNSKILLSCRIPT();
                req.pos = curPos;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
                break;
            case BottomSkill.Carriage_FindWay:
                // Path-finding runs only when both quest ids are set. A quest already in the
                // deliverable state shows message 150409 and stops here.
                if (gid != 0 && qid != 0)
                {
                    Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(qid, gid);
                    if (quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150409, MessageDisposType.CarriageTransfer);
                        return;
                    }
                    int speID = 0;
                    // speID is passed only to satisfy QuestFindWay's ref parameter; its value is
                    // not read afterwards.
                    QuestManager.QuestFindWay(gid, qid, ref speID);
                }
                break;
            case BottomSkill.Carriage_FindC:
                if (gid != 0 && qid != 0)
                {
                    Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(qid, gid);
                    if (quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150409, MessageDisposType.CarriageTransfer);
                        return;
                    }
                }
                // Unlike the FindWay case, the carriage search also runs when gid or qid is zero;
                // only a deliverable quest blocks it.
                QuestManager.FindCarriageMsg();
                break;
        }
    }

    /// <summary>
    /// The cooldown is recomputed each fixed step only while haveCD is set, so finished or
    /// cooldown-free skills skip the work.
    /// </summary>
    void FixedUpdate()
    {
        if (haveCD)
        {
            SetCD(Time.deltaTime);
        }
    }
}
