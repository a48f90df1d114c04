/*
 * Runs the arena main window. Init caches the child widgets once. SetData fills rank, tier, score,
 * win count, remaining entries and up to five player slots from DataManager.arenaRankInfo, and
 * ShowRecord fills the record panel from a reply message. Other code asks for refreshes by setting
 * the static flags bUpdateData, bUpdateRedTip and up_reward, which FixedUpdate polls, clears and
 * turns into a SetData call, a red-dot update or a redraw of the reward buttons. Clicks arrive by
 * button name in _OnClick, which sends network requests or hands over to the shop or rank windows.
 * The two daily-reward buttons read player int data under the keys "ArenaSuc_1" and "ArenaBat_5",
 * and the values 1 and 2 decide which overlay is shown and what a click does.
 */
using UnityEngine;
public class UIArena : UIWindow
{
    /// <summary>
    /// Guards Init so the FindChild lookups run only once. Init is called from InitUI, SetData and
    /// FixedUpdate because a data refresh can arrive before InitUI has run.
    /// </summary>
    bool bInit = false;
    UILabel labRank;	//排名
    UILabel labLvl;	//段位
    UILabel labScore;	//积分
    UILabel labWin;	//胜场
    UISprite sprLvl;	//ICON
    Item_Arena[] itemList = new Item_Arena[5];		//玩家提示
    /// <summary>
    /// Record slot children are numbered from 1 (Item_Record1 to Item_Record5), while the player
    /// slots are numbered from 0.
    /// </summary>
    Item_ArenaRecord[] item_RecordList = new Item_ArenaRecord[5];
    GameObject enterRed;
    GameObject uiRecord;
    UILabel labRecordTip;
    /// <summary>
    /// Static request flags that other code sets and FixedUpdate consumes. Each flag is reset to
    /// false before its work is done, so one set causes one refresh on the next fixed step.
    /// </summary>
    public static bool bUpdateData = false;
    public static bool bUpdateRedTip = false;
    public static bool up_reward = false;

    UILabel labTime; //说明
    UILabel labCount;
    UILabel labType;
    UILabel labLevel;
    UILabel labDesc;

    GameObject objWin_1;
    GameObject objWin_1_over;
    GameObject objZhan_5;
    GameObject objZhan_5_over;

    ParticleSystem OneEffect;
    ParticleSystem FiveEffect;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labRank = transform.FindChild("Function/Lab_Rank").GetComponent<UILabel>();
        labLvl = transform.FindChild("Function/Lab_Lvl").GetComponent<UILabel>();
        labScore = transform.FindChild("Function/Lab_Score").GetComponent<UILabel>();
        labWin = transform.FindChild("Function/Lab_Win").GetComponent<UILabel>();
        sprLvl = transform.FindChild("Function/Icon").GetComponent<UISprite>();
        labCount = transform.FindChild("f1/labCout").GetComponent<UILabel>();
        labTime = transform.FindChild("f1/labTime").GetComponent<UILabel>();
        labType = transform.FindChild("f1/labType").GetComponent<UILabel>();
        labLevel = transform.FindChild("f1/labLevel").GetComponent<UILabel>();
        labDesc = transform.FindChild("f1/labDesc").GetComponent<UILabel>();
        enterRed = transform.FindChild("BtnList/Btn_Enter/Icon_red").gameObject;
        uiRecord = transform.FindChild("UIRecord").gameObject;
        labRecordTip = transform.FindChild("UIRecord/_LabelTip").GetComponent<UILabel>();
        objWin_1 = transform.FindChild("BtnList/Btn1/effect").gameObject;
        objWin_1_over = transform.FindChild("BtnList/Btn1/over").gameObject;
        OneEffect = transform.FindChild("BtnList/Btn1/effect_bao").GetComponent<ParticleSystem>();
        objZhan_5 = transform.FindChild("BtnList/Btn5/effect").gameObject;
        objZhan_5_over = transform.FindChild("BtnList/Btn5/over").gameObject;
        FiveEffect = transform.FindChild("BtnList/Btn5/effect_bao").GetComponent<ParticleSystem>();
        for (int i = 0; i < 5; i++)
        {
            itemList[i] = transform.FindChild("PlayerList/Item_player" + i).GetComponent<Item_Arena>();
        }
        for (int i = 0; i < 5; i++)
        {
            item_RecordList[i] = transform.FindChild("UIRecord/Item_Record" + (i + 1)).GetComponent<Item_ArenaRecord>();
        }
    }
    /// <summary>
    /// Only sends the arena info query and returns true. It neither shows the window nor fills any
    /// widget.
    /// </summary>
    static public bool TryOpen()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_QUERYINFO>();
        return true;
    }
    public override void InitUI()
    {
        Init();
        base.InitUI();
    }
    public override void Show()
    {
        base.Show();
        SetUISShow();
    }

    /// <summary>
    /// Maps each reward button's stored state to its two overlays: 1 shows the effect object, 2
    /// shows the over object, and any other value hides both. FixedUpdate's up_reward branch
    /// repeats this mapping, so a change here must be made there too.
    /// </summary>
    void SetUISShow()
    { 
       int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ArenaSuc_1");
       if (value == 1)
       {
           objWin_1.SetActive(true);
           objWin_1_over.SetActive(false);
       }
       else if (value == 2)
       {
           objWin_1.SetActive(false);
           objWin_1_over.SetActive(true);
       }
       else
       {
           objWin_1.SetActive(false);
           objWin_1_over.SetActive(false);
       }

       value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ArenaBat_5");
       if (value == 1)
       {
           objZhan_5.SetActive(true);
           objZhan_5_over.SetActive(false);
       }
       else if (value == 2)
       {
           objZhan_5.SetActive(false);
           objZhan_5_over.SetActive(true);
       }
       else
       {
           objZhan_5.SetActive(false);
           objZhan_5_over.SetActive(false);
       }
    }

    void SetData()
    {
        // Returns before Init when no rank data has arrived, so no widget is touched until
        // arenaRankInfo is set.
        MSGS2C_NEWARENA_RANKLIST msg = UnitySingleton<DataManager>.Instance.arenaRankInfo;
        if (msg == null)
            return;
        Init();
        sprLvl.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(msg.score,msg.rank);
        labLvl.text = UnitySingleton<DataManager>.Instance.GetArenaLevelString(msg.score, msg.rank);
        labRank.text = msg.rank + UnitySingleton<DataManager>.Instance.GetString(150254);
        labScore.text = msg.score + UnitySingleton<DataManager>.Instance.GetString(150256);
        labWin.text = msg.wincount + UnitySingleton<DataManager>.Instance.GetString(150255);
        // Remaining entries are 10 minus the EML_ARENACOUNT value. For example, a value of 3
        // passes 7 and 10 to format string 531017. UpdateCount repeats this line.
        labCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531017), 10 - GameCurrency.GetCurrency(EMoneyList.EML_ARENACOUNT), 10);
        labTime.text = UnitySingleton<DataManager>.Instance.GetString(510502);
        labType.text = UnitySingleton<DataManager>.Instance.GetString(510503);
        labLevel.text = UnitySingleton<DataManager>.Instance.GetString(510504);
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(510505);

        // The enter button's red dot follows ChechRedTip, which is true whenever EML_ARENACOUNT is
        // nonzero.
        enterRed.gameObject.SetActive(ChechRedTip());
       
       
        // All five slots are hidden first, and only the first msg.num entries are passed to
        // SetData, so slots at index msg.num and above stay hidden. With msg.num 3, slots 3 and 4
        // stay off.
        for (int i = 0; i < 5; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < msg.num; i++)
        {
            itemList[i].SetData(msg.data[i]);
        }
        // Clears only the local variable. DataManager.arenaRankInfo keeps the message, and
        // UIArenaLoading later reads the player's score and rank from it.
        msg = null;
    }
    /// <summary>
    /// Opens the record panel and fills at most five rows. With info.num 7 only the first five
    /// records are shown, and the empty-list tip label is visible only when info.num is 0.
    /// </summary>
    public void ShowRecord(MSGS2C_NEWARENA_RECORDLIST info)
    {
        uiRecord.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            item_RecordList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < info.num; i++)
        {
            if (i < 5)
            {
                item_RecordList[i].SetData(info.data[i]);
            }
        }
        labRecordTip.gameObject.SetActive(info.num == 0);
    }
    /// <summary>
    /// Refreshes only the remaining-count label, using the same 10 minus EML_ARENACOUNT formula as
    /// SetData.
    /// </summary>
    public void UpdateCount()
    {
        labCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531017), 10 - GameCurrency.GetCurrency(EMoneyList.EML_ARENACOUNT), 10);
    }
    public void ClearEnterTime()
    {
       
    }
    /// <summary>
    /// Dispatches on the clicked button's name. Unknown names reach the default case and do
    /// nothing.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Shop":
                MSGC2S_SHOPOPEN msgAAShop = new MSGC2S_SHOPOPEN();
                msgAAShop.nShopID = 2;
                // Shop 2 is requested directly over the game connection. Reopen data pairing
                // UIArena with UIShop is then registered before this window hides.
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgAAShop));
                UIManager.SetUIReOpenData(UI_ID_NAME.UIArena, UI_ID_NAME.UIShop, null);
                ClearReOpenInfo();
                Hide();
                break;
            case "Btn_Record":
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_QUERYRECORD>();
                break;
            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(150236, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_Rank":
                UIManager.SetUIReOpenData(UI_ID_NAME.UIArena, UI_ID_NAME.UIRank, null);
                UnitySingleton<UIManager>.Instance.OpenRank(ERANKLIST.RANK_USER_ARENA);
                ClearReOpenInfo();
                Hide();
                break;
            case "Btn_Enter":
                // Matching needs an equipped weapon. Without one, a system tip is shown and the
                // method returns before the match request is sent.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WEAPON) == null)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150474));
                    return;
                }
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_BEGINMATCH>();
                break;
            case "Btn_Close":
                Hide();
                break;
            case "Btn_CloseRecord":
                uiRecord.SetActive(false);
                break;
            case "Btn1":
                Win(1);
                break;
            case "Btn5":
                Zhan(5);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// State 0 and state 2 only show tips 510508 and 510510. State 1 sends a daily reward request
    /// with type 0 and count num, then plays the burst effect at once without waiting for a reply.
    /// Other values do nothing. The overlays are not changed here; they change when up_reward is
    /// next handled or the window is shown again.
    /// </summary>
    void Win(int num)
    {
        int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ArenaSuc_" + num.ToString ());
        if (value == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510508));
        }
        else if (value == 1)
        {
            MSGC2S_NEWARENA_DAILYREWARD msg = new MSGC2S_NEWARENA_DAILYREWARD();
            msg.type = 0;
            msg.count =(byte) num;
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_DAILYREWARD>(msg);
            OneEffect.Play();
        }
        else if (value == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510510));
        }
    }

    /// <summary>
    /// Same flow as Win, but for the "ArenaBat_" key, with type 1, tip 510509 for state 0, and
    /// FiveEffect. The value 5 fits the byte count field.
    /// </summary>
    void Zhan(int num)
    {
        int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ArenaBat_" + num.ToString());
        if (value == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510509));
        }
        else if (value == 1)
        {
            MSGC2S_NEWARENA_DAILYREWARD msg = new MSGC2S_NEWARENA_DAILYREWARD();
            msg.type = 1;
            msg.count = (byte)num;
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_DAILYREWARD>(msg);
            FiveEffect.Play();
        }
        else if (value == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510510));
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
    void _SendNewArenaMsg()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_BUGCOUNT>();
    }
    void FixedUpdate()
    {
        if (bUpdateData)
        {
            bUpdateData = false;
            SetData();
        }
        // Init runs first because the red dot can be requested before the window has been
        // initialised.
        if (bUpdateRedTip)
        {
            Init();
            bUpdateRedTip = false;
            enterRed.gameObject.SetActive(ChechRedTip());
           
        }
        if (up_reward)
        {
            Init();
            up_reward = false;
            // Unlike SetUISShow, this redraw checks MainPlayer for null and leaves the overlays
            // unchanged when there is no main player.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            {
                int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ArenaSuc_1");
                if (value == 1)
                {
                    objWin_1.SetActive(true);
                    objWin_1_over.SetActive(false);
                }
                else if (value == 2)
                {
                    objWin_1.SetActive(false);
                    objWin_1_over.SetActive(true);
                }
                else
                {
                    objWin_1.SetActive(false);
                    objWin_1_over.SetActive(false);
                }

                value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("ArenaBat_5");
                if (value == 1)
                {
                    objZhan_5.SetActive(true);
                    objZhan_5_over.SetActive(false);
                }
                else if (value == 2)
                {
                    objZhan_5.SetActive(false);
                    objZhan_5_over.SetActive(true);
                }
                else
                {
                    objZhan_5.SetActive(false);
                    objZhan_5_over.SetActive(false);
                }
            }
        }
      
    }
    static public bool ChechRedTip()
    {
        return GameCurrency.GetCurrency(EMoneyList.EML_ARENACOUNT) != 0;
    }
    static public bool CheckArena()
    {
        bool bRewardCan = false;
        return bRewardCan;
    }
}
