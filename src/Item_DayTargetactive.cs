/*
 * Drives one row of a daily-activity list. SetData takes an ActiveInfo, caches the child widgets
 * on first use through InitComponent, and then fills the name, time, count, vitality, reward and
 * lock displays and chooses which button objects show. Clicks arrive by name through _OnClick,
 * which routes to ShowHelp or to JoinGame. JoinGame takes a per-ID entry path once the row counts
 * as open: a confirmation dialog, a match request, another window, or the info's goWay.
 * FixedUpdate animates two things SetData sets up, a once-per-second cooldown countdown and
 * trailing dots on the running time text, and Hide clears the row for reuse.
 */
using UnityEngine;

public class Item_DayTargetactive : MonoBehaviour
{

    ActiveInfo activeInfo;
    /// <summary>
    /// Fixed at three reward slots; InitComponent fills them from the children Item_Goods1 to
    /// Item_Goods3, and SetData hides any slot past the info's reward count.
    /// </summary>
    Item_Good[] GoodsList = new Item_Good[3];
    UISprite sprite;
    UILabel lab_Name;
    UILabel lab_Time;
    UILabel lab_Num;
    UILabel lab_HYD;

    UILabel lab_VipNum;
    UILabel lab_VitalityS;
    UILabel lab_Db;
    UILabel lab_CDT;

    /// <summary>
    /// Guards InitComponent so the child lookups run only once, on the first SetData.
    /// </summary>
    bool bInit = false;

    GameObject sprLock;
    GameObject objRedTip;
    /// <summary>
    /// Set by SetData: false while locked, true for ActiveState 4 or when isOpenOneDay is set.
    /// JoinGame refuses entry unless this or canOpenOutTime holds.
    /// </summary>
    bool isOpen = false;

    /// <summary>
    /// Mirrors CanEnterOutOfTime == 1 and lets JoinGame proceed even while isOpen is false.
    /// </summary>
    bool canOpenOutTime = false;


    /// <summary>
    /// When true, FixedUpdate appends cycling dots to dian through SetStep; SetData sets it only
    /// for ActiveState 4 with a nonzero timeDuration.
    /// </summary>
    bool bUpdateTips;
    /// <summary>
    /// Base text of lab_Time at the moment the dots start, so each SetStep rebuilds from it instead
    /// of appending to the label.
    /// </summary>
    string dian = string.Empty;

    /// <summary>
    /// Copy of the info ID that JoinGame branches on.
    /// </summary>
    public int itemIndex = 0;

    GameObject objGo;//领取按钮
    GameObject objBuy; //购买按钮
    GameObject objOver;//完成按钮
    GameObject objHelpF;//协助战按钮
    UILabel lab_HFV;
    UILabel btnName;
    public int RoomIndex = 0;

    /// <summary>
    /// Resolves every child widget by path; a missing child makes the chained GetComponent or
    /// gameObject call throw, so the row object must contain all of these names.
    /// </summary>
    void InitComponent()
    {
        if (bInit) return;

        bInit = true;

        for (int i = 0; i < 3; i++)
        {
            GoodsList[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }

        sprite = transform.FindChild("bg_info").GetComponent<UISprite>();
        lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        lab_Time = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        lab_Num = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        lab_HYD = transform.FindChild("Lab_HYD").GetComponent<UILabel>();
        lab_CDT = transform.FindChild("Lab_CDT").GetComponent<UILabel>();
        lab_VipNum = transform.FindChild("Lab_VipNum").GetComponent<UILabel>();
        lab_VitalityS = transform.FindChild("Lab_VitalityS").GetComponent<UILabel>();
        lab_Db = transform.FindChild("Lab_db").GetComponent<UILabel>();
        sprLock = transform.FindChild("SprLock").gameObject;
        objRedTip = transform.FindChild("RedTip").gameObject;
        objHelpF = transform.FindChild("btn_HelpFight").gameObject;
        lab_HFV = transform.FindChild("Lab_HFV").GetComponent<UILabel>();
        // This label sits inside btn_GetReward, so the text SetData writes here renames the reward
        // button.
        btnName = transform.FindChild("btn_GetReward/lab").GetComponent<UILabel>();
        objGo = transform.FindChild("btn_GetReward").gameObject;
        objBuy = transform.FindChild("btn_BuyCount").gameObject;
        objOver = transform.FindChild("bg_over").gameObject;
    }

    /// <summary>
    /// While the stored value under this key reads below zero, _OnClick shows the help-fight
    /// confirmation; ticking its box stores 1, so later clicks go straight to JoinGame.
    /// </summary>
    const string Key_HelpFight = "Active_HF";

    /// <summary>
    /// Uses a fixed help text ID when the info's HelpIndex is 0 and the info's own index otherwise.
    /// Nothing is shown until SetData has assigned activeInfo.
    /// </summary>
    void ShowHelp()
    {
        if (activeInfo != null)
        {
            if (activeInfo.HelpIndex == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowHelp(191024, 100242, NGUIText.Alignment.Left);
                return;
            }
            UnitySingleton<UIManager>.Instance.ShowHelp(activeInfo.HelpIndex, 100242, NGUIText.Alignment.Left);
        }

    }

    /// <summary>
    /// Callback for the confirmation dialog JoinGame opens for ID 7; only OK on
    /// ActiveEnterTradeScene sends the region-entry request, and every other button does nothing.
    /// </summary>
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            if (messageType == MessageDisposType.ActiveEnterTradeScene)
            {
                MSGC2S_FAMILY_ENTERREGION msg = new MSGC2S_FAMILY_ENTERREGION();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
    }


    /// <summary>
    /// Entry point for the reward and help-fight buttons. IDs 7, 56 and 17 have fixed handling. Any
    /// other ID is first checked for the IsCommunity requirement and then handed to goWay, and the
    /// activity window closes and records its current page for reopening only when GoWay returns
    /// true.
    /// </summary>
    void JoinGame()
    {
        if (isOpen || canOpenOutTime)
        {
            // Checks run in order: family id, level 160, then any current family quest. The first
            // one that fails shows its tip and stops.
            if (itemIndex == 7)
            {
                if (UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531028));
                    return;
                }
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 160)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501667));
                    return;
                }
                // If any current quest has either family type, the quest window opens instead of
                // the dialog, with wantOpenUI set to 2, the activity window set to its
                // day-activity tab, and reopen data linking UIGameActive and UIQuest.
                for (int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; i++)
                {
                    Quest mq = UnitySingleton<QuestManager>.Instance.NowQuestList[i];
                    if (mq.m_nQuestType == EQuestType.QUESTTYPE_FAMILY || mq.m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
                    {
                        UIQuest.wantOpenUI = 2;
                        UIGameActive.wanShowUI = UIGACITVE_TYPE.DAYACTIVE;
                        UIManager.SetUIReOpenData(UI_ID_NAME.UIGameActive, UI_ID_NAME.UIQuest, null);
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
                        return;
                    }
                }
                // No family quest was found, so the player is asked to confirm and OnMessageEvent
                // sends the entry request on OK.
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100464, MessageDisposType.ActiveEnterTradeScene, OnMessageEvent);

            }
            else if (itemIndex == 56)
            {
                // Needs a trade info with a nonzero familyid; otherwise a tip is shown and no
                // match request goes out.
                if (UnitySingleton<TradeManager>.Instance.myTradeInfo == null || UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199926));
                    return;
                }
                MSGC2S_CREATEMATCH msg = new MSGC2S_CREATEMATCH();
                msg.index = 403;
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_CREATEMATCH>(msg);
            }
            else if (itemIndex == 17)
            {
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIGameActive);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFKSY);
            }
            else if (activeInfo.IsCommunity == 1 && UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199001));
            }
            else if (activeInfo.goWay.GoWay(62))
            {
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIGameActive);
                UIManager.SetUIReOpenData(UIGameActive.curShowUIType);
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100449));
        }
    }
    /// <summary>
    /// Seconds left on the cooldown. SetData derives it from the stored end time minus server time,
    /// and FixedUpdate decrements it.
    /// </summary>
    int RoomCountdown = 0;
    bool bUpdateCDT;
    /// <summary>
    /// Time left until the next one-second countdown tick in FixedUpdate.
    /// </summary>
    float updatetime = 1.0f;

    /// <summary>
    /// Rebuilds the row from act. Displays are filled in a fixed order, and later blocks overwrite
    /// earlier ones: the vitality block may replace lab_Num, and ID 59 may override the button
    /// choice.
    /// </summary>
    public void SetData(ActiveInfo act)
    {
        RoomIndex = act.RoomIndex;
        // The GameObject name becomes the ID text; Hide sets it back to "0".
        name = act.ID.ToString();
        gameObject.SetActive(true);

        itemIndex = act.ID;

        // InitComponent has to run before the first widget access below, since every field it
        // fills is used without a null check.
        InitComponent();
        activeInfo = act;
        isOpen = false;
        canOpenOutTime = (act.CanEnterOutOfTime == 1);
        sprite.spriteName = act.spriteName;
        lab_Name.text = UnitySingleton<DataManager>.Instance.GetString(act.NameIndex);

        // For ID 7 the red tip shows while the player's script count is below MaxCount. Other IDs
        // need isJoinState and a level at or above LevelLimit.
        if (act.ID == 7)
        {
            objRedTip.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.Script) < act.MaxCount));
        }
        else
        {
            objRedTip.SetActive(act.isJoinState && !(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < act.LevelLimit));
        }

        // Slot i shows only if the info lists an i-th reward and GoodsManager knows its Index. For
        // example, with two rewards the third slot is hidden, and an unknown good hides its own
        // slot.
        for (int i = 0; i < 3; i++)
        {
            if (i >= act.rewardgoods.goodsitem.Count)
            {
                GoodsList[i].gameObject.SetActive(false);
                continue;
            }

            GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(act.rewardgoods.goodsitem[i].Index);
            GoodsList[i].gameObject.SetActive(goodData != null);
            if (goodData != null)
            {
                GoodsList[i].SetData(goodData, act.rewardgoods.goodsitem[i].num);
            }
        }

        lab_HYD.text = string.Empty;

        // Locked when ActiveState is 0 or AlwaysLock is 1. AlwaysLock takes a fixed lock text;
        // otherwise the lock text carries the level limit converted by Helper.SupremeLvDaiLv.
        sprLock.SetActive((act.ActiveState == 0 || act.AlwaysLock == 1));
        if (act.ActiveState == 0 || act.AlwaysLock == 1)
        {
            isOpen = false;
            if (act.AlwaysLock == 1)
            {
                sprLock.transform.FindChild("Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(900081);
            }
            else
            {
                sprLock.transform.FindChild("Lab").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530041), Helper.SupremeLvDaiLv((uint)act.LevelLimit));
            }
        }
        else if (act.ActiveState == 4)
        {
            isOpen = true;
        }

        lab_Db.gameObject.SetActive(false);
        bUpdateTips = false;
        // A nonzero timeDuration shows the duration in red. For ActiveState 4 this is replaced by
        // a green running text, which also becomes the base for the dot animation. With no
        // duration, the all-day text shows in green.
        if (act.timeDuration != 0)
        {
            lab_Time.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(191026), UnitySingleton<DataManager>.Instance.GetString(act.timeDuration));
            lab_Time.text = Helper.SetColor(lab_Time.text, MyColor.GetColor(EMyColor.Red));

            if (act.ActiveState == 4)
            {
                lab_Time.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(191027), UnitySingleton<DataManager>.Instance.GetString(act.timeDuration));
                lab_Time.text = "[" + MyColor.GetColor(EMyColor.Green) + "]" + lab_Time.text;
                dian = lab_Time.text;
                bUpdateTips = true;
            }
        }
        else
        {
            lab_Time.text = UnitySingleton<DataManager>.Instance.GetString(act.iswantallday);
            lab_Time.text = Helper.SetColor(lab_Time.text, MyColor.GetColor(EMyColor.Green));
        }

        // Runs after the lock check, so isOpenOneDay makes the row open even when it was marked
        // locked above. SpecialType 1 also shows the double-time label.
        if (act.isOpenOneDay)
        {
            isOpen = true;
            if (act.SpecialType == 1)
            {
                lab_Db.gameObject.SetActive(true);
                IsDoubletime(act.nextActiveTime, act.ActiveState);
            }

        }

        // MaxCount -1 shows a fixed text and -2 shows nothing. Otherwise the count is clamped:
        // count 3 with MaxCount 5 shows "3/5" in green, and count 7 shows "5/5" in red.
        if (act.MaxCount == -1)
        {
            lab_Num.text = UnitySingleton<DataManager>.Instance.GetString(150637);
            lab_VipNum.text = string.Empty;
        }
        else if (act.MaxCount == -2)
        {
            lab_Num.text = string.Empty;
            lab_VipNum.text = string.Empty;
        }
        else
        {
            string s = string.Empty;
            int count = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.Script);
            if (count < act.MaxCount)
            {
                s = count.ToString() + "/" + act.MaxCount;
                s = MyColor.GetColor(s, EMyColor.Green);
            }
            else
            {
                s = act.MaxCount.ToString() + "/" + act.MaxCount;
                s = MyColor.GetColor(s, EMyColor.Red);
            }
            lab_Num.text = s;
            lab_VipNum.text = UnitySingleton<ActiveManager>.Instance.GetVipCountStr(act.ID);
        }


        // This block runs only for a nonzero VitalityIndex; it recomputes the count, the cooldown
        // and the vitality points.
        MyDayActiveInfo myActInfo = new MyDayActiveInfo();
        lab_VitalityS.gameObject.SetActive(false);
        lab_CDT.text = string.Empty;
        RoomCountdown = 0;
        if (act.VitalityIndex != 0)
        {
            myActInfo = UnitySingleton<DataManager>.Instance.GetMyDayActiveInfo(act.VitalityIndex);

            int hy = 0;
            // When GetDayVitalityIsOneGet is true, points scale with progress, multiplying before
            // dividing: curval 2, HYDcount 10 and MaxCount 5 give 2*10/5 = 4. Otherwise the player
            // gets all or nothing, decided by the state flag.
            if (UnitySingleton<DataManager>.Instance.GetDayVitalityIsOneGet(act.VitalityIndex))
            {
                hy = myActInfo.curval * act.HYDcount / act.MaxCount;
            }
            else
            {
                hy = myActInfo.state != 0 ? act.HYDcount : 0;
            }

            // The limit adds the player's values stored under buyData and ItemVar. For example,
            // MaxCount 5 with 2 bought and curval 2 shows "2/7" in green, and curval 9 shows "7/7"
            // in red.
            if (act.MaxCount > 0)
            {
                string vs = string.Empty;
                int maxC = act.MaxCount;
                if (!string.IsNullOrEmpty(act.buyData))
                {
                    maxC += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.buyData);
                }
                if (!string.IsNullOrEmpty(act.ItemVar))
                {
                    maxC += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.ItemVar);
                }
                if (myActInfo.curval >= maxC)
                {
                    vs = maxC + "/" + maxC;
                }
                else
                {
                    vs = myActInfo.curval + "/" + maxC;
                }
                if (myActInfo.curval < maxC)
                {
                    vs = MyColor.GetColor(vs, EMyColor.Green);
                }
                else
                {
                    vs = MyColor.GetColor(vs, EMyColor.Red);
                }
                lab_Num.text = vs;
            }

            // The same sum as maxC, recomputed for the cooldown test, which also runs when
            // MaxCount is not positive.
            int maxCount = act.MaxCount;
            if (!string.IsNullOrEmpty(act.buyData))
            {
                maxCount += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.buyData);
            }
            if (!string.IsNullOrEmpty(act.ItemVar))
            {
                maxCount += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.ItemVar);
            }


            // The value under cooldownscriptvar is read as an end time in server seconds: an end
            // time of 1000 at server time 940 gives a 60-second countdown. No countdown shows once
            // curval reaches the limit or the end time has passed.
            if (string.IsNullOrEmpty(act.cooldownscriptvar) || myActInfo.curval >= maxCount)
            {
                RoomCountdown = 0;
                lab_CDT.text = string.Empty;
            }
            else
            {
                int tempTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(act.cooldownscriptvar);
                if (tempTime > Global.ServerTimeForSecond)
                {
                    RoomCountdown = (int)(tempTime - Global.ServerTimeForSecond);
                    ShowColdDown();
                    bUpdateCDT = true;
                }
                else
                {
                    RoomCountdown = 0;
                    lab_CDT.text = string.Empty;
                    bUpdateCDT = false;
                }
            }

            // Clamps the shown points to HYDcount, so 12 points against a HYDcount of 10 show
            // "10/10".
            if (hy >= act.HYDcount)
            {
                lab_HYD.text = act.HYDcount + "/" + act.HYDcount;
            }
            else
            {
                lab_HYD.text = hy + "/" + act.HYDcount;
            }

            // The vitality status label shows only when the stage state is nonzero.
            lab_VitalityS.gameObject.SetActive(!(myActInfo.state == 0));
            lab_VitalityS.text = MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(199002), EMyColor.Green);
        }

        // For ActiveState 4 or -1 the reward button gets a label. A BtnName of zero or less is
        // replaced on the info itself with a default text ID, so later calls find it already set.
        if (act.ActiveState == 4 || act.ActiveState == -1)
        {
            if (act.BtnName <= 0)
            {
                act.BtnName = 191029;
            }
            btnName.text = UnitySingleton<DataManager>.Instance.GetString(act.BtnName);
        }

        // btnState is read only after this call. Values 1 to 4 each select one button object, and
        // the reward button also needs a nonzero ActiveState and no AlwaysLock.
        act.TrySetBtnState();

        //如果活动状态为0就是没有开启状态,不让领取
        objGo.SetActive(act.btnState == 1 && act.ActiveState != 0 && !(act.AlwaysLock == 1));
        objBuy.SetActive(act.btnState == 2);
        objOver.SetActive(act.btnState == 3);
        objHelpF.SetActive(act.btnState == 4);
        lab_HFV.text = act.btnState != 4 ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(531651), act.AssistFightValue);

        // While ActiveManager reports a positive end time for ID 59, the reward button shows
        // alone, whatever btnState says.
        if (act.ID == 59)
        {
            if (UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(59) > 0)
            {
                objGo.SetActive(true);
                objBuy.SetActive(false);
                objOver.SetActive(false);
                objHelpF.SetActive(false);
                lab_HFV.text = string.Empty;
            }
        }
    }


    /// <summary>
    /// Picks the first text when server UTC time has reached actTime and actState is 0 or below or
    /// 4 or above, and the second otherwise. Elapsed seconds are truncated toward zero, so a time
    /// just under a second before actTime already counts as reached.
    /// </summary>
    void IsDoubletime(System.DateTime actTime, int actState)
    {
        lab_Db.text = string.Empty;
        int timeTick = (int)(Helper.GetServerUTCTime() - actTime).TotalSeconds;
        if (timeTick >= 0 && (actState <= 0 || actState >= 4))
        {
            lab_Db.text = UnitySingleton<DataManager>.Instance.GetString(191031);
        }
        else
        {
            lab_Db.text = UnitySingleton<DataManager>.Instance.GetString(191030);
        }

        // Logs an error only if the fetched text came back empty.
        if (string.IsNullOrEmpty(lab_Db.text))
        {
            Debug.LogError(">>>>>>写错了");
        }
    }


    /// <summary>
    /// Clears the countdown value and text and renames the row before deactivating it; FixedUpdate
    /// does not run while the object is inactive.
    /// </summary>
    public void Hide()
    {
        lab_CDT.text = string.Empty;
        RoomCountdown = 0;
        name = "0";
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Formats RoomCountdown seconds through Helper's SetLastTimeShow into the cooldown template
    /// text.
    /// </summary>
    void ShowColdDown()
    {
        lab_CDT.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531051), MySingleton<Helper>.Instance.SetLastTimeShow(RoomCountdown, 2));
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step. Each time the accumulator drops
    /// below 0.01 it refills to one second, one second comes off the countdown, and the text is
    /// rewritten. The text is cleared once the countdown reaches zero.
    /// </summary>
    void FixedUpdate()
    {
        if (bUpdateCDT)
        {
            updatetime -= Time.deltaTime;

            if (updatetime < 0.01f)
            {
                updatetime = 1.0f;

                RoomCountdown--;
                ShowColdDown();

                if (RoomCountdown <= 0)
                {
                    bUpdateCDT = false;
                    lab_CDT.text = string.Empty;
                }
            }
        }

        // Advances the dot animation once more than 0.4 seconds of fixed time have built up.
        if (bUpdateTips)
        {
            temp += Time.fixedDeltaTime;
            if (temp > 0.4f)
            {
                SetStep();
                temp = 0;
            }
        }
    }

    /// <summary>
    /// temp accumulates time toward the next dot step, and step is the position in the dot cycle.
    /// </summary>
    float temp = 0;
    int step = 0;

    /// <summary>
    /// step is incremented before the switch, so the calls show one, two and three dots. The fourth
    /// call hits the default, shows the bare text and resets step to 0, so one cycle takes about
    /// 1.6 seconds.
    /// </summary>
    void SetStep()
    {
        if (lab_Time != null)
        {
            step++;
            switch (step)
            {
                case 0:
                    lab_Time.text = dian;
                    break;
                case 1:
                    lab_Time.text = dian + ".";
                    break;
                case 2:
                    lab_Time.text = dian + "..";
                    break;
                case 3:
                    lab_Time.text = dian + "...";
                    break;
                default:
                    lab_Time.text = dian;
                    step = 0;
                    break;
            }
        }

    }

    /// <summary>
    /// Callback for the help-fight confirmation. On OK, a ticked box stores 1 under Key_HelpFight
    /// before JoinGame runs; any other button does nothing.
    /// </summary>
    void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.ActiveHelpFight:
                #region 活动协助战
                {
                    if (Event == EBtnType.OK)
                    {
                        if (bCheck)
                        {
                            LocalSetting.SetOnlineSetting(Key_HelpFight, 1);
                        }
                        JoinGame();
                    }
                }
                #endregion
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Routes by button name and ignores names other than the three listed.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ObjHelp":
                {
                    ShowHelp();
                }
                break;
            case "btn_GetReward":
                {
                    JoinGame();
                }
                break;
            case "btn_HelpFight":
                {
                    if (LocalSetting.GetOnlineSetting(Key_HelpFight) < 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(531652), MessageDisposType.ActiveHelpFight, OnMessageTip);
                    }
                    else
                    {
                        JoinGame();
                    }
                }
                break;
            default:
                break;
        }
    }
}
