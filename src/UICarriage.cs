/*
 * Drives the carriage minigame window, which shows the current carriage, its experience and gold
 * reward, the refresh cost and runs left, and sends start and refresh requests to the server. Show
 * calls Init once to look up the widgets and fill the reward slots, then UpdateData and
 * UpdateCarriage fill in the labels from the player data and the carriage config. Button clicks go
 * through _OnClick, and confirm dialogs return through OnMessageTip. The static flags bUpdate and
 * bRefresh are polled in FixedUpdate to redraw the window and, when the max toggle is on, to keep
 * refreshing until the top carriage or an unaffordable cost stops it.
 */
using System.Collections;
using System.Timers;
using System;
using UnityEngine;

/// <summary>
/// 马车玩法界面
/// </summary>
public class UICarriage : UIWindow
{   
    private const string Key_Up = "Carriage_Up";
    private const string Key_Start = "Carriage_Start";

    /// <summary>
    /// Set by the first Init so that widget lookups and reward slot setup run only once for each
    /// window instance.
    /// </summary>
    private bool bInit;
	private UILabel labNum;
	private UILabel labName;
    private UILabel labGem;
    private UILabel labExp;
    private UILabel labGold;
    private UILabel labBtn;
    private UILabel labGem1;
    private UISprite gemIcon;
    private UISprite sprBtn1; 
    private UISprite sprBtn2; 
    private UITexture[] iconList = new UITexture[4];
    private Transform effectCheck;
    private ParticleSystem effectUpdate;
    private UIToggle  check;
    private UIToggle checkIns;
    private int checkType;
    private int needCost;
    private int costType;
    private bool bMax;
    private bool canRefresh;
    private bool  startRefresh;
    private Coroutine refreshRoutine;
    private bool canStart = true;

    /// <summary>
    /// Static flags polled and cleared in FixedUpdate; bUpdate redraws everything and bRefresh
    /// handles the result of one refresh.
    /// </summary>
    public static bool bUpdate;
    public static bool bRefresh;

    private void Init()
    {
        if (bInit == true)
            return;

        bInit = true;

        labNum = transform.FindChild("Function/Lab_Num").GetComponent<UILabel>();
        labName = transform.FindChild("Function/Lab_Name").GetComponent<UILabel>();
        labGem = transform.FindChild("Function/Lab_gem").GetComponent<UILabel>();
        labGem1 = transform.FindChild("Function/Lab_gem1").GetComponent<UILabel>();
        labExp = transform.FindChild("Function/Lab_Exp").GetComponent<UILabel>();
        labGold = transform.FindChild("Function/Lab_Gold").GetComponent<UILabel>();
        labBtn  = transform.FindChild("Btn_Update/_Label").GetComponent<UILabel>();
        sprBtn2 = transform.FindChild("Btn_Update/Background").GetComponent<UISprite>();
        sprBtn1 = transform.FindChild("Btn_Start/Background").GetComponent<UISprite>();
        gemIcon = transform.FindChild("Frame/gem_icon").GetComponent<UISprite>();
        effectCheck = transform.FindChild("effect_xuanzhe");
        effectUpdate = transform.FindChild("effect_shuaxin").GetComponent<ParticleSystem>();
        check = transform.FindChild("Check").GetComponent<UIToggle>();
        checkIns = transform.FindChild("Check_Ins").GetComponent<UIToggle>();

        // Carriage types 1 to 4 map to textures t1 to t4, so iconList[type - 1] is the icon of a
        // given type.
        for (int i = 0; i < 4; i++)
            iconList[i] = transform.FindChild("TextureList/t" + (i + 1)).GetComponent<UITexture>();

        System.Collections.Generic.List<global::Room_goods> goodRewardList = UnitySingleton<DataManager>.Instance.carriageConfig.rewardList;

        // Three reward slots are always filled: config entries with a nonzero index show their
        // goods, while index 0 or a missing entry shows an empty slot.
        for (int i = 0; i < 3; i++)
        {
            if (i < goodRewardList.Count)
            {
                if(goodRewardList[i].index != 0)
                    transform.FindChild("Reward/Item_Goods"+(i+1)).GetComponent<Item_Good>().SetData(
                        UnitySingleton<GoodsManager>.Instance.GetGoods(goodRewardList[i].index), 0L, false);
                else
                    transform.FindChild("Reward/Item_Goods" + (i + 1)).GetComponent<Item_Good>().ShowEmpty(null);
            }
            else
                transform.FindChild("Reward/Item_Goods" + (i + 1)).GetComponent<Item_Good>().ShowEmpty(null);
        }

        goodRewardList = null;
    }

	public override void Show()
	{
		// Init must run before UpdateData, which writes to the labels and sprites that Init looks
		// up.
		Init();

        UpdateData();

        base.Show();

        UnitySingleton<UIManager>.Instance.SetCurrencys(MoneyType.ProduceGem, MoneyType.Coupons, MoneyType.Gold);
	}

    public static bool TryOpen()
    {
        return true;
    }

    // 选中
    private void CheckCarriage(int type)
    {
        // Each type is 242 units to the right of the last: type 1 gives x = -465 + 242 = -223 and
        // type 4 gives x = 503. ShowEffect uses the same spacing.
        effectCheck.localPosition = new Vector3(-465 + 242 * type, 97, 0);

        //整个图片变成灰暗
        for (int i = 0; i < 4 ; i++)
        {
            iconList[i].color = Color.gray;
        }

        //变亮
        if (type >= 1 && type <= 4)
            iconList[type - 1].color = Color.white;
    }

    private void UpdateData()
    {
        labBtn.text = UnitySingleton<DataManager>.Instance.GetString(150402);

        checkIns.value = false;
        // Runs left equal the config total minus the runs the player has used; with a total of 3
        // and 1 used, this shows 2 and keeps Start enabled, and at 0 Start is disabled and its
        // sprite becomes button_26.
        int runsLeft = UnitySingleton<DataManager>.Instance.carriageConfig.misc.TotalCount -
                  UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("CarriageCount");
        labNum.text = runsLeft.ToString();
        labGem1.text = UnitySingleton<DataManager>.Instance.carriageConfig.misc.InsCost + "";

        canStart = runsLeft > 0;
        sprBtn1.spriteName = canStart ? "button_24" : "button_26";

        UpdateCarriage();
    }

    public void UpdateCarriage()
    {
        uint u = 0;
        // The refresh about to be bought is numbered one past the refreshes already made, so with
        // 2 refreshes made the lookup is for refresh 3.
        int curRef = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("CarriageRefCount") + 1;
        

        // When that number is past the end of the per-count table, the cost comes from the
        // level-based CarriageGem entry instead. If that lookup returns null, needCost and
        // costType keep their earlier values.
        if (curRef > UnitySingleton<DataManager>.Instance.carriageConfig.refreshInfo.countList.Count)
        {
            CarriageGem gem = UnitySingleton<DataManager>.Instance.GetCarriageGem(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel);
            if (gem != null)
            {
                needCost = gem.RefreshGem;
                costType = gem.RefreshType;
            }
        }
        else
        {
            CarriageRefreshCount refresh = UnitySingleton<DataManager>.Instance.GetCarriageRefresh(curRef);

            needCost = refresh.cost;
            costType = refresh.type;
        }

        int type = UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageType;
        ulong exp = UnitySingleton<DataManager>.Instance.GetCarriageExp(type, UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel, 1);
        ulong gol = UnitySingleton<DataManager>.Instance.GetCarriageExp(type, UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel, 2);

        // A result of 2 from BInTime doubles both rewards, so 500 exp becomes 1000 before
        // formatting.
        if (Helper.BInTime(UnitySingleton<DataManager>.Instance.carriageConfig.times, UnitySingleton<DataManager>.Instance.carriageConfig.misc.lastTime) == 2)
        {
            exp = exp * 2;
            gol = gol * 2;
        }

        if (costType == (int)EMoneyList.EML_GEM)
            u = GameCurrency.Gem;
        else if (costType == (int)EMoneyList.EML_COUPONS)
            u = GameCurrency.Coupons;

        // A cost of zero shows a separate string in place of the number and currency suffix.
        labGem.text = needCost != 0 ? string.Format("{0}{1}", needCost.ToString(), UnitySingleton<DataManager>.Instance.GetString(530024)) : UnitySingleton<DataManager>.Instance.GetString(100426);
        labExp.text = Helper.GetNumShowString(exp, 1);
        labGold.text = Helper.GetNumShowString(gol, 1);
        // Refreshing counts as possible when either currency covers needCost, whatever costType
        // says, and never when the carriage is type 4.
        canRefresh = (needCost <= GameCurrency.Coupons || needCost <= GameCurrency.Gem) && type != 4;

        labName.text = UnitySingleton<DataManager>.Instance.GetCarriageName(type);
        CheckCarriage(type);
    }

    private bool bDoubel()
    {
        DateTime d = Helper.GetServerUTCTime();
        if(d.Hour >= UnitySingleton<DataManager>.Instance.carriageConfig.misc.bHour&&
            d.Minute > UnitySingleton<DataManager>.Instance.carriageConfig.misc.bMin&&
            d.Hour <= UnitySingleton<DataManager>.Instance.carriageConfig.misc.eHour&&
            d.Minute < UnitySingleton<DataManager>.Instance.carriageConfig.misc.eMin)
        {
            return true;
       }
        return false;
    }

    public void CheckChange()
    {
        // Mirrors the max toggle; Btn_Update reads it to start the repeated refresh.
        bMax = check.value;
    }

    /// <summary>
    /// Runs as the next step of the repeated refresh; the 0.1 s wait spaces out requests, and an
    /// unaffordable cost shows the gem shortage tip instead of sending.
    /// </summary>
    private IEnumerator SendMsg()
    {
        yield return new WaitForSeconds(0.1f);

        if (GameCurrency.Gem >= needCost || GameCurrency.Coupons >= needCost)
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_CARRIAGE_REFRESH>();
        else
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
    }

    private void _SendMsg()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_CARRIAGE_REFRESH>();
    } 

    private void StartMsg()
    {
        MSGC2S_MISC_CARRIAGE_START msg = new MSGC2S_MISC_CARRIAGE_START();

        // Insurance is sent as 1 when its toggle is on and 0 otherwise. The window hides right
        // after the request is sent.
        msg.ins = checkIns.value ? (byte)1 : (byte)0;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(msg));

        Hide();
    }

    void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.CarriageUpdate:
                if (Event == EBtnType.OK)
                {
                    // Ticking the dialog's checkbox stores 1 for the key, and Btn_Start shows the
                    // dialog only while the stored value for Key_Start is negative.
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_Up, 1);
                    }

                    _SendMsg();
                }
                break;
            case MessageDisposType.CarriageStart:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_Start, 1);
                    }

                    StartMsg();
                }
                break;
            default:
                break;
        }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;

            case "Btn_Help":
                UnitySingleton<UIManager>.Instance.ShowHelp(150451, 100242, NGUIText.Alignment.Left);
                break;

            case "Btn_Start":
                // canStart is false when no runs are left or while a max refresh is running.
                if (!canStart)
                {
                    break;
                }
                // 开始马车
                if (checkIns.value)
                {
                    int insCost = UnitySingleton<DataManager>.Instance.carriageConfig.misc.InsCost;

                    // Insurance is paid only in gems. Without enough gems the shortage tip appears
                    // and nothing is sent.
                    if (GameCurrency.Gem >= insCost)
                    {
                        if (LocalSetting.GetOnlineSetting(Key_Start) < 0)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,
                                string.Format(UnitySingleton<DataManager>.Instance.GetString(530526), insCost), MessageDisposType.CarriageStart, OnMessageTip, null);
                        }
                        else
                        {
                            StartMsg();
                        }
                    }

                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
                    }
                }
                else
                {
                    StartMsg();
                }
                break;

            case "Btn_Update":
                // 刷新马车

                if (UnitySingleton<DataManager>.Instance.carriageConfig.misc.TotalCount <= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("CarriageCount"))
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150573));
                    break;
                }
                if (!canRefresh)
                {
                    // Even with canRefresh false, a single request is still sent if either
                    // currency covers the cost; only type 4 or a shortage blocks it.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageType == 4)
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150485));
                    else if (GameCurrency.Gem >= needCost || GameCurrency.Coupons >= needCost)
                        _SendMsg();
                    else
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
                    break;
                }

                // A second press during a repeated refresh cancels it: it clears the toggle and
                // flags, stops any pending SendMsg coroutine and restores the button text.
                if (startRefresh)
                {
                    check.value = bMax = startRefresh = false;
                    if (refreshRoutine != null)
                    {
                        StopCoroutine(refreshRoutine);
                        refreshRoutine = null;
                    }
                    canRefresh = true;
                    labBtn.text = UnitySingleton<DataManager>.Instance.GetString(150402);
                    break;
                }
                // With max on, this first request begins the chain that FixedUpdate continues
                // after each refresh result.
                if (bMax)
                {
                    startRefresh = true;
                    labBtn.text = UnitySingleton<DataManager>.Instance.GetString(150408);
                }
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_CARRIAGE_REFRESH>();
                break;

        }
    }

    void FixedUpdate()
    {
        if(bUpdate)
        {
            bUpdate = false;
            UpdateData();
        }

        if(bRefresh)
        {
            bRefresh = false;

            // UpdateCarriage runs before the checks below so that canRefresh and the carriage type
            // reflect the new result.
            ShowEffect();
            UpdateCarriage();

            // Starting stays blocked while max refresh is on, so a run cannot begin in the middle
            // of the chain.
            canStart = !bMax;
            if (bMax && UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageType != 4)
            {
                refreshRoutine = StartCoroutine(SendMsg());
            }
            // The chain ends when the top carriage, type 4, is reached or the next refresh can't
            // be paid for; this resets the label and allows starting again. startRefresh is left
            // as it is here.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageType == 4 || !canRefresh)
            {
                labBtn.text = UnitySingleton<DataManager>.Instance.GetString(150402);
                bMax = false;
                canStart = true;
            }
        }
    }

    private void ShowEffect()
    {
        int type = UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageType;

        // Places the refresh effect over the current carriage's icon using the same x formula as
        // CheckCarriage, with y at 80 instead of 97.
        effectUpdate.transform.localPosition = new Vector3(-465 + 242 * type, 80, 0);
        effectUpdate.Play(true);
    }

}
