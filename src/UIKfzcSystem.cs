using UnityEngine;

/// <summary>
/// Cross-server battlefield window (UI_ID_NAME.UIKFBattleField) with four tabs: the battle itself
/// (UIKfbf_ZC), honour rewards (UIKfbf_JL), daily goals (UIKfbf_MB) and the world ranking
/// (UIKfbf_MRT). Other code picks the tab to open through wanShowUI and asks for the red dots to be
/// checked again through bRefurbishRedTip; FixedUpdate applies that on the main loop.
/// </summary>
public class UIKfzcSystem : UIWindow
{
    /// <summary>
    /// Tab to open on the next Show; Show uses it once and resets it to NULL, so a plain open
    /// shows the battle tab.
    /// </summary>
    public static UIKFZC_TYPE wanShowUI = UIKFZC_TYPE.NULL;
    public static bool bRefurbishRedTip = false;

    UIKFZC_TYPE curType = UIKFZC_TYPE.NULL;

    UIKfbf_ZC uiZC;
    UIKfbf_JL uiJL;
    UIKfbf_MB uiMB;
    UIKfbf_MRT uiMRT;

    Transform tranCheck;
    GameObject objJLRedTip;
    GameObject objMRTRedTip;

    public override void InitUI()
    {
        base.InitUI();
        uiZC = transform.FindChild("UIKfbf_ZC").GetComponent<UIKfbf_ZC>();
        uiJL = transform.FindChild("UIKfbf_JL").GetComponent<UIKfbf_JL>();
        uiMB = transform.FindChild("UIKfbf_MB").GetComponent<UIKfbf_MB>();
        uiMRT = transform.FindChild("UIKfbf_MRT").GetComponent<UIKfbf_MRT>();
        tranCheck = transform.FindChild("Buttons/sprCheck");
        objJLRedTip = transform.FindChild("Buttons/Btn_JL/sprRedTip").gameObject;
        objMRTRedTip = transform.FindChild("Buttons/Btn_MRT/sprRedTip").gameObject;
    }

    public override void Show()
    {
        base.Show();
        // Reset so ShowByType never skips the requested tab because it was the last one shown.
        curType = UIKFZC_TYPE.NULL;
        if (wanShowUI != UIKFZC_TYPE.NULL)
        {
            ShowByType(wanShowUI);
            wanShowUI = UIKFZC_TYPE.NULL;
        }
        else
        {
            ShowByType(UIKFZC_TYPE.TYPE_ZC);
        }
        CheckRedTip();
    }

    public override void Hide()
    {
        CloseByType();
        curType = UIKFZC_TYPE.NULL;
        base.Hide();
    }

    void FixedUpdate()
    {
        if (bRefurbishRedTip)
        {
            bRefurbishRedTip = false;
            CheckRedTip();
        }
    }

    /// <summary>
    /// The Check calls run first, because the dots read the flags they set.
    /// </summary>
    void CheckRedTip()
    {
        UIKfbf_JL.CheckRedTip();
        UIKfbf_MRT.CheckRedTip();
        objJLRedTip.SetActive(UIKfbf_JL.bHaveTip);
        objMRTRedTip.SetActive(UIKfbf_MRT.bHaveTip);
    }

    void ShowByType(UIKFZC_TYPE type)
    {
        if (curType == type)
            return;
        CloseByType();
        curType = type;
        Transform btn = null;
        switch (type)
        {
            case UIKFZC_TYPE.TYPE_ZC:
                btn = transform.FindChild("Buttons/Btn_ZC");
                uiZC.Show();
                break;
            case UIKFZC_TYPE.TYPE_JL:
                btn = transform.FindChild("Buttons/Btn_JL");
                uiJL.Show();
                break;
            case UIKFZC_TYPE.TYPE_MB:
                btn = transform.FindChild("Buttons/Btn_MB");
                uiMB.Show();
                break;
            case UIKFZC_TYPE.TYPE_MRT:
                btn = transform.FindChild("Buttons/Btn_MRT");
                uiMRT.ShowBtn();
                break;
        }
        // The check mark moves under the open tab's button.
        if (btn != null && tranCheck != null)
        {
            tranCheck.parent = btn;
            tranCheck.localPosition = Vector3.zero;
        }
    }

    void CloseByType()
    {
        switch (curType)
        {
            case UIKFZC_TYPE.TYPE_ZC:
                uiZC.Hide();
                break;
            case UIKFZC_TYPE.TYPE_JL:
                uiJL.Hide();
                break;
            case UIKFZC_TYPE.TYPE_MB:
                uiMB.Hide();
                break;
            case UIKFZC_TYPE.TYPE_MRT:
                uiMRT.Hide();
                break;
        }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_ZC":
                ShowByType(UIKFZC_TYPE.TYPE_ZC);
                break;
            case "Btn_JL":
                ShowByType(UIKFZC_TYPE.TYPE_JL);
                break;
            case "Btn_MB":
                ShowByType(UIKFZC_TYPE.TYPE_MB);
                break;
            case "Btn_MRT":
                ShowByType(UIKFZC_TYPE.TYPE_MRT);
                break;
            case "Btn_Close":
                Hide();
                break;
        }
    }
}
