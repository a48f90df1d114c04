/*
 * Runs a two-tab lottery window for equipment draws (config type 101) and rune draws (config type
 * 102), plus a log view, on NGUI widgets. Init looks up and caches every child widget once, and
 * Show then picks a tab. A cost button goes through _OnClick, LotteryButtonClick and CheckCost,
 * and TrySendLotteryAction then sends the request. The server reply enters Reward, which locks the
 * buttons, copies the rewards into rewardList and starts HorseRacelamp. That coroutine walks a
 * marker around the prize ring to each reward, then raises isGetRewardData so FixedUpdate calls
 * ShowGoods once. The methods share number, lotteryType, showType and the static canLottery flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UILottery : UIWindow
{
    /// <summary>
    /// Key of a local online setting; once it holds 1, LotteryButtonClick sends draws without
    /// showing the shortage prompt.
    /// </summary>
    private const string GemNotEnough = "Key_GemNotEnough";
    /// <summary>
    /// Pause after the marker lands on a reward slot in HorseRacelamp.
    /// </summary>
    private const float HRL_STOP_GET_TIME = 0.01f;
    /// <summary>
    /// Delay for each single step of the marker around the prize ring.
    /// </summary>
    private const float HRL_ITEM_TIME = 0.02f;
    /// <summary>
    /// Pause after the last reward before HorseRacelamp hands off to ShowGoods.
    /// </summary>
    private const float HRL_END_TIME = 0.08f;
    /// <summary>
    /// Cleared when a reward reply arrives and set again by ShowEnd, Show and Btn_CloseUI;
    /// Btn_Again does nothing while it is false.
    /// </summary>
    public static bool canLottery = true;
    public static string Key_L = "Key_Lottery";

    //奖励显示模块
    private bool bInit = false;
    /// <summary>
    /// Labels, icon and containers of the shared result panel under UIGoods, filled by ShowGoods
    /// and ShowEnd.
    /// </summary>
    private UILabel labReward;
    private UILabel labPrice;
    private UISprite sprIcon;
    private UILotteryRecord uiRecord;
    private UnityEngine.GameObject UIGoods;
    private UnityEngine.GameObject effectFly;
    private UnityEngine.GameObject objEnd;
    private UnityEngine.GameObject goodsList;
    private UILabel labSeq;

    /// <summary>
    /// Tween on goodsList; ShowGoods turns it off before resetting the list position.
    /// </summary>
    private TweenPosition tp;
    ///////////////////////////////
    private UISprite equipOneCostButtonSprite;
    /// <summary>
    /// Collider and sprite of each equipment cost button, toggled together by SetButtonEnable so a
    /// locked button both looks and acts disabled.
    /// </summary>
    private BoxCollider equipOneCostButtonCollider;
    private UISprite equipTenCostButtonSprite;
    private BoxCollider equipTenCostButtonCollider;

    private UILabel labEquipOneCost;
    private UILabel labEquipTenCostWithDiscount;
    /// <summary>
    /// Config fetched with type 101; it supplies costs, the cost goods index, the gem rate and the
    /// prize list for the ring.
    /// </summary>
    private Lottery_NewBase equipLotteryConfig;
    private Transform equipItemLotteryCurrent;
    /// <summary>
    /// Moving marker of the equipment ring; its starting world position is cached so it can be put
    /// back after a draw.
    /// </summary>
    private Transform equipItemLotteryMark;
    private Vector3 equipItemLotteryMark_oriPosition;
    /// <summary>
    /// Sized to the container's child count in Init; HorseRacelamp fills these slots in order for
    /// ten-draws.
    /// </summary>
    private UIGrid equipRewardContainer;  //装备抽取结果的容器
    private Item_lotteryReward[] equipRewardArray_ten;
    /// <summary>
    /// Prize ring slots in child order; ShowLotteryItem pairs them by index with the config's list.
    /// </summary>
    private List<Item_Lottery> equipItemLotteryList = new List<Item_Lottery>();
    //////////////////////////////////////////
    public static MSGS2C_TOTEM_LOTTERY totemMsg = null;
    private UISprite totemOneCostButtonSprite;
    private BoxCollider totemOneCostButtonCollider;
    private UISprite totemTenCostButtonSprite;
    private BoxCollider totemTenCostButtonCollider;
    private UILabel labTotemFreeTime;
    private UILabel labTotemOneCost;
    private UILabel labTotemTenCostWithDiscount;
    private Lottery_NewBase totemLotteryConfig;
    private Transform totemItemLotteryCurrent;
    private Transform totemItemLotteryMark;
    private Vector3 totemItemLotteryMark_oriposition;
    private UIGrid totemRewardContainer;  //符文抽取结果的容器
    private Item_lotteryReward[] totemRewardArray_ten;
    private List<Item_Lottery> totemItemLotteryList = new List<Item_Lottery>();

    private GameObject objTotemFRed;
    /// <summary>
    /// True once server time has reached the stored next-free time; CheckCost then treats a single
    /// rune draw as affordable.
    /// </summary>
    private bool bTotemOneFree = false;
    /// <summary>
    /// True while the free-draw countdown runs; UpdateTotemInfo ticks only in this state.
    /// </summary>
    private bool bTotemTimeGO = false;
    private string strTimeBase;
    /// <summary>
    /// Seconds left until the next free rune draw, lowered by one per second of fixed time.
    /// </summary>
    private int NextFreeTime = 0;
    public static bool RedTip = false;
    /// <summary>
    /// Static red-dot flags written by CheckLottery and read by ShowRed, so ShowRed shows whatever
    /// the last check found.
    /// </summary>
    private static bool lotteryTotemRed = false;
    private static int lotteryEquipNum = 0;

    private UnityEngine.GameObject objNomalLo;
    private UnityEngine.GameObject objTotemLo;
    private UIButton objNomalLoButton;
    private UIButton objTotemLoButton;
    /// <summary>
    /// Tab checkmark, moved by ShowUIByType.
    /// </summary>
    private Transform tranCheck;

    private GameObject normalLotteryValue;
    private UILabel normalLotteryValue_lab;
    private GameObject totemLotteryValue;
    private UILabel totemLotteryValue_lab;

    private UIXBLog uilog;

    private GameObject objStartEffect;

    private ParticleSystem objEndEffect;

    UIButton button_shop;
    /// <summary>
    /// Handshake with FixedUpdate: HorseRacelamp sets isGetRewardData when it ends, and results
    /// appear only while isRunHRL is false.
    /// </summary>
    private bool isGetRewardData = false;
    private bool isRunHRL = false;
    int equip_Lottery_Value;
    int rune_Lotery_Value;
    //获取奖励的集合
    List<LotteryReward_S2C> rewardList = new List<LotteryReward_S2C>();
    //获取图腾奖励集合
    List<TotemLoResult> TotemRewardList = new List<TotemLoResult>();

    float updatetime = 0.6f;

    /// <summary>
    /// Kept so that Btn_Close can stop a running marker animation.
    /// </summary>
    private IEnumerator coroutineHRL;

    //装备抽卡界面————————开始
    //最后一张图片
    private Item_lotteryReward item_one = new Item_lotteryReward();
    /// <summary>
    /// Replaced in Init by the card named Item_Goods10, which shows a single-draw result.
    /// </summary>
    private TweenScale ts_one = new TweenScale();
    private ParticleSystem effect_one = new ParticleSystem();
    //10张显示的图片
    private Item_lotteryReward[] item_ten = new Item_lotteryReward[10];
    private TweenScale[] ts_ten = new TweenScale[10];
    private ParticleSystem[] effect_ten = new ParticleSystem[10];

    //装备抽卡界面————————结束

    //符文抽奖界面——————开始
    public static int checkType = 0;

    //符文抽奖界面——————结束
    public static LotteryType wantShowType = LotteryType.NULL_LOTTERY;
    /// <summary>
    /// Tab now shown; ShowUIByType returns early when asked for this same value.
    /// </summary>
    private LotteryType showType = LotteryType.NULL_LOTTERY;
    /// <summary>
    /// Draw count parsed from the clicked button name, expected to be 1 or 10; it drives consflag,
    /// price and the grid filling.
    /// </summary>
    public static int number;
    /// <summary>
    /// Goods cost of the last request, shown by ShowEnd.
    /// </summary>
    public static int price = 0;
    /// <summary>
    /// Set from outside; FixedUpdate consumes it to switch to the log tab.
    /// </summary>
    public static bool IsCanOpenXBLOG = false;

    //勇士徽章
    private GameObject objTotemYJ;
    private GameObject totemYJGo;
    private GameObject totemSoulGo;
    private UILabel labEquipJF;
    private UILabel labTotemSuiPian;
    private UILabel labTotemRHHB;

    /// <summary>
    /// Looks up and caches all widgets once; Reward also calls it, so the bInit guard keeps the
    /// lookups to a single pass.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objNomalLo = transform.FindChild("ObjNormal").gameObject;
        tranCheck = transform.FindChild("BtnList/Checkmark");
        labReward = transform.FindChild("UIGoods/Lab_Reward").GetComponent<UILabel>();
        labPrice = transform.FindChild("UIGoods/End/Lab_Price").GetComponent<UILabel>();
        sprIcon = transform.FindChild("UIGoods/End/Icon").GetComponent<UISprite>();
        objTotemYJ = transform.FindChild("UIGoods/objTotemYJ").gameObject;
        totemYJGo = objTotemYJ.transform.Find("YJ").gameObject;
        totemSoulGo = objTotemYJ.transform.Find("soul").gameObject;
        labTotemSuiPian = totemYJGo.transform.FindChild("Lab_TotemYJ").GetComponent<UILabel>();
        labTotemRHHB = totemSoulGo.transform.FindChild("Lab_TotemRHHB").GetComponent<UILabel>();
        labEquipJF = transform.FindChild("UIGoods/Lab_EquipJF").GetComponent<UILabel>();
        uiRecord = transform.FindChild("UIRecord").GetComponent<UILotteryRecord>();
        UIGoods = transform.FindChild("UIGoods").gameObject;
        objEnd = transform.FindChild("UIGoods/End").gameObject;
        effectFly = transform.FindChild("UIGoods/effect").gameObject;
        goodsList = transform.FindChild("UIGoods/GoodsList").gameObject;
        labSeq = UIGoods.transform.FindChild("Lab_Seq").GetComponent<UILabel>();
        tp = goodsList.GetComponent<TweenPosition>();
        item_one = transform.FindChild("UIGoods/GoodsList/Item_Goods10").GetComponent<Item_lotteryReward>();
        ts_one = item_one.GetComponent<TweenScale>();
        effect_one = item_one.transform.FindChild("effect").GetComponent<ParticleSystem>();
        // Item_Goods0 to Item_Goods9 map straight onto item_ten, and each card's tween and effect
        // are cached next to it.
        for (int i = 0; i < 10; i++)
        {
            item_ten[i] = transform.FindChild("UIGoods/GoodsList/Item_Goods" + i).GetComponent<Item_lotteryReward>();
            ts_ten[i] = item_ten[i].GetComponent<TweenScale>();
            effect_ten[i] = item_ten[i].transform.FindChild("effect").GetComponent<ParticleSystem>();
        }

        // Shows the lock overlay on the rune tab while function 41 is unavailable; this same check
        // blocks the rune tab in _OnClick.
        transform.FindChild("BtnList/BtnTotemLoterry/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(41, false));

        objTotemLo = transform.FindChild("ObjTotem").gameObject;
        objTotemFRed = objTotemLo.transform.FindChild("Frame/Center/Lottery_Totem_1/RedT").gameObject;
        labTotemFreeTime = objTotemLo.transform.FindChild("Frame/Center/Lottery_Totem_1/Btn_Label_Time").GetComponent<UILabel>();
        totemRewardContainer = objTotemLo.transform.Find("Reward_Container").GetComponent<UIGrid>();
        // Every result grid child starts hidden; HorseRacelamp shows them one at a time.
        totemRewardArray_ten = new Item_lotteryReward[totemRewardContainer.transform.childCount];
        for (int i = 0; i < totemRewardArray_ten.Length; i++)
        {
            totemRewardArray_ten[i] = totemRewardContainer.GetChild(i).GetComponent<Item_lotteryReward>();
            totemRewardArray_ten[i].gameObject.SetActive(false);
        }
        totemItemLotteryMark = objTotemLo.transform.Find("Frame/Item_Lottery_Mark");
        totemItemLotteryMark.transform.FindChild("Select_effect").GetComponent<SZUIRenderQueueToWidget>().RePlay();
        // World position cached before any draw so that Btn_CloseUI, Btn_Again and ShowTotem can
        // put the marker back.
        totemItemLotteryMark_oriposition = totemItemLotteryMark.position;
        Transform childList = objTotemLo.transform.Find("Item_Lottery");
        for (int i = 0; i < childList.childCount; i++)
        {
            totemItemLotteryList.Add(childList.GetChild(i).GetComponent<Item_Lottery>());
        }
        totemOneCostButtonSprite = objTotemLo.transform.Find("Frame/Center/Lottery_Totem_1").GetComponent<UISprite>();
        totemOneCostButtonCollider = totemOneCostButtonSprite.GetComponent<BoxCollider>();
        totemTenCostButtonSprite = objTotemLo.transform.Find("Frame/Center/Lottery_Totem_10").GetComponent<UISprite>();
        totemTenCostButtonCollider = totemTenCostButtonSprite.GetComponent<BoxCollider>();
        labTotemOneCost = totemOneCostButtonSprite.transform.FindChild("Gem/cost").GetComponent<UILabel>();
        labTotemTenCostWithDiscount = totemTenCostButtonSprite.transform.FindChild("Gem/cost_02").GetComponent<UILabel>();

        equipOneCostButtonSprite = objNomalLo.transform.Find("Frame/Center/Lottery_Equip_1").GetComponent<UISprite>();
        equipOneCostButtonCollider = equipOneCostButtonSprite.GetComponent<BoxCollider>();
        equipTenCostButtonSprite = objNomalLo.transform.Find("Frame/Center/Lottery_Equip_10").GetComponent<UISprite>();
        equipTenCostButtonCollider = equipTenCostButtonSprite.GetComponent<BoxCollider>();
        labEquipOneCost = equipOneCostButtonSprite.transform.FindChild("cost").GetComponent<UILabel>();
        labEquipTenCostWithDiscount = equipTenCostButtonSprite.transform.FindChild("cost_02").GetComponent<UILabel>();

        equipRewardContainer = objNomalLo.transform.Find("Reward_Container").GetComponent<UIGrid>();
        equipRewardArray_ten = new Item_lotteryReward[equipRewardContainer.transform.childCount];
        for (int i = 0; i < equipRewardArray_ten.Length; i++)
        {
            equipRewardArray_ten[i] = equipRewardContainer.GetChild(i).GetComponent<Item_lotteryReward>();
            equipRewardArray_ten[i].gameObject.SetActive(false);
        }
        equipItemLotteryMark = objNomalLo.transform.Find("Frame/Item_Lottery_Mark");
        equipItemLotteryMark.transform.FindChild("Select_effect").GetComponent<SZUIRenderQueueToWidget>().RePlay();
        equipItemLotteryMark_oriPosition = equipItemLotteryMark.position;
        Transform equipList = objNomalLo.transform.Find("Item_Lottery");
        for (int i = 0; i < equipList.childCount; i++)
        {
            equipItemLotteryList.Add(equipList.GetChild(i).GetComponent<Item_Lottery>());
        }

        normalLotteryValue = objNomalLo.transform.Find("Frame/Center/LotteryValue").gameObject;
        normalLotteryValue_lab = normalLotteryValue.transform.Find("Value").GetComponent<UILabel>();
        totemLotteryValue = objTotemLo.transform.Find("Frame/Center/LotteryValue").gameObject;
        totemLotteryValue_lab = totemLotteryValue.transform.Find("Value").GetComponent<UILabel>();

        // Both configs are read once here, so later cost labels and checks use these cached
        // objects.
        equipLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType(101);
        totemLotteryConfig = UnitySingleton<DataManager>.Instance.GetLotteryConfigByType(102);


        objNomalLoButton = transform.Find("BtnList/BtnEquipLottery").GetComponent<UIButton>();
        objTotemLoButton = transform.Find("BtnList/BtnTotemLoterry").GetComponent<UIButton>();

        // Seeds both lottery value labels from player data; Reward later overwrites them with
        // nLotteryValue from the server.
        equip_Lottery_Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Lottery_Value");
        normalLotteryValue_lab.text = equip_Lottery_Value.ToString();

        rune_Lotery_Value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("Rune_Lottery_Value");
        totemLotteryValue_lab.text = rune_Lotery_Value.ToString();

        button_shop = transform.Find("BtnList/Btn_shop").GetComponent<UIButton>();
        objStartEffect = transform.FindChild("effect_start").gameObject;
        objEndEffect = transform.FindChild("effect_end").GetComponent<ParticleSystem>();
        uilog = transform.FindChild("UIXBLog").GetComponent<UIXBLog>();

        // Btn_JL is visible only when function 110 is available.
        bool bBatch = UnitySingleton<DataManager>.Instance.FunctionCanUse(110, false);
        transform.FindChild("BtnList/Btn_JL").gameObject.SetActive(bBatch);
    }

    public override void InitUI()
    {
        Init();

        base.InitUI();
    }
    /// <summary>
    /// Config type of the last clicked draw (101 or 102), or 0 before any click; SetButtonEnable,
    /// HideAllRewardItem and HorseRacelamp branch on it.
    /// </summary>
    byte lotteryType = 0;

    /// <summary>
    /// Opens on the equipment tab unless wantShowType requested another; the request is cleared so
    /// it applies to one opening only.
    /// </summary>
    public override void Show()
    {
        base.Show();
        canLottery = true;
        if (wantShowType == LotteryType.NULL_LOTTERY)
        {
            ShowUIByType(LotteryType.EQUIP_LOTTERY);
        }
        else
        {
            ShowUIByType(wantShowType);
            wantShowType = LotteryType.NULL_LOTTERY;
        }

        // Fills the ring for the tab just chosen, then refreshes the red-dot flags before ShowRed
        // reads them.
        ShowLotteryItem();
        CheckLottery();
        ShowRed();
        StartCoroutine(InitEffect());
    }

    /// <summary>
    /// Fills ring slots from the current tab's config only when the config list and the slot count
    /// are equal; otherwise the slots keep their previous data.
    /// </summary>
    private void ShowLotteryItem()
    {
        switch (showType)
        {
            case LotteryType.TOTEM_LOTTERY:
                {
                    if (totemLotteryConfig.list.Count != totemItemLotteryList.Count)
                    {
                        break;
                    }

                    for (int i = 0; i < totemLotteryConfig.list.Count; i++)
                    {
                        totemItemLotteryList[i].SetData(totemLotteryConfig.list[i]);
                    }
                    break;
                }
            case LotteryType.EQUIP_LOTTERY:
                {
                    if (equipLotteryConfig.list.Count != equipItemLotteryList.Count)
                    {
                        break;
                    }

                    for (int i = 0; i < equipItemLotteryList.Count; i++)
                    {
                        equipItemLotteryList[i].SetData(equipLotteryConfig.list[i]);
                    }
                    break;
                }
            case LotteryType.NULL_LOTTERY: break;
        }
    }

    /// <summary>
    /// Works out whether the held cost goods cover a draw of times (1 or another count, treated as
    /// the ten-draw), and the gem equivalent of any shortfall. On a tab other than equipment or
    /// rune, all needs stay 0, so the check passes.
    /// </summary>
    LotteryTipData CheckCost(int times)
    {
       LotteryTipData tipData = new LotteryTipData();
        uint costGoodsNum = 0;
        uint GemCost = GameCurrency.Gem;
        int oneGoodsEqualGem = 0;
        int costGoodsNeedNum = 0;
        int costGoodsNeedNumTen = 0;
        int index = 0;
        switch (showType)
        {
            case LotteryType.TOTEM_LOTTERY:
                {
                    index = totemLotteryConfig.costGoodsIndex;
                    tipData.costGoodsName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(totemLotteryConfig.costGoodsIndex).TextName);
                    costGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(index);
                    oneGoodsEqualGem = totemLotteryConfig.oneGoodsEqualGem;
                    costGoodsNeedNum = totemLotteryConfig.costGoodsNum;
                    costGoodsNeedNumTen = totemLotteryConfig.costGoodsTenNum;
                    break;
                }
            case LotteryType.EQUIP_LOTTERY:
                {
                    index = equipLotteryConfig.costGoodsIndex;
                    tipData.costGoodsName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(equipLotteryConfig.costGoodsIndex).TextName);
                    costGoodsNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(index);
                    oneGoodsEqualGem = equipLotteryConfig.oneGoodsEqualGem;
                    costGoodsNeedNum = equipLotteryConfig.costGoodsNum;
                    costGoodsNeedNumTen = equipLotteryConfig.costGoodsTenNum;
                    break;
                }
        }
        // Example: ten-cost 10 with 7 held fails, costGoodsNeed becomes 3 and, with
        // oneGoodsEqualGem 20, GemNeed is 60. A failing single draw always counts a shortfall of
        // 1.
        tipData.isEnough = (times == 1) ? (costGoodsNum >= costGoodsNeedNum) : (costGoodsNum >= costGoodsNeedNumTen);
        if (!tipData.isEnough && times == 10)
        {
            tipData.costGoodsNeed = costGoodsNeedNumTen - (int)costGoodsNum;
        }
        else if (!tipData.isEnough)
        {
            tipData.costGoodsNeed = 1;
        }
        // A free single rune draw passes even with no goods held, but GemNeed is still worked out
        // from the shortfall.
        if (bTotemOneFree && showType == LotteryType.TOTEM_LOTTERY && times == 1)//免费符文抽取
        {
            tipData.isEnough = true;
        }
        tipData.GemNeed = tipData.costGoodsNeed * oneGoodsEqualGem;
        return tipData;
    }

    IEnumerator InitEffect()
    {
        yield return new WaitForSeconds(.1f);
    }

    /// <summary>
    /// Entry point for the server's draw result. It locks the buttons for the clicked type and
    /// fills the result labels by info.ntype. It then starts the marker walk, which later drives
    /// ShowGoods through FixedUpdate.
    /// </summary>
    public void Reward(MSGS2C_MISC_LOTTERY info)
    {
        Init();
        // Kept false until ShowEnd, so Btn_Again cannot fire during the animation.
        canLottery = false;
        CheckLottery();
        ShowRed();
        rewardList.Clear();
        for (int i = 0; i < info.data.Length; i++)
        {
            rewardList.Add(info.data[i]);
        }


        //执行装备和符文抽取
        SetButtonEnable(false);
        SetLotteryValueEnable(false);

        if (info.ntype == 101) //装备
        {

            objTotemYJ.SetActive(false);

            labEquipJF.gameObject.SetActive(true);
            labEquipJF.text = info.nCredit.ToString();
            labSeq.gameObject.SetActive(false);

            equip_Lottery_Value = info.nLotteryValue;
            normalLotteryValue_lab.text = equip_Lottery_Value.ToString();

            coroutineHRL = HorseRacelamp(equipItemLotteryMark, equipItemLotteryList, equipRewardArray_ten);
        }
        else if (info.ntype == 102) //符文
        {

            labEquipJF.gameObject.SetActive(false);

            objTotemYJ.gameObject.SetActive(true);
            labTotemSuiPian.text = info.nRuneSigil.ToString();

            rune_Lotery_Value = info.nLotteryValue;
            totemLotteryValue_lab.text = rune_Lotery_Value.ToString();

            totemYJGo.transform.localPosition = Vector3.zero;

            // At m_ThousandOverLayer 56 or more, the two labels sit side by side at x -125 and x
            // 125 and the second one shows nCredit; below that, the first label stays centred at
            // zero.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer >= 56)
            {
                totemYJGo.transform.localPosition = new Vector3(-125, 0, 0);
                totemSoulGo.transform.localPosition = new Vector3(125, 0, 0);
                totemSoulGo.SetActive(true);
                labTotemRHHB.text = info.nCredit.ToString();
            }

            coroutineHRL = HorseRacelamp(totemItemLotteryMark, totemItemLotteryList, totemRewardArray_ten);

            // After a single rune draw, the free-draw state and countdown labels are recomputed
            // right away.
            if (number == 1)
            {
                ShowTotem();
                UpdateTotemInfo();
            }
        }

        if (number == 10)
        {
            updatetime = 0.8f;
        }
        else
        {
            updatetime = 0.15f;
        }
        // Started only when one of the two branches built an animation.
        if (coroutineHRL != null) StartCoroutine(coroutineHRL);
    }

    int index = 0;

    void OpenChuanSongMen(int type)
    {
        UnitySingleton<SoundManager>.Instance.PlaySound(2031, false);

        index = 0;
    }

    /// <summary>
    /// Shows a result card after about 0.15 seconds; ids below 10 pick item_ten and any other id
    /// picks item_one.
    /// </summary>
    private IEnumerator Fly(int id)
    {
        yield return new WaitForSeconds(.1f);
        yield return new WaitForSeconds(.05f);

        if (id < 10)
            item_ten[id].gameObject.SetActive(true);
        else
            item_one.gameObject.SetActive(true);
    }

    private void CardFly(int id)
    {
        Vector3 startPos = new Vector3();

        if (id < 10)
        {
            startPos = item_ten[id].transform.localPosition;
        }
        else
        {
            startPos = item_one.transform.localPosition;
        }
    }

    //开始刷新装备物品
    private void ShowGoods()
    {
        // Resets the result list position and hides every card before filling, so cards from an
        // earlier draw don't linger.
        tp.enabled = false;

        goodsList.transform.localPosition = new Vector3(0, -34, 0);
        objEnd.SetActive(false);
        effectFly.SetActive(false);
        UIGoods.SetActive(true);

        labReward.text = String.Empty;

        item_one.gameObject.SetActive(false);
        for (int i = 0; i < 10; i++)
            item_ten[i].gameObject.SetActive(false);

        // One reward goes on item_one and stops here; more rewards fill item_ten by index, so
        // rewardList must not hold more than 10 entries.
        if (rewardList.Count == 1)
        {
            LotteryReward info = UnitySingleton<DataManager>.Instance.GetLotteryItemByIndex(lotteryType, rewardList[0].nPosition, rewardList[0].nGoodsIndex);
            item_one.SetData(info);
            item_one.gameObject.SetActive(true);
            ShowEnd();
            return;
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            LotteryReward info = UnitySingleton<DataManager>.Instance.GetLotteryItemByIndex(lotteryType, rewardList[i].nPosition, rewardList[i].nGoodsIndex);
            item_ten[i].SetData(info);
            item_ten[i].gameObject.SetActive(true);
        }
        ShowEnd();

        bool NeedFly = false;
        // Any reward whose config item has a non-zero tag plays the end effect once, 1.5 seconds
        // later.
        for (int i = 0; i < rewardList.Count; i++)
        {
            LotteryItem item = UnitySingleton<DataManager>.Instance.GetLotteryItemInfoByIndex(lotteryType,rewardList[i].nPosition);
            if (item == null)
                continue;
            if (item.tag != 0)
            {
                NeedFly = true;
                break;
            }
        }

        if (NeedFly)
            UnitySingleton<App>.Instance.StartCoroutine(FlyEndEffect());
    }

    IEnumerator FlyEndEffect()
    {

        yield return new WaitForSeconds(1.5f);

        objEndEffect.Play();

    }

    /// <summary>
    /// Unlocks canLottery and shows the price with the cost goods icon of the current tab; on any
    /// other tab the icon name stays empty.
    /// </summary>
    private void ShowEnd()
    {
        canLottery = true;
        objEnd.SetActive(true);

        labPrice.text = price.ToString();
        string iconName = string.Empty;
        switch (showType)
        {
            case LotteryType.TOTEM_LOTTERY:
                iconName = UnitySingleton<GoodsManager>.Instance.GetGoods(totemLotteryConfig.costGoodsIndex).IconName;
                break;
            case LotteryType.EQUIP_LOTTERY:
                iconName = UnitySingleton<GoodsManager>.Instance.GetGoods(equipLotteryConfig.costGoodsIndex).IconName;
                break;

        }
        sprIcon.spriteName = iconName;
    }

    /// <summary>
    /// Each fixed step runs the rune countdown, then shows results once the marker walk has
    /// finished and flagged them.
    /// </summary>
    void FixedUpdate()
    {
        UpdateTotemInfo();

        if (isGetRewardData && !isRunHRL)
        {
            isGetRewardData = false;
            ShowGoods();
        }
        if (IsCanOpenXBLOG)
        {
            IsCanOpenXBLOG = false;
            ShowUIByType(LotteryType.XBLOG_LOTTERY);
        }
    }

    /// <summary>
    /// Only records the tab; it takes effect on the next Show.
    /// </summary>
    public static void SetGoWayInfo(GoWayInfo info)
    {
        wantShowType = (LotteryType)info.SpecialType;
    }

    /// <summary>
    /// Switches tabs by closing the current one before overwriting showType, since CloseCurUI reads
    /// the old value.
    /// </summary>
    void ShowUIByType(LotteryType lt)
    {
        if (showType == lt)
        {
            return;
        }
        objStartEffect.SetActive(false);
        UIGoods.SetActive(false);
        CloseCurUI();
        showType = lt;
        // Moves the checkmark 200 units per enum step: a type with value 3 puts it at x 400, so
        // the on-screen tab order must follow the enum order.
        tranCheck.localPosition = new Vector3(200 * (int)(lt - 1), 8, 0);
        switch (showType)
        {
            case LotteryType.EQUIP_LOTTERY:
                {
                    ShowEquip();
                    objNomalLo.SetActive(true);
                    break;
                }
            case LotteryType.TOTEM_LOTTERY:
                {
                    ShowTotem();
                    objTotemLo.SetActive(true);
                    break;
                }
            case LotteryType.XBLOG_LOTTERY:
                {
                    uilog.ShowUI();
                    break;
                }
        }
    }

    private void CloseCurUI()
    {
        switch (showType)
        {
            case LotteryType.EQUIP_LOTTERY:
                {
                    objNomalLo.SetActive(false);
                    break;
                }
            case LotteryType.TOTEM_LOTTERY:
                {
                    objTotemLo.SetActive(false);
                    break;
                }
            case LotteryType.XBLOG_LOTTERY:
                uilog.Hide();
                break;

        }
    }

    /// <summary>
    /// Routes every button of the window; names starting with Lottery_Equip_ or Lottery_Totem_ are
    /// cost buttons and go to LotteryButtonClick.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Lottery_Equip_") || btnName.StartsWith("Lottery_Totem_"))
        {
            LotteryButtonClick(btnName); return;
        }
        switch (btnName)
        {
            case "BtnEquipLottery":
                {
                    ShowUIByType(LotteryType.EQUIP_LOTTERY);
                    ShowLotteryItem();
                    break;
                }
            case "BtnTotemLoterry":
                {
                    // Passing true lets the function check give its own feedback when the rune tab
                    // is locked.
                    if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(41, true))
                    {
                        break;//收集功能没开启，不允许打开符文抽奖
                    }
                    ShowUIByType(LotteryType.TOTEM_LOTTERY);
                    ShowLotteryItem();
                    break;
                }
            case "Btn_Close":
                {
                    if (coroutineHRL != null)
                    {
                        StopCoroutine(coroutineHRL);
                    }

                    Hide();
                    break;

                }
            // Closes the result panel: both markers return to their cached positions, the grid
            // hides, and the buttons and value labels come back.
            case "Btn_CloseUI":
                {
                    canLottery = true;
                    UIGoods.SetActive(false);
                    equipItemLotteryMark.gameObject.SetActive(true);
                    equipItemLotteryMark.position = equipItemLotteryMark_oriPosition;
                    totemItemLotteryMark.gameObject.SetActive(true);
                    totemItemLotteryMark.position = totemItemLotteryMark_oriposition;
                    HideAllRewardItem();
                    SetButtonEnable(true);
                    SetLotteryValueEnable(true);
                    break;
                }
            // Same reset as Btn_CloseUI, then resends with the lotteryType and number kept from
            // the previous click.
            case "Btn_Again":
                {
                    if (!canLottery)
                    {
                        return;
                    }
                    canLottery = true;
                    UIGoods.SetActive(false);
                    equipItemLotteryMark.gameObject.SetActive(true);
                    equipItemLotteryMark.position = equipItemLotteryMark_oriPosition;
                    totemItemLotteryMark.gameObject.SetActive(true);
                    totemItemLotteryMark.position = totemItemLotteryMark_oriposition;
                    HideAllRewardItem();
                    TrySendLotteryAction(lotteryType);
                    break;
                }
            case "Btn_Record":
                {
                    uiRecord.Show();
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_LOTTERY_RECORD>();
                    break;
                }
            case "Btn_shop":
                {
                    MSGC2S_SHOPOPEN msg = new MSGC2S_SHOPOPEN();
                    msg.nShopID = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    UIManager.SetUIReOpenData(UI_ID_NAME.UILottery, UI_ID_NAME.UIShop, null);
                    Hide();
                    break;
                }
            case "Btn_return":
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGenie);
                    Hide();
                    break;
                }
            case "Btn_CloseRecord":
                {
                    uiRecord.Hide();
                    break;
                }
            case "ObjHelp":
                {
                    // Help text id chosen per tab and parsed to an int for ShowHelp.
                    string title = "90733";
                    if (showType == LotteryType.EQUIP_LOTTERY)
                        title = "90733";
                    else if (showType == LotteryType.TOTEM_LOTTERY)
                        title = "500135";
                    else
                        title = "90758";
                    UnitySingleton<UIManager>.Instance.ShowHelp(int.Parse(title), 100242, NGUIText.Alignment.Left);
                    break;
                }
            case "Btn_JL":
                bool bfunc = UnitySingleton<DataManager>.Instance.FunctionCanUse(110, true);
                if (!bfunc) return;

                MSGC2S_MISC_LOTTERY_RECORD msgbatch = new MSGC2S_MISC_LOTTERY_RECORD();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgbatch));
                break;
        }
    }

    /// <summary>
    /// Parses the draw count from the button name: Lottery_Equip_10 splits into three parts, part 2
    /// is "10", so number becomes 10; a non-numeric suffix leaves number at 0.
    /// </summary>
    void LotteryButtonClick(string lotteryButtonName)
    {
        int.TryParse(lotteryButtonName.Split('_')[2], out number);
        if (lotteryButtonName.StartsWith("Lottery_Equip_"))
        {
            lotteryType = equipLotteryConfig.type;
        }
        else if (lotteryButtonName.StartsWith("Lottery_Totem_"))
        {
            lotteryType = totemLotteryConfig.type;
        }
        else
        {
            return;
        }
        LotteryTipData tipData = CheckCost(number);

        // Sends right away when goods suffice or the saved setting skips the prompt; otherwise it
        // shows a prompt with the goods name, gem need and goods need.
        if (tipData.isEnough || LocalSetting.GetOnlineSetting(GemNotEnough) == 1)
        {
            TrySendLotteryAction(lotteryType);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(90706), tipData.costGoodsName, tipData.GemNeed, tipData.costGoodsNeed),
                MessageDisposType.LotteryGoodsNotEnough, this.OnMessageEvent, null);
        }
    }

    /// <summary>
    /// Prompt callback: on OK, a ticked checkbox saves the skip setting for later shortages, and
    /// the draw is then sent.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.LotteryGoodsNotEnough:
                    if (bCheck)
                        LocalSetting.SetOnlineSetting(GemNotEnough, 1);
                    break;
            }
            TrySendLotteryAction(lotteryType);
        }
    }

    /// <summary>
    /// Sends the draw request with consflag 0 for a single draw and 1 for any other number, then
    /// records price for ShowEnd.
    /// </summary>
    public void TrySendLotteryAction(byte lotteryType)
    {
        MSGC2S_MISC_LOTTERY sendData = new MSGC2S_MISC_LOTTERY();
        sendData.type = lotteryType;
        sendData.consflag = (byte)(number == 1 ? 0 : 1);
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendData));
        switch (lotteryType)
        {
            case 101:
                price = number == 1 ? equipLotteryConfig.costGoodsNum : equipLotteryConfig.costGoodsTenNum;
                break;
            case 102:
                price = number == 1 ? totemLotteryConfig.costGoodsNum : totemLotteryConfig.costGoodsTenNum;
                break;
        }
    }

    /// <summary>
    /// Shows the equipment costs and puts the marker back at its start.
    /// </summary>
    public void ShowEquip()
    {
        labEquipOneCost.text = equipLotteryConfig.costGoodsNum.ToString();
        labEquipTenCostWithDiscount.text = equipLotteryConfig.costGoodsTenNum.ToString();
        equipItemLotteryMark.position = equipItemLotteryMark_oriPosition;
    }

    /// <summary>
    /// Reads LotteryRune as the server-second time of the next free rune draw. Example: stored 1000
    /// and server time 940 give NextFreeTime 60, and the countdown starts; at 1000 or later, the
    /// free state and free label are shown.
    /// </summary>
    public void ShowTotem()
    {
        int nextfeeTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("LotteryRune");
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(500049);
        bTotemOneFree = Global.ServerTimeForSecond >= nextfeeTime;
        objTotemFRed.SetActive(bTotemOneFree);

        labTotemTenCostWithDiscount.text = totemLotteryConfig.costGoodsTenNum.ToString();
        labTotemOneCost.text = totemLotteryConfig.costGoodsNum.ToString();
        if (Global.ServerTimeForSecond >= nextfeeTime)
        {
            bTotemTimeGO = false;

            // labSeq takes the old countdown text before the label switches to the free text.
            if (labSeq.gameObject.activeSelf)
                labSeq.text = labTotemFreeTime.text;
            labTotemFreeTime.text = UnitySingleton<DataManager>.Instance.GetString(101707);
        }
        else
        {
            bTotemTimeGO = true;
            NextFreeTime = (int)(nextfeeTime - Global.ServerTimeForSecond);
            labTotemFreeTime.text = string.Format(strTimeBase, MySingleton<Helper>.Instance.SetHourTimeShow(NextFreeTime));
        }


        totemItemLotteryMark.position = totemItemLotteryMark_oriposition;
    }
    float useTime = 1;
    /// <summary>
    /// Counts down while the rune tab is open. useTime drops by fixedDeltaTime each step, and at
    /// 0.01 or less one second has passed: with a 0.02 step that is 50 steps. At zero, ShowTotem
    /// recomputes from server time.
    /// </summary>
    void UpdateTotemInfo()
    {
        if (showType == LotteryType.TOTEM_LOTTERY && bTotemTimeGO == true)
        {
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                NextFreeTime--;
                useTime = 1;
                labTotemFreeTime.text = string.Format(strTimeBase, MySingleton<Helper>.Instance.SetHourTimeShow(NextFreeTime));

                if (labSeq.gameObject.activeSelf)
                    labSeq.text = labTotemFreeTime.text;

                if (NextFreeTime <= 0)
                {
                    bTotemTimeGO = false;
                    ShowTotem();
                }
            }
        }
    }

    /// <summary>
    /// Static so other code can refresh RedTip without this window. When function 41 is unavailable
    /// it returns false, having cleared only the rune flag, and leaves RedTip unchanged.
    /// </summary>
    public static bool CheckLottery()
    {
        lotteryTotemRed = false;

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(41, false))
        {
            return false;
        }

        lotteryEquipNum = 0;

        int nextfeeTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("LotteryRune");
        lotteryTotemRed = Global.ServerTimeForSecond >= nextfeeTime;

        bool yes = lotteryTotemRed || lotteryEquipNum > 0;
        RedTip = yes;
        return yes;
    }

    /// <summary>
    /// Shows the red dots from the static flags, so CheckLottery must run first.
    /// </summary>
    void ShowRed()
    {
        transform.FindChild("BtnList/BtnTotemLoterry/Icon_red").gameObject.SetActive(lotteryTotemRed);
        transform.FindChild("BtnList/BtnEquipLottery/Icon_red").gameObject.SetActive(lotteryEquipNum > 0);
    }
    /// <summary>
    /// Start effect is visible while buttons are locked. Sprite and collider change only for the
    /// cost buttons of the current lotteryType; before any click (type 0) only the tab and shop
    /// buttons change.
    /// </summary>
    void SetButtonEnable(bool isEnable)
    {
        objStartEffect.SetActive(!isEnable);
        objNomalLoButton.isEnabled = isEnable;
        objTotemLoButton.isEnabled = isEnable;
        button_shop.isEnabled = isEnable;
        string spriteName = isEnable ? "button_52" : "button_26";
        switch (lotteryType)
        {
            case 101:
                {
                    equipOneCostButtonSprite.spriteName = spriteName;
                    equipOneCostButtonCollider.enabled = isEnable;
                    equipTenCostButtonSprite.spriteName = spriteName;
                    equipTenCostButtonCollider.enabled = isEnable;
                    break;
                }
            case 102:
                {
                    totemOneCostButtonSprite.spriteName = spriteName;
                    totemOneCostButtonCollider.enabled = isEnable;
                    totemTenCostButtonSprite.spriteName = spriteName;
                    totemTenCostButtonCollider.enabled = isEnable;
                    break;
                }
        }
    }

    void SetLotteryValueEnable(bool enable)
    {
        switch (lotteryType)
        {
            case 101:
                normalLotteryValue.SetActive(enable);
                break;
            case 102:
                totemLotteryValue.SetActive(enable);
                break;
        }
    }

    /// <summary>
    /// Walks the marker around runList for each reward in order. Every walk restarts from
    /// startIndex and steps one slot per HRL_ITEM_TIME, wrapping with modulo, until a slot matches
    /// the reward position. Example: with 8 slots and the target at index 5, it visits 1 to 5 in
    /// five steps; a target at 0 takes eight steps.
    /// </summary>
    IEnumerator HorseRacelamp(Transform markTransform, List<Item_Lottery> runList, Item_lotteryReward[] lotteryRewardArray, int startIndex = 0)
    {
        
        isRunHRL = true;
        bool isEquipLottery = lotteryType == 101;
        int rewardRarray_Ten_Index = 0;

        markTransform.gameObject.SetActive(true);
        for (int i = 0; i < rewardList.Count; i++)
        {
            // The snap point comes from the equipment or rune list chosen by lotteryType, not from
            // runList.
            markTransform.position = isEquipLottery ? equipItemLotteryList[startIndex].transform.position : totemItemLotteryList[startIndex].transform.position;
            int currentIndex = startIndex;
            do
            {
                currentIndex++;
                currentIndex %= runList.Count;
                markTransform.position = runList[currentIndex].transform.position;
                yield return new WaitForSeconds(HRL_ITEM_TIME);
            } while (!runList[currentIndex].IsThisGoods(rewardList[i].nPosition));
            yield return new WaitForSeconds(HRL_STOP_GET_TIME);
            // Ten-draws add each reward to the next grid slot as the marker lands, with effectID
            // zeroed for the grid display.
            if (number == 10)
            {
                LotteryReward temp = UnitySingleton<DataManager>.Instance.GetLotteryItemByIndex(lotteryType, rewardList[i].nPosition, rewardList[i].nGoodsIndex);
                temp.effectID = 0;
                lotteryRewardArray[rewardRarray_Ten_Index].SetData(temp);
                lotteryRewardArray[rewardRarray_Ten_Index].gameObject.SetActive(true);
                rewardRarray_Ten_Index++;
                equipRewardContainer.repositionNow = true;
            }
        }
        yield return new WaitForSeconds(HRL_END_TIME);
        // Clearing isRunHRL and setting isGetRewardData lets the next FixedUpdate call ShowGoods.
        isRunHRL = false;
        isGetRewardData = true;

        markTransform.gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Hides the result grid of the current lotteryType and shows its lottery value again.
    /// </summary>
    void HideAllRewardItem()
    {
        switch (lotteryType)
        {
            case 101:
                foreach (Item_lotteryReward item in equipRewardArray_ten)
                {
                    item.gameObject.SetActive(false);
                }
                normalLotteryValue.gameObject.SetActive(true);
                break;
            case 102:
                foreach (Item_lotteryReward item in totemRewardArray_ten)
                {
                    item.gameObject.SetActive(false);
                }
                totemLotteryValue.gameObject.SetActive(true);
                break;
        }
    }
}
