/********************************************************************
	filename: 	UIWingSystemUpgrade.cs
	created:	2017/04/24
	
	purpose:	神翼升级界面
*********************************************************************/

using System;
using UnityEngine;

/// <summary>
/// Wing upgrade window. It shows the equipped wing model, its level, an experience bar, up to seven
/// property rows and three material slots. It sends level-up requests using the selected material
/// and can repeat them automatically. When the static RefreshUI flag is set, FixedUpdate redraws
/// the window and, in auto mode, arms the timer for the next request.
/// </summary>
public  class UIWingSystemUpgrade : UIWindow {
    /// <summary>
    /// Property rows are found as Pro/Item_WingUp1 to Item_WingUp7.
    /// </summary>
    private const int MaxProNum = 7;

    public static bool RefreshUI = false;

    UILabel labProTip;
    UILabel labCurWName;
    UILabel labLv;
    UILabel labUpExp;
    UILabel labUseTip;
    UIProgressBar pbExp;
    UIWingSystemJP uiJP;
    Item_WingSUpInfo[] itemPros = new Item_WingSUpInfo[MaxProNum];
    /// <summary>
    /// Fixed at three slots; ShowUI, AutoSelectOne and ClickUpGood all loop over exactly three.
    /// </summary>
    Item_WingSUpCost[] itemCosts = new Item_WingSUpCost[3];
    Item_UIModelShow itemModel;
    GameObject btnAuto;
    GameObject btnStop;
    GameObject objSoulRed;
    /// <summary>
    /// Stays true unless the current level has a nonzero upNextexp, and TryToUp refuses to send
    /// while it is true. ShowWingUpInfo sets it true first, so if the level info is missing it
    /// remains true.
    /// </summary>
    bool NowIsUpMax = false;
    /// <summary>
    /// True only when the equipped wing's EGAP_ACTUAL_TIMEOUT value is 0. TryToUp refuses to send
    /// otherwise.
    /// </summary>
    bool HaveYJWing = false;
    private bool bInit = false;
    /// <summary>
    /// Goods ID of the selected material; 0 means nothing is selected.
    /// </summary>
    uint CurSelectUpGood = 0;
 
    /// <summary>
    /// Seconds left before the next automatic attempt; it is reset to 0.2 after each attempt.
    /// </summary>
    float AutoUseTime = 0.1f;
    /// <summary>
    /// nowIsAuto marks auto mode. bTimeGo arms the countdown only after a refresh, so each request
    /// waits for the result of the one before it.
    /// </summary>
    bool nowIsAuto = false;
    bool bTimeGo = false;

    /// <summary>
    /// A value of 1 opens the JP sub-panel on the next Show; it is cleared after use.
    /// </summary>
    public static int wantOpenSpecial = 0;
    public static bool HaveUpRedTip = false;

    /// <summary>
    /// The order of steps matters. InitComponent caches the references the later steps use.
    /// StopAuto clears any auto state left from an earlier opening. ShowUI sets CurSelectUpGood to
    /// 0 before AutoSelectOne picks a material.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        StopAuto();
        ShowUI();
        ShowRed();
        AutoSelectOne();

        if (wantOpenSpecial > 0)
        {
            switch (wantOpenSpecial)
            {
                case 1:
                    ShowMyJPUI();
                    break;
                default:
                    break;
            }
            wantOpenSpecial = 0;
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labProTip = this.transform.FindChild("Label_ProTip").GetComponent<UILabel>();
        labCurWName = this.transform.FindChild("Label_CurWingName").GetComponent<UILabel>();
        labLv = this.transform.FindChild("Label_LV").GetComponent<UILabel>();
        labUpExp = this.transform.FindChild("LabUpExp").GetComponent<UILabel>();
        pbExp = this.transform.FindChild("sliExp").GetComponent<UIProgressBar>();

        for (int i = 0; i < MaxProNum; i++)
        {
            itemPros[i] = this.transform.FindChild("Pro/Item_WingUp" + (i + 1)).GetComponent<Item_WingSUpInfo>();
        }
        for (int i = 0; i < 3; i++)
        {
            itemCosts[i] = this.transform.FindChild("ItemCosts/ItemMyUpCost" + (i + 1)).GetComponent<Item_WingSUpCost>();
        }
        btnAuto = this.transform.FindChild("Btn_AutoUp").gameObject;
        btnStop = this.transform.FindChild("Btn_StopAuto").gameObject;
        itemModel = this.transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        uiJP = this.transform.FindChild("UIWingJP").GetComponent<UIWingSystemJP>();
        objSoulRed = this.transform.FindChild("Btn_WingJP/objRed").gameObject;
        labUseTip = this.transform.FindChild("Label_UseTip").GetComponent<UILabel>();
    }

    void ShowUI()
    {
        Goods cgs = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(EQUIP_POS.EPOS_WINGS);
        if (cgs == null)
        {
            ShowEmpty();
        }
        else
        {
            HaveYJWing = cgs.GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT) == 0;   //永久才能升级
            ShowMyUpInfo(cgs);
        }

        // Slots are filled in order from the wingConfig list, and slots past its count are
        // deactivated.
        for (int i = 0; i < 3; i++)
        {
            if (i < UnitySingleton<DataManager>.Instance.wingConfig.wsi.wgi.Count)
            {
                itemCosts[i].SetData(UnitySingleton<DataManager>.Instance.wingConfig.wsi.wgi[i]);
            }
            else
            {
                itemCosts[i].gameObject.SetActive(false);
            }
        }
        CurSelectUpGood = 0;
    }

    /// <summary>
    /// Scans the slots from last to first and picks the first one that has a goods ID and a
    /// positive owned count. Slot 0 is picked whenever it has an ID, even if none are owned. For
    /// example, owned counts 0, 0, 4 pick slot 2, and counts 0, 0, 0 pick slot 0. The use label
    /// only changes when GetGoods returns data.
    /// </summary>
    void AutoSelectOne()
    {
        for (int i = 2; i >= 0; i--)
        {
            if (itemCosts[i].GetUpGoodID() == 0)
            {
                continue;
            }
            if (i == 0 || itemCosts[i].GethaveNum() > 0)
            {
                CurSelectUpGood = itemCosts[i].GetUpGoodID();
                break;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            itemCosts[i].SetSelect(CurSelectUpGood);
        }
        GoodsData goodnow = UnitySingleton<GoodsManager>.Instance.GetGoods((int)CurSelectUpGood);
        if (goodnow != null)
        {
            labUseTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501744), goodnow.GetName());
        }
    }

    void ShowMyUpInfo(Goods gs)
    {
        GoodsData dt = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.GoodIndex);
        if (dt != null)
        {
            itemModel.ShowModel(dt.Modelid, 0f, 1f, -150f, 8, 0f);
            labCurWName.text = dt.GetName();
        }

        ShowWingUpInfo();
    }


    void ShowWingUpInfo()
    {
        // Assumes the maximum level until a next-level experience requirement is found below.
        NowIsUpMax = true;
        uint nowUpLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpLevel;
        var winfo = UnitySingleton<DataManager>.Instance.GetWingSystemLevelInfo((int)nowUpLevel);
        if (winfo == null)
        {
            Debug.LogError("没有查找到神翼强化等级信息：Lv." + nowUpLevel);
            return;
        }
        int i = 0;
        // Rows beyond the number of wpi entries are hidden, and at most MaxProNum entries are
        // shown.
        for (; i < MaxProNum; i++)
        {
            if (i >= winfo.wpi.Count)
            {
                itemPros[i].Hide();
            }
            else
            {
                itemPros[i].SetData(winfo.wpi[i].Type, winfo.wpi[i].Value, winfo.wpi[i].NextValue);
            }
        }
        labProTip.text = winfo.NextProString > 0 ? UnitySingleton<DataManager>.Instance.GetString(winfo.NextProString) : string.Empty;
        // Moves the tip 40 units lower for each property row, e.g. 3 rows give y = 223 - 120 =
        // 103.
        labProTip.transform.localPosition = new Vector3(449, 223 + -40 * winfo.wpi.Count);

        UInt64 nowExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpExp;
        labUpExp.text = nowExp + "/" + winfo.upNextexp;
        labLv.text = "LV." + nowUpLevel;
        // An upNextexp of 0 marks the top level, and this check also prevents a division by zero.
        // For example, 150 of 600 experience gives 0.25.
        if (winfo.upNextexp != 0)
        {
            NowIsUpMax = false;
            pbExp.value = 1f * nowExp / winfo.upNextexp;
        }
        else
        {
            pbExp.value = 0;
        }
    }

    /// <summary>
    /// Clicking the material that is already selected shows its goods tip. Clicking a different one
    /// selects it, updates all three highlights and rewrites the use label.
    /// </summary>
    public void ClickUpGood(Item_WingSUpCost obj)
    {
        uint goodid = obj.GetUpGoodID();
        if (goodid == CurSelectUpGood)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods((int)goodid), GoodsPosType.OtherDefault);
        }
        else
        {
            CurSelectUpGood = goodid;
            for (int i = 0; i < 3; i++)
            {
                itemCosts[i].SetSelect(CurSelectUpGood);
            }
            GoodsData goodnow = UnitySingleton<GoodsManager>.Instance.GetGoods((int)CurSelectUpGood);
            if (goodnow != null)
            {
                labUseTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501744), goodnow.GetName());
            }
        }
    }

    void RefreshUpGoodsNum()
    {
        for (int i = 0; i < 3; i++)
        {
            itemCosts[i].ShowMyHaveNum();
        }
    }

    void ShowEmpty()
    {
        labCurWName.text = string.Empty;
        labLv.text = "Lv.0";
        labProTip.text = string.Empty;
        labUpExp.text = string.Empty;
        pbExp.value = 0;
        for (int i = 0; i < MaxProNum; i++)
        {
            itemPros[i].Hide();
        }
    }

    /// <summary>
    /// Checks run in order: a permanent wing, not yet at maximum, and at least one of the selected
    /// material owned. Each failure stops auto mode, which ends the loop. Only the request is sent
    /// here; the shown level and counts change when RefreshUI is set.
    /// </summary>
    public void TryToUp()
    {
        if (!HaveYJWing)
        {
            StopAuto();
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501743));
            return;
        }
        if (NowIsUpMax == true)
        {
            StopAuto();
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501742));
            return;
        }
        UInt32 nowNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)CurSelectUpGood);
        if (nowNum > 0)
        {
            MSGC2S_WING_LEVELUP msg = new MSGC2S_WING_LEVELUP();
            msg.nStuffID = CurSelectUpGood;

            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            StopAuto();
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip((int)CurSelectUpGood);
        }
    }

    public void ShowMyJPUI()
    {
        if (bInit)
        {
            uiJP.Show();
        }
    }

    public void ShowWHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(501738, 100242);
    }

    /// <summary>
    /// Static check that sets HaveUpRedTip only when the function is unlocked, the level info
    /// exists, upNextexp is above zero and DataManager reports upgrade goods.
    /// </summary>
    public static void CheckUpRed()
    {
        HaveUpRedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)SystemFunctionType.WingUpLevel))
        {
            return;
        }
        uint nowUpLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpLevel;
        var winfo = UnitySingleton<DataManager>.Instance.GetWingSystemLevelInfo((int)nowUpLevel);
        if (winfo == null)
        {
            return;
        }
        if (winfo.upNextexp > 0 && UnitySingleton<DataManager>.Instance.HaveOneWingUpGoods())
        {
            HaveUpRedTip = true;
        }
    }

    /// <summary>
    /// Shows whatever UIWingSystemJP.HaveRedTip currently holds and does not recompute it.
    /// </summary>
    public void ShowRed()
    {
        if (!bInit)
        {
            return;
        }
        objSoulRed.SetActive(UIWingSystemJP.HaveRedTip);
    }

    /// <summary>
    /// Sends the first request at once. Later requests come from AutoTime after each refresh.
    /// </summary>
    public void TryAutoUp()
    {
        nowIsAuto = true;
        btnAuto.SetActive(false);
        btnStop.SetActive(true);
        AutoUseTime = 0.2f;
        bTimeGo = false;
        TryToUp();
    }

    public void StopAuto()
    {
        nowIsAuto = false;
        bTimeGo = false;
        btnAuto.SetActive(true);
        btnStop.SetActive(false);
    }

    /// <summary>
    /// Counts down by the fixed step only while armed. At zero it disarms, resets to 0.2 seconds
    /// and retries, so the next attempt needs another RefreshUI. For example, with a 0.02 step a
    /// retry happens about 10 steps after the refresh.
    /// </summary>
    void AutoTime()
    {
        if (!bTimeGo)
        {
            return;
        }
        AutoUseTime -= Time.fixedDeltaTime;
        if (AutoUseTime <= Mathf.Epsilon)
        {
            AutoUseTime = 0.2f;
            bTimeGo = false;
            TryToUp();
        }
    }

    /// <summary>
    /// RefreshUI is handled before AutoTime, so a timer armed by this refresh starts counting down
    /// in the same step.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit)
        {
            return;
        }
        if (RefreshUI)
        {
            RefreshUI = false;
            ShowWingUpInfo();
            RefreshUpGoodsNum();
            ShowRed();
            if (nowIsAuto)
            {
                bTimeGo = true;
            }
        }
        AutoTime();
    }
}
