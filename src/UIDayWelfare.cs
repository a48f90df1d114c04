/*
 * Drives a monthly sign-in panel from a server snapshot held in the static msg. The snapshot
 * covers up to 30 daily rewards, up to five cumulative-sign stages, and counts of signed and
 * make-up days. Show binds the child widgets once, then SetData rebuilds the grid, the stage
 * buttons and the static GetRewardState map from that snapshot. Sign and claim replies are placed
 * in the static signDoneMsg and getRewardMsg, then applied on the next FixedUpdate. The static
 * CheckCanGet computes the panel-wide red-dot flag from the same snapshot and map, so it works
 * while no panel instance is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDayWelfare : MonoBehaviour
{
    /// <summary>
    /// Latest sign-in snapshot. SetData, the click handlers and the red-dot checks index into it
    /// without a null check, so it must be set before Show is called.
    /// </summary>
    public static MSGS2C_MONTHSIGN_GETINFO msg = null;
    /// <summary>
    /// Pending sign reply. FixedUpdate applies it once and then sets it back to null.
    /// </summary>
    public static MSGS2C_MONTHSIGN_DONE signDoneMsg = null;
    /// <summary>
    /// 标记已经领取的累计签到礼包状态列表：（Key: 第几天）
    /// </summary>
    private static Dictionary<byte, byte> GetRewardState = new Dictionary<byte, byte>();
    public static bool HaveRedTip = false;
    /// <summary>
    /// Pending cumulative-claim reply. FixedUpdate applies it once and then clears it, like
    /// signDoneMsg.
    /// </summary>
    public static MSGS2C_MONTHSIGN_GETEXTRAREWARD getRewardMsg = null;

    public static void ClearData()
    {
        getRewardMsg = null;
        signDoneMsg = null;
        msg = null;
    }

    /// <summary>
    /// Sets HaveRedTip when today's sign is still open (the day flag is 0 and ucSignCount &lt;
    /// ucMaxSignCount). Otherwise it sets the flag when any stage whose day threshold has been
    /// reached is not marked 1 in GetRewardState. It returns with the flag false if there is no
    /// snapshot, function 61 is locked, or there is no main player.
    /// </summary>
    public static void CheckCanGet()
    {
        HaveRedTip = false;
        if (msg == null)
            return;
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse(61, false) == false)
            return;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("NewMonthSignFlag_DAY") == 0 && msg.ucSignCount < msg.ucMaxSignCount)
        {
            HaveRedTip = true;
            return;
        }
        // GetRewardState can be empty before any panel has called SetData, so it is filled here
        // from the snapshot first.
        if(GetRewardState.Count == 0)
            SetLJData();
        if (msg.data == null)
            return;
        for (int i = 0; i < msg.data.Length; i++)
        {
            // Example: with ucCount 7 and ucSignCount 5, the stage is skipped; with ucSignCount 7
            // or more, a state other than 1 raises the tip.
            int curDay = msg.data[i].ucCount;
            if (curDay <= msg.ucSignCount)
            {
                if (!GetRewardState.ContainsKey((byte)curDay))
                    continue;
                if (GetRewardState[(byte)curDay] != 1)
                {
                    UIDayWelfare.HaveRedTip = true;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 是否第一次初始化
    /// </summary>
    private bool bInit = false;

    private GameObject ObjLJIsGet;
    private GameObject objBtnGetLJ;
    private UILabel labActiveTime;
    /// <summary>
    /// 累签进度
    /// </summary>
    private UILabel labLJProcess;
    /// <summary>
    /// 签到信息
    /// </summary>
    private UILabel labSignInfo;

    private UILabel lab_CR;
    /// <summary>
    /// One slot per cumulative stage button. SetData shows only the first msg.num of the five.
    /// </summary>
    private UILabel[] LabLJ = new UILabel[5];
    private GameObject[] objRed = new GameObject[5];
    private GameObject[] objLJ = new GameObject[5];

    private GameObject objQD;

    /// <summary>
    /// 标记累计签到奖励类型
    /// </summary>
    private int curLJType;

    private Transform tranCheck;
    /// <summary>
    /// 是否能领取当日累计礼包
    /// </summary>
    private bool BCanGet;
    /// <summary>
    /// 当天是否能签到
    /// </summary>
    private bool BCanSign;
    /// <summary>
    /// 是否还有没签到，能补签
    /// </summary>
    private bool BCanExraSign;

    /// <summary>
    /// 没有签到天数（可补签数）
    /// </summary>
    private int NoSignCount;

    /// <summary>
    /// 标记累计签到奖励对应的天数
    /// </summary>
    private byte CurRewardCount;

    /// <summary>
    /// The four reward icons of the currently selected cumulative stage.
    /// </summary>
    private Item_Good[] ItemLJRewards = new Item_Good[4];
    /// <summary>
    /// One cell per day of the 30-day grid, filled from msg.nDayReward.
    /// </summary>
    private Item_DayWelfare[] ItemWelfare = new Item_DayWelfare[30];
    /// <summary>
    /// 初始化组件
    /// </summary>
    void InitComponent()
    {
        // Guarded by bInit, so the FindChild lookups run only on the first Show.
        if (bInit)
            return;
        bInit = true;
        tranCheck = this.transform.FindChild("other/sprCheck");
        labActiveTime = this.transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();
        labSignInfo = this.transform.FindChild("Lab_CumulativeSign").GetComponent<UILabel>();
        lab_CR = this.transform.FindChild("other/Lab_CR").GetComponent<UILabel>();
        objBtnGetLJ = this.transform.FindChild("other/Btn_GetReward").gameObject;
        ObjLJIsGet = this.transform.FindChild("other/ObjLJIsGet").gameObject;
        objQD = this.transform.FindChild("Btn_QD/SpriteEffect").gameObject;
        labLJProcess = this.transform.FindChild("other/Lab_CProcess").GetComponent<UILabel>();
        // A single loop fills all three arrays: indexes 0 to 3 get reward icons, 0 to 4 get stage
        // buttons, and 0 to 29 get day cells. The child names are numbered from 1.
        for (int i = 0; i < 30; i++)
        {
            if (i < 4)
            {
                ItemLJRewards[i] = transform.FindChild("other/Item_Goods" + (i + 1)).GetComponent<Item_Good>();
            }
            if (i < 5)
            {
                objLJ[i] = transform.FindChild("other/Btn_Cumulative" + (i + 1)).gameObject;
                LabLJ[i] = objLJ[i].transform.FindChild("LabT").GetComponent<UILabel>();
                objRed[i] = objLJ[i].transform.FindChild("RedTip").gameObject;
            }
            ItemWelfare[i] = this.transform.FindChild("Items/Item_WelfareR" + (i + 1)).GetComponent<Item_DayWelfare>();
        }
    }

    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only the OK button of the make-up confirmation continues. BQ is handed over as the
        // callback, together with the make-up cost.
        if (Event == EBtnType.OK)
        {
            UIManager.Instance.TryGoodsTip_Gem(OtherSetting.BuQianCost, BQ);
        }
    }

    private void BQ()
    {
        MSGC2S_MONTHSIGN_DO msgC2S = new MSGC2S_MONTHSIGN_DO();
        // Type 2 marks a make-up sign, while the normal sign button sends type 1.
        msgC2S.ucType = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_BQ":
                // BCanExraSign comes from MonthSign_ExtraCount in UpdateSignBtnState. A
                // confirmation dialog is shown only when that count is above zero.
                if(BCanExraSign)
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(DataManager.Instance.GetString(102003), OtherSetting.BuQianCost), MessageDisposType.BuQian, OnMessageEvent, null);
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(102012));
                break;
            case "Btn_QD":
                if (BCanSign)
                {
                    MSGC2S_MONTHSIGN_DO msgC2S = new MSGC2S_MONTHSIGN_DO();
                    msgC2S.ucType = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(102013));
                }
                break;
            case "Btn_GetReward":
                if (BCanGet)
                {
                    MSGC2S_MONTHSIGN_GETEXTRAREWARD msgGet = new MSGC2S_MONTHSIGN_GETEXTRAREWARD();
                    // CurRewardCount is the day threshold of the stage last shown by
                    // ShowExtraReward, so the claim always targets the highlighted stage.
                    msgGet.ucCount = CurRewardCount;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgGet));
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(102014));
                }
                break;
            case "Btn_Cumulative1":
                // Each stage button selects msg.data at the matching index and moves the highlight
                // there.
                ShowExtraReward(msg.data[0], 0);
                break;
            case "Btn_Cumulative2":
                ShowExtraReward(msg.data[1], 1);
                break;
            case "Btn_Cumulative3":
                ShowExtraReward(msg.data[2], 2);
                break;
            case "Btn_Cumulative4":
                ShowExtraReward(msg.data[3], 3);
                break;
            case "Btn_Cumulative5":
                ShowExtraReward(msg.data[4], 4);
                break;
            default:
                break;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        SetData();
    }
    /// <summary>
    /// 设置显示数据
    /// </summary>
    public void SetData()
    {
        // The shared map is rebuilt from scratch on every refresh, so stale stage states from an
        // earlier snapshot do not linger.
        GetRewardState.Clear();
        labActiveTime.text = msg.szDesc;
        for (int i = 0; i < 30; i++)
        {
            // A day with no entry, or with goods index 0, is shown empty. Days before ucSignCount
            // are drawn as already signed.
            if (msg.nDayReward[i] == null || msg.nDayReward[i].nGoodsIndex == 0)
                ItemWelfare[i].ClearData();
            else
                ItemWelfare[i].SetRewardData(msg.nDayReward[i], i + 1, i < msg.ucSignCount);
        }
        for (int i = 0; i < msg.num; i++)
        {
            objLJ[i].SetActive(true);
            LabLJ[i].text = string.Format(DataManager.Instance.GetString(102002), msg.data[i].ucCount);
            if (!GetRewardState.ContainsKey(msg.data[i].ucCount))
            {
                GetRewardState.Add(msg.data[i].ucCount, msg.data[i].ucIsGet);
            }
            else
            {
                GetRewardState[msg.data[i].ucCount] = msg.data[i].ucIsGet;
            }
        }
        // Stage buttons beyond msg.num are hidden. For example, with num 3, buttons 4 and 5 are
        // turned off.
        for (int i = msg.num; i < 5; i++)
        {
            objLJ[i].SetActive(false);
        }
        UpdateRedTip();
        if (msg.num > 0)
        {
            // Opens the panel on the highest stage already reached.
            if (AccumulativeStage() != -1)
            {
                ShowExtraReward(msg.data[AccumulativeStage()], (byte)AccumulativeStage());
            }
            else
            {
                UnityEngine.Debug.LogError("累计签到阶段获取错误");
                return;
            }
        }
        else
        {
            HideReward();
        }
        // Type 0 only refreshes the counters and button states, without marking any day cell.
        ReshSignCount(msg.ucSignCount, 0);
    }

    /// <summary>
    /// Walks the stages from the last one backwards and returns the first index whose threshold is
    /// at most ucSignCount. With thresholds 3, 7, 15, 20, 30 and ucSignCount 10, it returns 1. If
    /// no stage is reached, it returns 0.
    /// </summary>
    private int AccumulativeStage()
    {
        int Num = msg.num - 1;
        for (int i = Num; i >= 0; i--)
        {
            if (msg.data[i].ucCount <= msg.ucSignCount)
            {
                return i;
            }
            continue;
        }
        return 0;
    }

    /// <summary>
    /// The static counterpart of the map-building loop in SetData, used when the map is empty.
    /// </summary>
    private static void SetLJData()
    {
        if (msg == null)
            return;
        for (int i = 0; i < msg.num; i++)
        {
            if (!GetRewardState.ContainsKey(msg.data[i].ucCount))
            {
                GetRewardState.Add(msg.data[i].ucCount, msg.data[i].ucIsGet);
            }
            else
            {
                GetRewardState[msg.data[i].ucCount] = msg.data[i].ucIsGet;
            }
        }
    }

    /// <summary>
    /// Stores the new sign count first, because UpdateSignBtnState and the label read it. A
    /// positive type marks the day cell at count - 1 as signed, refreshes the claim state when that
    /// day is a stage threshold, and redraws the selected stage.
    /// </summary>
    public void ReshSignCount(byte count, byte type)
    {
        msg.ucSignCount = count;
        UpdateSignBtnState();
        labSignInfo.text = string.Format(DataManager.Instance.GetString(102001), count, NoSignCount);
        if (type > 0)
        {
            ItemWelfare[count - 1].UpdateState(true);
            if (GetRewardState.ContainsKey(count))
            {
                UpdateExtraRewardState(msg.ucSignCount);
            }
            if (msg.data == null)
                return;
            ShowExtraReward(msg.data[curLJType], (byte)curLJType);
        }
    }

    public void UpdateSignBtnState()
    {
        if (!bInit)
        {
            return;
        }
        // The sign button is enabled while today's flag is 0 and the monthly maximum has not been
        // reached, and disabled when the flag is 1. In any other case, BCanSign keeps its earlier
        // value.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("NewMonthSignFlag_DAY") == 0 && msg.ucSignCount < msg.ucMaxSignCount)
        {
            BCanSign = true;
        }
        else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("NewMonthSignFlag_DAY") == 1)
        {
            BCanSign = false;
        }
        objQD.SetActive(BCanSign);
        NoSignCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MonthSign_ExtraCount");
        if (NoSignCount > 0)
        {
            BCanExraSign = true;
        }
        else
        {
            BCanExraSign = false;
        }
    }

    private void HideReward()
    {
        for (int i = 0; i < 4; i++)
        {
            ItemLJRewards[i].gameObject.SetActive(false);
        }
    }

    private void ShowExtraReward(ExtraReward extrareward, byte num)
    {
        curLJType = num;
        // The highlight moves 140 units per stage from x = -380. Stage 0 sits at -380 and stage 4
        // at 180.
        tranCheck.localPosition = new Vector3(-380 + (num * 140), -230, 0);
        CurRewardCount = extrareward.ucCount;
        lab_CR.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(102000), extrareward.ucCount);
        UpdateExtraRewardState(extrareward.ucCount);
        // Only the first four reward entries are read. An entry that is missing or has goods index
        // 0 hides its icon.
        for (int i = 0; i < 4; i++)
        {
            if (extrareward.RewardGoodsList[i] != null && extrareward.RewardGoodsList[i].nGoodsIndex > 0)
            {
                ItemLJRewards[i].gameObject.SetActive(true);
                ItemLJRewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)extrareward.RewardGoodsList[i].nGoodsIndex), (int)extrareward.RewardGoodsList[i].nGoodsNum, false);
            }
            else
            {
                ItemLJRewards[i].gameObject.SetActive(false);
            }
        }
    }

    private void UpdateExtraRewardState(byte count)
    {
        // Only the stage currently on display redraws the claim area. The red dots are refreshed
        // whatever count is passed.
        if (CurRewardCount == count)
        {
            // Not yet reached: the button and the claimed mark are hidden, and the progress shows,
            // for example, "5/7".
            if (count > msg.ucSignCount)
            {
                BCanGet = false;
                objBtnGetLJ.SetActive(false);
                ObjLJIsGet.SetActive(false);
                labLJProcess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100491), msg.ucSignCount.ToString() + "/" + count.ToString());
            }
            else
            {
                // A reached stage shows the claim button when its state is not 1, and the claimed
                // mark otherwise. It assumes the threshold is already a key in GetRewardState.
                if (GetRewardState[count] == 1)
                {
                    BCanGet = false;
                }
                else
                {
                    BCanGet = true;
                }
                labLJProcess.text = string.Empty;
                objBtnGetLJ.SetActive(BCanGet);
                ObjLJIsGet.SetActive(!BCanGet);
            }
        }
        UpdateRedTip();
    }

    private void UpdateRedTip()
    {
        if(GetRewardState.Count == 0)
            SetLJData();
        for (int i = 0; i < msg.num; i++)
        {
            // Every dot is cleared before it is re-evaluated, so a claimed stage loses its dot.
            objRed[i].SetActive(false);
            int curDay = msg.data[i].ucCount;
            if (curDay <= msg.ucSignCount)
            {
                if (!GetRewardState.ContainsKey((byte)curDay))
                    continue;
                if (GetRewardState[(byte)curDay] != 1)
                {
                    objRed[i].SetActive(true);
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Network replies are handed over through static fields and applied here on the main loop,
        // then cleared so each reply is handled once.
        if (signDoneMsg!=null)
        {
            ReshSignCount(signDoneMsg.ucSignCount, signDoneMsg.ucType);
            UIWelfare.ReSetRedTipShow = true;
            signDoneMsg = null;
        }
        if (getRewardMsg != null)
        {
            UpdateExtraRewardState(getRewardMsg.ucCount, getRewardMsg.ucIsGet);
            // The static red-dot flag is recomputed after the claim state changes and before the
            // global red-tip refresh runs.
            CheckCanGet();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UIWelfare.ReSetRedTipShow = true;
            getRewardMsg = null;
        }
    }

    public void UpdateExtraRewardState(byte count, byte isget)
    {
        // Writes the claim result both into the map, when the threshold is present, and into the
        // snapshot's stage entry. This keeps SetLJData and later refreshes consistent, after which
        // the one-argument overload redraws.
        if (GetRewardState.ContainsKey(count))
        {
            GetRewardState[count] = isget;
        }
        for (int i = 0; i < msg.num; i++)
        {
            if (msg.data[i].ucCount == count)
            {
                msg.data[i].ucIsGet = isget;
                break;
            }
        }
        UpdateExtraRewardState(count);
    }

    public void Hide()
    {
        // Resets the remembered stage to 0, the index used by the next ReshSignCount redraw.
        curLJType = 0;
        gameObject.SetActive(false);
    }
}
