//续抽提醒界面
using UnityEngine;

public class LotteryTipData { public bool isEnough; public string costGoodsName; public int costGoodsNeed; public int GemNeed; }

/// <summary>
/// Confirmation dialog shown before a paid repeat draw; it checks the gem balance before running
/// the callback.
/// </summary>
public class UILotteryTip : UIWindow
{
    private bool notShowThisTip = false;
    private bool bInit;
    private UILabel tipDetail;
    private LotteryButtonContinue continueButtonClick;
    private LotteryTipData tipData;
    private byte lotteryType;
    private int actionType;
    private GameObject checkMark;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        tipDetail = transform.Find("LabInfo").GetComponent<UILabel>();
        checkMark = transform.Find("NotTip/check").gameObject;
    }

    public override void Show() { base.Show(); }
    public override void Hide()
    {
        if (notShowThisTip)
        {
            // With the check box ticked, closing the dialog hands over to the manager's tip
            // display.
            UnitySingleton<UIManager>.Instance.ShowGameAtipShow();
        }
        base.Hide();
    }
    public void SetData(LotteryTipData tipData,byte lotteryType,int actionType, LotteryButtonContinue callback)
    {
        Init();
        this.tipData = tipData;
        string info = UnitySingleton<DataManager>.Instance.GetString(90706);
        tipDetail.text = string.Format(info, tipData.costGoodsName , tipData.GemNeed , tipData.costGoodsNeed);
        // The callback is assigned, so calling SetData again replaces any earlier callback.
        continueButtonClick = callback;
        this.lotteryType = lotteryType;
        this.actionType = actionType;
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_CUp":
                Hide();
                break;
            case "Btn_Close":
                Hide();
                break;
            case "Btn_Continue":
                OnContinueButtonClick();
                break;
            case "Btn_Break":
                Hide();
                break;
            case "NotTip":
                CheckMarkChange();
                break;
        }
    }

    private void OnContinueButtonClick()
    {
        bool temAble = true;

        // Only gems are checked here; the goods cost appears only in the message text.
        temAble = (GameCurrency.Gem >= tipData.GemNeed);
        if (temAble == false)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, 
                UnitySingleton<DataManager>.Instance.GetString(92134));
            UnitySingleton<UIManager>.Instance.OpenRecharge();
        }
        else
        {

            Hide();
            continueButtonClick.Invoke(lotteryType,actionType);
        }
        // Callback and draw arguments are cleared once the draw went ahead.
        if (temAble)
        {
            continueButtonClick = null;
            lotteryType = 0;
            actionType = 0;
        }
    }

    void CheckMarkChange()
    {
        notShowThisTip = !notShowThisTip;
        checkMark.SetActive(notShowThisTip);
    }
}
