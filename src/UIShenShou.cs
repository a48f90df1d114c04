/*
 * A window with three tab panels selected by curShowType: 1 is UISSInfo, 2 is UIShenShouQH and 3
 * is UISSHeCheng. It also manages a tip popup and red markers on two tab buttons. Other code
 * triggers actions by setting the static fields wantshowEQ, showBagByPos, IsOpenSSQHUI and
 * IsRefreshRed, which FixedUpdate handles once and then resets. The static HaveRedTip property
 * recomputes every red-tip flag each time it is read.
 */
using UnityEngine;

public class UIShenShou : UIWindow
{
    private bool bInit;

    private UISSInfo uiAssist;

    private UIShenShouQH uiIntensify;

    private UISSHeCheng uihecheng;

    /// <summary>
    /// ShowUIByType(1) sets this, so the next FixedUpdate calls uiAssist.ShowUI a second time.
    /// </summary>
    private static bool IsRefreshSSUI = false;
    private GameObject check;

    public static SSEquipServer IsOpenSSQHUI = null;
    public static int showBagByPos = 0;
    public static int CurGType = 0;

    private GameObject objSSRedTip;
    private GameObject objQHRedTip;

    public static bool IsRefreshRed = false;
    public static int curShowType = 0;//0不显示  1龙窝 2强化 3 合成

    public static SSEquipServer wantshowEQ = null;
    private SSEquipServer curEq;
    private UISSGoodTip ssgoodTip;

    /// <summary>
    /// Reading this property has a side effect: it reruns CheckRedTip, which rewrites the static
    /// flags of Item_SSInfo, UISSInfo and this class.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckRedTip();
            return Item_SSInfo.HaveRedTip || UIShenShou.HaveQHTip;
        }
    }

    public static void CheckRedTip()
    {
        Item_SSInfo.CheckRed();
        UISSInfo.CheckEQTip();
        CheckQHRed();
    }

    private static bool HaveQHTip = false;

    /// <summary>
    /// The flag is true only when a main player exists, the bag has at least one entry and
    /// GetALLSSUseEq has five or more entries.
    /// </summary>
    private static void CheckQHRed()
    {
        HaveQHTip = false;
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        if (PlayerManager.Instance.MainPlayer.GetSSBagInfo() == null || PlayerManager.Instance.MainPlayer.GetSSBagInfo().Count <= 0)
        { return; }
        if (PlayerManager.Instance.MainPlayer.GetALLSSUseEq() == null || PlayerManager.Instance.MainPlayer.GetALLSSUseEq().Count < 5)
        { return; }
        HaveQHTip = true;
    }

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        check = base.transform.FindChild("Toggles/Spr_check").gameObject;
        uiAssist = base.transform.FindChild("UI_assist").GetComponent<UISSInfo>();
        uiIntensify = base.transform.FindChild("UI_intensify").GetComponent<UIShenShouQH>();
        uihecheng = base.transform.FindChild("UISSHeCheng").GetComponent<UISSHeCheng>();
        // The tab's visibility is evaluated once, on the first Init.
        base.transform.FindChild("Toggles/Btn_hecheng").gameObject.SetActive(DataManager.Instance.FunctionCanUse(109, false));
        objSSRedTip = base.transform.FindChild("Toggles/Btn_dogz/RedTip").gameObject;
        objQHRedTip = base.transform.FindChild("Toggles/Btn_intensify/RedTip").gameObject;
        ssgoodTip = base.transform.FindChild("UISSGoodTip").GetComponent<UISSGoodTip>();
    }

    public override void Show()
    {
        Init();
        // Because curShowType is static, the first opening defaults to tab 1 and later openings
        // return to the last tab shown.
        if (curShowType == 0)
        {
            curShowType = 1;
        }
        ShowUIByType(curShowType);
        objSSRedTip.SetActive(Item_SSInfo.HaveRedTip || UISSInfo.HaveEQTip);
        objQHRedTip.SetActive(UIShenShou.HaveQHTip);
        base.Show();
    }

    private void CheckBtn(int num)
    {
        // Moves the marker down 76 units per tab. For example, num 0 gives y 251, 1 gives 175 and
        // 2 gives 99.
        check.transform.localPosition = new Vector3(-580f, 251 - num * 76);
        check.gameObject.SetActive(true);
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_dogz":
                ShowUIByType(1);
                break;
            case "Btn_intensify":
                ShowUIByType(2);
                break;
            case "Btn_hecheng":
                // The check is repeated here with true before the panel is switched.
                if (DataManager.Instance.FunctionCanUse(109, true))
                {
                    ShowUIByType(3);
                }
                break;
        }
    }

    private void ShowUIByType(int type)
    {
        // curShowType is assigned before CloseCurType runs, so CloseCurType branches on the new
        // type. Each of its cases hides all three panels.
        curShowType = type;
        CloseCurType();
        switch (type)
        {
            case 1:
                CheckBtn(0);
                IsRefreshSSUI = true;
                uiAssist.forUIshenshou = true;
                uiAssist.ShowUI();
                uiIntensify.Hide();
                uihecheng.Hide();
                break;
            case 2:
                CheckBtn(1);
                uiIntensify.ShowUI();
                uiAssist.Hide();
                uihecheng.Hide();
                break;
            case 3:
                CheckBtn(2);
                uiAssist.Hide();
                uiIntensify.Hide();
                uihecheng.ShowUI();
                break;
        }
    }

    private void CloseCurType()
    {
        switch (curShowType)
        {
            case 1:
                uiIntensify.Hide();
                uiAssist.Hide();
                uihecheng.Hide();
                break;
            case 2:
                uiAssist.Hide();
                uiIntensify.Hide();
                uihecheng.Hide();
                break;
            case 3:
                uiAssist.Hide();
                uiIntensify.Hide();
                uihecheng.Hide();
                break;
        }
    }

    void FixedUpdate()
    {
        if (wantshowEQ != null)
        {
            curEq = wantshowEQ;
            GoodsData gd = GoodsManager.Instance.GetGoods((int)curEq.baseIndex);
            // Items whose EquipType is above 0 open the equipment tip; all others open the plain
            // goods tip. The baseIndex must resolve through GetGoods.
            if (gd.EquipType > 0)
            {
                this.ssgoodTip.ShowCurEq(curEq);
            }
            else
            {
                this.ssgoodTip.ShowGoods(curEq);
            }
            wantshowEQ = null;
        }
        if (showBagByPos > 0)
        {
            uiAssist.OpenBag(showBagByPos);
            showBagByPos = 0;
        }

        // Opens the intensify panel directly for the given item, marked as coming from UISSInfo.
        // curShowType is not changed.
        if (IsOpenSSQHUI != null)
        {
            CheckBtn(1);
            uiIntensify.IsfromUISSInfo = true;
            uiIntensify.curQHEq = IsOpenSSQHUI;
            uiIntensify.ShowUI();
            uiAssist.Hide();
            IsOpenSSQHUI = null;
        }

        if (IsRefreshRed)
        {
            IsRefreshRed = false;
            CheckRedTip();
            objSSRedTip.SetActive(Item_SSInfo.HaveRedTip || UISSInfo.HaveEQTip);
            CheckQHRed();
            objQHRedTip.SetActive(UIShenShou.HaveQHTip);
        }
        // Set by ShowUIByType(1), so UISSInfo.ShowUI runs once more on the step after the tab
        // opens.
        if (IsRefreshSSUI)
        {
            IsRefreshSSUI = false;
            uiAssist.ShowUI();
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}
