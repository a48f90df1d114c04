/*
 * Runs the cross-server battlefield battle page: Show looks up its child widgets once, fills every
 * label from the static MyKFBattleFieldInfo, and only then makes the page visible. After that,
 * message handlers never touch the page directly. They raise the static flags, and FixedUpdate
 * turns each raised flag into one redraw and clears it. Button clicks arrive through _OnClick and
 * only send requests, so what the page shows changes only when a handler later raises a flag.
 */
using UnityEngine;

/// <summary>
/// Cross-server battlefield, battle page. The handlers raise these flags for the open page to redraw: refresh
/// (buy count), bUpdataMatchInfo (match result), bUpdataMatchState (match begun or ended), RefreshTip (quest tip).
/// It shows the role's season (score, honour, matches, win rate, streak), the matches left (the multiserverarena
/// MiscInfo's script value shenyuCiSuVar) with the buy button (MSGC2S_MSERVERARENA_BUYCOUNT), the foe a match found,
/// and the match button (MSGC2S_MSERVERARENA_MATCH) or, while matching (CurrRankMatchState 1), the cancel button.
/// </summary>
public class UIKfbf_ZC : MonoBehaviour
{
    /// <summary>
    /// These are static so handlers can raise them without a reference to the page. Unity does not
    /// call FixedUpdate while the object is inactive, so a flag raised while the page is hidden
    /// stays set until the page is shown again.
    /// </summary>
    public static bool refresh = false;
    public static bool bUpdataMatchInfo = false;
    public static bool bUpdataMatchState = false;
    public static bool RefreshTip = false;

    /// <summary>
    /// Makes Init run once, so repeated Show calls skip the FindChild lookups.
    /// </summary>
    bool bInit = false;
    UILabel labSeason;
    UILabel labScore;
    UILabel labHonour;
    UILabel labNum;
    UILabel labOdds;
    UILabel labWinLS;
    UILabel labCount;
    UILabel labMatch;
    GameObject btnMatch;
    GameObject btnCancel;
    GameObject objQuestTip;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        // Each path must match a child of the prefab; if one is missing, FindChild returns null
        // and Init throws.
        labSeason = transform.FindChild("Lab_Season").GetComponent<UILabel>();
        labScore = transform.FindChild("Lab_Score").GetComponent<UILabel>();
        labHonour = transform.FindChild("Lab_Honour").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        labOdds = transform.FindChild("Lab_Odds").GetComponent<UILabel>();
        labWinLS = transform.FindChild("Lab_WinLS").GetComponent<UILabel>();
        labCount = transform.FindChild("Lab_Count").GetComponent<UILabel>();
        labMatch = transform.FindChild("Lab_Match").GetComponent<UILabel>();
        btnMatch = transform.FindChild("Btn_Match").gameObject;
        btnCancel = transform.FindChild("Btn_Cancel").gameObject;
        // Only the red dot under the quest button is toggled, never the button itself.
        objQuestTip = transform.FindChild("Btn_Quest/sprRedTip").gameObject;
    }

    /// <summary>
    /// Opens the page as its tab is chosen in UIKfzcSystem.
    /// </summary>
    public void Show()
    {
        // Must come first, because SetData, ShowMatchState and ShowMatchInfo all use the fields
        // Init fills.
        Init();
        SetData();
        ShowMatchState();
        ShowMatchInfo();
        // CheckRedTip is called just before bRedTip is read, the same pair FixedUpdate uses when
        // RefreshTip is raised.
        UIKfZcQuest.CheckRedTip();
        objQuestTip.SetActive(UIKfZcQuest.bRedTip);
        // The page becomes visible only after every label has been filled.
        gameObject.SetActive(true);
    }

    void SetData()
    {
        labSeason.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532030), MyKFBattleFieldInfo.CurrSeason);
        labScore.text = MyKFBattleFieldInfo.CurrKFIntegral.ToString();
        labHonour.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532010), MyKFBattleFieldInfo.CurrKFHonour);
        labNum.text = MyKFBattleFieldInfo.CurrRankAllNum.ToString();
        // When there are zero (or negative) matches the rate is 0, so nothing is divided by zero;
        // for example, 7 wins of 20 gives 0.35, and 35 is passed to Helper.DoubleToInt before "%"
        // is added.
        float odds = MyKFBattleFieldInfo.CurrRankAllNum <= 0 ? 0 : MyKFBattleFieldInfo.CurrRankWinNum / (float)MyKFBattleFieldInfo.CurrRankAllNum;
        labOdds.text = Helper.DoubleToInt(odds * 100) + "%";
        labWinLS.text = MyKFBattleFieldInfo.CurrRankWinLSNum.ToString();
        labCount.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.shenyuCiSuVar).ToString();
    }

    void ShowMatchState()
    {
        // Any state other than 0 or 1 hides both buttons.
        btnMatch.SetActive(MyKFBattleFieldInfo.CurrRankMatchState == 0);
        btnCancel.SetActive(MyKFBattleFieldInfo.CurrRankMatchState == 1);
    }

    void ShowMatchInfo()
    {
        MSGS2C_MSERVERARENA_MATCHRESULT info = MyKFBattleFieldInfo.CurrMatchInfo;
        // An empty role name means no foe has been found, and the label is cleared.
        labMatch.text = string.IsNullOrEmpty(info.rolename) ? string.Empty : info.servername + " " + info.rolename + " " + Helper.SupremeLvDaiLv((uint)info.level) + " " + info.score;
    }

    public void Hide()
    {
        // The found widgets and bInit are kept, so the next Show skips the lookups.
        gameObject.SetActive(false);
    }

    public void _OnClick(string name)
    {
        // Names other than these four are ignored.
        switch (name)
        {
            case "Btn_Match":
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERARENA_MATCH>();
                break;
            case "Btn_Buy":
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERARENA_BUYCOUNT>();
                break;
            case "Btn_Cancel":
                MyKFBattleFieldInfo.SendCancelMatch();
                break;
            case "Btn_Quest":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKfZcQuest);
                break;
        }
    }

    void FixedUpdate()
    {
        // Each flag is cleared before its redraw, and several flags can be handled in the same
        // tick.
        if (refresh)
        {
            refresh = false;
            SetData();
        }
        if (bUpdataMatchState)
        {
            bUpdataMatchState = false;
            ShowMatchState();
        }
        if (bUpdataMatchInfo)
        {
            bUpdataMatchInfo = false;
            ShowMatchInfo();
        }
        if (RefreshTip)
        {
            RefreshTip = false;
            UIKfZcQuest.CheckRedTip();
            objQuestTip.SetActive(UIKfZcQuest.bRedTip);
        }
    }
}
