using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Button part of the top-right HUD (UITopRight's child "UITRB"). It holds three button sets, one per
/// TopRightBtnType: the feature buttons of the normal map (Btn_Function), the room buttons of copies and
/// event scenes (Btn_Room, with the leave countdown) and the arena's (Btn_Arena). Other code drives it
/// through the static flags below, which FixedUpdate applies while it is shown.
/// </summary>
public class UITopRight_Btn : MonoBehaviour
{
    public static bool refreshRecActiveShow = false;
    public static bool up_LuckyDial = false;
    public static bool up_Seckilling = false;
    public static bool up_occ_step = false;
    public static bool up_red_tip = false;
    public static bool bDropDes = false;
    public static bool bShowKFA = false;
    /// <summary>
    /// A new-player gift (UINewPlayerGift) or a new-server gift (UIBeginActive) waits to be claimed.
    /// </summary>
    public static bool bHaveNPGift = false;
    public static bool bHaveBEGift = false;
    /// <summary>
    /// Seconds until the copy closes, started by bStartCountDown.
    /// </summary>
    public static int ExitCountdown = 0;
    public static bool bStartCountDown = false;
    /// <summary>
    /// The scene-switch NPC list changed (rebuild all) or one entry changed (its index; -1 none).
    /// </summary>
    public static bool InitScSwBtnIndex = false;
    public static int UpdateScSwBtnIndex = -1;
    private static uint kfqyQuestionTime = 0;
    private static bool bKFQYTimer = false;
    private static bool bClearEffect = false;

    public UIQABtn qaBtn;
    private GameObject objFunction;
    private GameObject objRoom;
    private GameObject objArena;
    private UIGrid gridFunction;
    private UILabel labExitCountdown;
    private UILabel labKFQYTime;
    private GameObject btnNPGift;
    private GameObject btnBEGift;
    private GameObject btnCloudBuy;
    private UILabel labBloodDes;
    private GameObject btnKFActive;
    private GameObject btnBlood;
    private Dictionary<string, GameObject> redTips = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();
    private TopRightBtnType curType = TopRightBtnType.Btn_Function;
    private float exitTime = 0;
    private float kfqyTime = 0;
    private bool bInit = false;

    /// <summary>
    /// The feature buttons and the window each opens.
    /// </summary>
    private static readonly Dictionary<string, UI_ID_NAME> btnUI = new Dictionary<string, UI_ID_NAME>
    {
        { "Btn_NewPlayerGift", UI_ID_NAME.UINewPlayerGift },
        { "Btn_BeginActive", UI_ID_NAME.UIBeginActive },
        { "Btn_Welfare", UI_ID_NAME.UIWelfare },
        { "Btn_Recharge", UI_ID_NAME.UIRechargeSystem },
        { "Btn_FirstRecharge", UI_ID_NAME.UIFirstRecharge },
        { "Btn_RechargeActivity", UI_ID_NAME.UIRechargeActivity },
        { "Btn_RecActives", UI_ID_NAME.UIRecActives },
        { "Btn_LuckyDial", UI_ID_NAME.UIQmKamPo },
        { "Btn_Seckilling", UI_ID_NAME.UISeckilling },
        { "Btn_CloudBuy", UI_ID_NAME.UICloudBuy },
        { "Btn_Awake", UI_ID_NAME.UIAwakeSystem },
        { "Btn_Lottery", UI_ID_NAME.UILottery },
        { "Btn_Blood", UI_ID_NAME.UIBloodyBattleHelp },
    };

    public void InitUI()
    {
        if (bInit)
            return;
        bInit = true;
        objFunction = transform.FindChild("Btn_Function").gameObject;
        objRoom = transform.FindChild("Btn_Room").gameObject;
        objArena = transform.FindChild("Btn_Arena").gameObject;
        gridFunction = objFunction.transform.FindChild("Grid").GetComponent<UIGrid>();
        labExitCountdown = objRoom.transform.FindChild("Lab_ExitTime").GetComponent<UILabel>();
        qaBtn = objFunction.transform.FindChild("Btn_QA").GetComponent<UIQABtn>();
        labKFQYTime = objFunction.transform.FindChild("Btn_KFQA/lab").GetComponent<UILabel>();
        foreach (string btnName in btnUI.Keys)
        {
            Transform btn = gridFunction.transform.FindChild(btnName);
            redTips[btnName] = btn.FindChild("RedTip").gameObject;
            effects[btnName] = btn.FindChild("Effect").gameObject;
        }
        btnNPGift = gridFunction.transform.FindChild("Btn_NewPlayerGift").gameObject;
        btnBEGift = gridFunction.transform.FindChild("Btn_BeginActive").gameObject;
        btnCloudBuy = gridFunction.transform.FindChild("Btn_CloudBuy").gameObject;
        btnBlood = gridFunction.transform.FindChild("Btn_Blood").gameObject;
        labBloodDes = btnBlood.transform.FindChild("Lab_Des").GetComponent<UILabel>();
        btnKFActive = gridFunction.transform.FindChild("Btn_KFActive").gameObject;
        labExitCountdown.text = string.Empty;
        labKFQYTime.text = string.Empty;
    }

    public void Show()
    {
        InitUI();
        gameObject.SetActive(true);
        ShowFunctionBtn(UITopRight.GetBtnType());
        CanUseNewPlayerGift();
        UpdateBeginActiveObj();
        SetChargeBtnState();
        UpdateBloodBtnShow();
        btnKFActive.SetActive(bShowKFA);
        UpdateRedTip();
        SortFBtn();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the button set of the scene type: None hides all three.
    /// </summary>
    public void ShowFunctionBtn(TopRightBtnType type)
    {
        InitUI();
        curType = type;
        objFunction.SetActive(type == TopRightBtnType.Btn_Function);
        objRoom.SetActive(type == TopRightBtnType.Btn_Room);
        objArena.SetActive(type == TopRightBtnType.Btn_Arena);
    }

    /// <summary>
    /// Lays the visible feature buttons out again after one was shown or hidden.
    /// </summary>
    public void SortFBtn()
    {
        InitUI();
        gridFunction.Reposition();
    }

    public void CanUseNewPlayerGift()
    {
        InitUI();
        btnNPGift.SetActive(bHaveNPGift);
        SortFBtn();
    }

    public void UpdateBeginActiveObj()
    {
        InitUI();
        btnBEGift.SetActive(bHaveBEGift);
        SortFBtn();
    }

    /// <summary>
    /// Redraws the first-recharge button's red dot from the state the server last sent
    /// (UIFirstRecharge.State; 1 is taken to mean a reward waits to be claimed).
    /// </summary>
    public void SetChargeBtnState()
    {
        InitUI();
        redTips["Btn_FirstRecharge"].SetActive(UIFirstRecharge.State == 1);
    }

    public void SetCloudBuyShow(bool bShow)
    {
        InitUI();
        btnCloudBuy.SetActive(bShow);
        SortFBtn();
    }

    /// <summary>
    /// The blood-bottle button shows while the last duel left blood-bottle drops, with their description.
    /// </summary>
    public void UpdateBloodBtnShow()
    {
        InitUI();
        int count;
        labBloodDes.text = UnitySingleton<DataManager>.Instance.GetBloodDropDes(out count);
        btnBlood.SetActive(count > 0);
        SortFBtn();
    }

    /// <summary>
    /// Shows or hides the whole button column (the minimap's fold button); scale below 0 keeps the set
    /// of the current scene type.
    /// </summary>
    public void TopRightBtnScale(bool show, float scale)
    {
        InitUI();
        objFunction.SetActive(show && curType == TopRightBtnType.Btn_Function);
        if (scale >= 0)
            objFunction.transform.localScale = new Vector3(scale, scale, 1);
    }

    public void BtnScaleServerType(bool show, TopRightBtnType type)
    {
        ShowFunctionBtn(show ? type : TopRightBtnType.None);
    }

    public static void ClearSpecialEffectState()
    {
        bClearEffect = true;
    }

    /// <summary>
    /// Starts the countdown of the cross-server quiz: otherTime seconds left in the activity.
    /// </summary>
    public static void KFQY_QuestionTimer(uint otherTime)
    {
        kfqyQuestionTime = otherTime;
        bKFQYTimer = true;
    }

    void UpdateRedTip()
    {
        redTips["Btn_Welfare"].SetActive(UIWelfare.HaveRedTip);
        redTips["Btn_RechargeActivity"].SetActive(UIRechargeActivity.CheckRedTip());
        redTips["Btn_NewPlayerGift"].SetActive(bHaveNPGift);
        redTips["Btn_BeginActive"].SetActive(bHaveBEGift);
    }

    public void _OnClick(string btnName)
    {
        UI_ID_NAME uiID;
        if (btnUI.TryGetValue(btnName, out uiID))
        {
            effects[btnName].SetActive(false);
            UnitySingleton<UIManager>.Instance.Open(uiID);
        }
    }

    void FixedUpdate()
    {
        if (!bInit)
            return;
        if (bClearEffect)
        {
            bClearEffect = false;
            foreach (GameObject effect in effects.Values)
                effect.SetActive(false);
        }
        if (up_red_tip || refreshRecActiveShow || up_LuckyDial || up_Seckilling || up_occ_step)
        {
            up_red_tip = false;
            refreshRecActiveShow = false;
            up_LuckyDial = false;
            up_Seckilling = false;
            up_occ_step = false;
            CanUseNewPlayerGift();
            UpdateBeginActiveObj();
            UpdateRedTip();
        }
        if (bDropDes)
        {
            bDropDes = false;
            UpdateBloodBtnShow();
        }
        if (bShowKFA)
        {
            btnKFActive.SetActive(true);
            SortFBtn();
        }
        if (bStartCountDown)
        {
            bStartCountDown = false;
            exitTime = ExitCountdown;
        }
        if (exitTime > 0)
        {
            exitTime -= Time.fixedDeltaTime;
            labExitCountdown.text = exitTime > 0 ? MySingleton<Helper>.Instance.SetLastTimeShow(Mathf.CeilToInt(exitTime)) : string.Empty;
        }
        if (bKFQYTimer)
        {
            bKFQYTimer = false;
            kfqyTime = kfqyQuestionTime;
        }
        if (kfqyTime > 0)
        {
            kfqyTime -= Time.fixedDeltaTime;
            labKFQYTime.text = kfqyTime > 0 ? MySingleton<Helper>.Instance.SetLastTimeShow(Mathf.CeilToInt(kfqyTime)) : string.Empty;
        }
    }
}
