/*
 * Hosts three tab pages and switches between them, keeping the wanted and shown tab in static
 * fields so other code can choose a tab before the window opens. Show defaults wantOpenUI to
 * TUJIAN, refreshes the tab red tip and shows that page. Hide clears the static tab fields and the
 * collection page's quality, so the next opening starts fresh. Requests arrive as static flags
 * polled in FixedUpdate, which passes each refresh on only while its page is the shown tab.
 */
using UnityEngine;

/// <summary>
/// NULL means no tab chosen; ShowByType treats it like TUJIAN.
/// </summary>
public enum UITuJian_Type
{
    NULL,
    TUJIAN,
    DUIHUAN,
    FENGJIE,
}

/// <summary>
/// 图鉴界面
/// </summary>
public class UITuJian : UIWindow
{
    /// <summary>
    /// Tab to open on the next Show; cleared by Hide.
    /// </summary>
    public static UITuJian_Type wantOpenUI = UITuJian_Type.NULL;
    public static UITuJian_Type openGoUIType = UITuJian_Type.NULL;
    public static UITuJian_Type curShowUIType = UITuJian_Type.NULL;

    private bool bInit = false;

    private Transform btn_TJ; private Transform btn_DH; private Transform btn_FJ;
    private Transform objCheck;

    private UITJ_TJ uiTJ_TJ;
    private UITJ_DH uiTJ_DH;
    private UITJ_FJ uiTJ_FJ;

    private GameObject redTJ;

    /// <summary>
    /// Returns the flag as last computed by UITJ_TJ.CheckRedTip, which CheckRed calls.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return UITJ_TJ.bRedTip;
        }
    }
    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        btn_TJ = transform.FindChild("toggle/btn_TJ");
        btn_DH = transform.FindChild("toggle/btn_DH");
        btn_FJ = transform.FindChild("toggle/btn_FJ");

        objCheck = transform.FindChild("toggle/sprCheck");

        uiTJ_TJ = transform.FindChild("UITJ_TJ").GetComponent<UITJ_TJ>();
        uiTJ_DH = transform.FindChild("UITJ_DH").GetComponent<UITJ_DH>();
        uiTJ_FJ = transform.FindChild("UITJ_FJ").GetComponent<UITJ_FJ>();

        redTJ = btn_TJ.FindChild("RedTip").gameObject;
    }

    #region 重载

    public override void Show()
    {
        Init();

        if (wantOpenUI == UITuJian_Type.NULL)
        {
            wantOpenUI = UITuJian_Type.TUJIAN;
        }

        CheckRed();

        ShowByType(wantOpenUI);

        base.Show();
    }
    /// <summary>
    /// Returns early for the tab already shown, so repeat clicks do not rebuild it; otherwise every
    /// page is hidden first, then the chosen one is shown and the check marker moved under its
    /// button.
    /// </summary>
    void ShowByType(UITuJian_Type tYpe)
    {
        if (curShowUIType == tYpe)
        {
            return;
        }

        CloseAllUI();

        curShowUIType = tYpe;
        switch (curShowUIType)
        {
            case UITuJian_Type.NULL:
            case UITuJian_Type.TUJIAN:
                uiTJ_TJ.Show();
                objCheck.parent = btn_TJ;
                break;
            case UITuJian_Type.DUIHUAN:
                uiTJ_DH.Show();
                objCheck.parent = btn_DH;
                break;
            case UITuJian_Type.FENGJIE:
                uiTJ_FJ.Show();
                objCheck.parent = btn_FJ;
                break;
        }
        objCheck.localPosition = Vector3.zero;
        objCheck.localScale = Vector3.one;
        objCheck.gameObject.SetActive(true);
    }
    void CloseAllUI()
    {
        uiTJ_TJ.Hide();
        uiTJ_DH.Hide();
        uiTJ_FJ.Hide();
    }
    /// <summary>
    /// Resetting curShowUIType to NULL lets the next Show get past ShowByType's early return.
    /// </summary>
    public override void Hide()
    {
        Init();

        wantOpenUI = UITuJian_Type.NULL;
        openGoUIType = UITuJian_Type.NULL;
        curShowUIType = UITuJian_Type.NULL;

        // The collection page then picks its first quality on the next open.
        UITJ_TJ.CurrCheckQuality = 0;
        base.Hide();
    }
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btn_TJ":
                ShowByType(UITuJian_Type.TUJIAN);//把对应的UI显示出来(关闭其他UI)
                break;
            case "btn_DH":
                if (curShowUIType != UITuJian_Type.DUIHUAN)//只有不是点当前打开的页签才通知后台开启
                {
                    // The exchange tab is not switched here; the switch happens in FixedUpdate
                    // once bDuiHuanOpen is set.
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_POKEDEX_BUY_OPEN>();
                }
                break;
            case "btn_FJ":
                ShowByType(UITuJian_Type.FENGJIE);//把对应的UI显示出来(关闭其他UI)
                break;
            case "btn_CloseActive":
                Hide();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Recomputes the shared flag and applies it to the collection tab's red tip.
    /// </summary>
    void CheckRed()
    {
        UITJ_TJ.CheckRedTip();
        redTJ.SetActive(UITJ_TJ.bRedTip);
    }
    #endregion

    #region FixedUpdate

    /// <summary>
    /// Refresh flags are cleared even when their page is not current, so those requests are
    /// dropped.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshTuJianData)
        {
            bRefreshTuJianData = false;

            if (curShowUIType == UITuJian_Type.TUJIAN)
            {
                UITJ_TJ.bRefreshTuJianData = true;
            }

            // The tab red tip is updated even while another tab is shown.
            CheckRed();
        }
        if (bRefreshTuJianStageData)//升了亲密度阶段
        {
            bRefreshTuJianStageData = false;

            if (curShowUIType == UITuJian_Type.TUJIAN)
            {
                UITJ_TJ.bRefreshTuJianStageData = true;
            }
        }
        if (bDuiHuanOpen)//打开兑换界面
        {
            bDuiHuanOpen = false;
            ShowByType(UITuJian_Type.DUIHUAN);
        }
        if (bRefreshDuiHuan)//兑换界面刷新数据
        {
            bRefreshDuiHuan = false;

            if (curShowUIType == UITuJian_Type.DUIHUAN)
            {
                UITJ_DH.bRefreshDuiHuanData = true;
            }
        }
        if (bRefreshFengJieData)//分解界面刷新数据
        {
            bRefreshFengJieData = false;

            if (curShowUIType == UITuJian_Type.FENGJIE)
            {
                UITJ_FJ.bRefreshFengJieData = true;
            }
        }
    }
    #endregion

    #region 图鉴
    //刷新数据
    public static bool bRefreshTuJianData;
    public static bool bRefreshTuJianStageData;
    public static bool bDuiHuanOpen;
    public static bool bRefreshDuiHuan;
    public static bool bRefreshFengJieData;
    #endregion
}
