/*
 * Drives the top-left HUD panel: the player's head icon, level, class name, power, HP/MP bars and
 * VIP label, a building HP bar while riding a building, and buttons whose visibility depends on
 * feature switches and scene type. Init caches child references by path once. InitData, reached
 * through Show and InitUI, fills the widgets from the main player, and the public Update methods
 * let other code refresh single pieces. Static fields let other code queue work: it fills the gift
 * lists or raises IsRefreshSHHPValue, IsRefrshLevelFY and up_buffcount, and FixedUpdate consumes
 * them along with one-second countdowns for the pre-gift button and the trial VIP timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITopLeft_New : UIWindow
{
    /// <summary>
    /// Guards Init so the FindChild lookups run once per instance; InitData, UpdateNeedShowBuild
    /// and UpdateBuildingHp call Init themselves so they work even before InitUI.
    /// </summary>
    private bool bInit = false;

    private GameObject objLeader;
    private UILabel labPower;
    private UILabel labLv;
    private UISprite sprLvIcon;
    private UILabel labHP;
    private UILabel labVipLevel;
    private UILabel labOcc;
    private UILabel labMP;
    private UISlider sliderHP;
    private UISlider sliderMP;
    private UISprite sprHead;
    private UIBuffShow uiBuffShow;
    private GameObject objRoleBar;
    private GameObject objStronger;

    //建筑血条
    private UISlider sliBuilding;
    private UILabel labBuildPro;

    private GameObject objCocktailParty;
    private UISprite sprLvF;       
    private GameObject objLvF;

    private GameObject objSH;
    private UISprite sprSHValue;
	
	//boss 红色小叹号
	private GameObject RedTip;

    private GameObject sprRedBG;
    private GameObject btnPreGift;
    private UILabel labGiftTime;
    /// <summary>
    /// ShowPreGift sets at most one of the two pre-gift countdown flags, and both countdowns share
    /// updatetime as their one-second accumulator.
    /// </summary>
    private bool bUpdateStartTime = false;
    private bool bUpdateEndTime = false;
    private bool bExperienceVIP = false;
    /// <summary>
    /// Seconds remaining relative to server time, decremented by FixedUpdate once per accumulated
    /// second.
    /// </summary>
    private int startTime = 0;
    private int endTime = 0;
    private int experVIPTime = 0;
    private GameObject experienceVIP;
    private UILabel LabCutDown;
    private StarInfos starInfos = new StarInfos();
    /// <summary>
    /// Starts at 1 and loses frame time each tick; once below 0.01, one second counts as elapsed
    /// and it is reset to 1.
    /// </summary>
    private float updatetime = 1f;
    private float updatetime2 = 1f;
    private UILabel labBuffCount;
	/// <summary>
	/// Raised by other code to request a recalculation of the SH gauge; FixedUpdate clears it
	/// before calling SetSHHpValue, so one request causes one refresh.
	/// </summary>
	public static bool IsRefreshSHHPValue = false;

    /// <summary>
    /// IDs of gifts already bought; CheckPreGift skips any offer whose nID appears here.
    /// </summary>
    public static List<int> giftBuyList = new List<int>();
    public static List<MSGS2C_PRE_PRIVILEGEGOODS> giftMsgList = new List<MSGS2C_PRE_PRIVILEGEGOODS>();
    /// <summary>
    /// The offer currently shown, or null when none qualifies; every ShowPreGift call reassigns it
    /// through CheckPreGift.
    /// </summary>
    public static MSGS2C_PRE_PRIVILEGEGOODS nowGiftMsg = null;
    public static bool IsRefrshLevelFY = false;
    /// <summary>
    /// At 0, Btn_FY shows a tip instead of opening UILevelF and its sprite is grey; any positive
    /// value makes it white; only exactly 1 enables the effect object.
    /// </summary>
    public static int IsOpen = 0;
    public static bool up_buffcount = false;

    /// <summary>
    /// The child paths must match the prefab hierarchy; a renamed node makes FindChild return null
    /// and the following gameObject or GetComponent access throws. The VIP and Cafe button
    /// visibility is decided only here, so it is not re-evaluated later for this instance.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        objRoleBar = transform.FindChild("RoleBar").gameObject;
        sliderHP = objRoleBar.transform.FindChild("SliderHp").GetComponent<UISlider>();
        sliderMP = objRoleBar.transform.FindChild("SliderMp").GetComponent<UISlider>();
        labHP = sliderHP.transform.FindChild("LabProNum").GetComponent<UILabel>();
        labMP = sliderMP.transform.FindChild("LabProNum").GetComponent<UILabel>();

        transform.FindChild("Btns/Btn_VIP").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(18));
        labVipLevel = transform.FindChild("Btns/Btn_VIP/LvL").GetComponent<UILabel>();       

        sliBuilding = transform.FindChild("BuildingHp").GetComponent<UISlider>();
        labBuildPro = sliBuilding.transform.FindChild("LabProNum").GetComponent<UILabel>();

        labPower = transform.FindChild("Fuction/LabelPower").GetComponent<UILabel>();
        labLv = transform.FindChild("Fuction/LabelLV").GetComponent<UILabel>();
        sprLvIcon = transform.FindChild("Fuction/LvIcon").GetComponent<UISprite>();
        labOcc = transform.FindChild("Fuction/LabelOcc").GetComponent<UILabel>();
        objLeader = transform.FindChild("Fuction/objLeader").gameObject;
		RedTip = transform.FindChild("Frame/Icon_red").gameObject;
        sprHead = transform.FindChild("Btns/Btn_Role/SprHeadIcon").GetComponent<UISprite>();
        uiBuffShow = transform.FindChild("UIBuffs").GetComponent<UIBuffShow>();
        objStronger = transform.FindChild("Btns/Btn_Stronger").gameObject;

        objCocktailParty = transform.FindChild("TradeCocktailParty").gameObject;

        btnPreGift = transform.FindChild("Btn_PreGift").gameObject;
        labGiftTime = btnPreGift.transform.FindChild("Lab_CountDown").GetComponent<UILabel>();
        labBuffCount = transform.FindChild("Btns/Btn_Buff/lab").GetComponent<UILabel>();

        experienceVIP = transform.FindChild("ExperienceVIP").gameObject;
        LabCutDown = experienceVIP.transform.FindChild("LabCutDown").GetComponent<UILabel>();

        sprLvF = transform.FindChild("Btns/Btn_FY/bg").GetComponent<UISprite>();
        objLvF = transform.FindChild("Btns/Btn_FY/effect").gameObject;

        objSH = transform.FindChild("SliderSH").gameObject;
        sprSHValue = objSH.transform.FindChild("Spr_Bar").GetComponent<UISprite>();
        // The Cafe button is shown only when SDKPlatform equals 2.
        transform.FindChild("Btns/Btn_Cafe").gameObject.SetActive(BaseData.SDKPlatform == 2);
    }

    /// <summary>
    /// Dispatches on the clicked button's name; names not listed fall through and do nothing.
    /// </summary>
    public void _OnClick(string btnname)
    {
        switch (btnname)
        {
            case "Btn_Cafe":
                SDKManager.CafeOpen();
                break;
            case "Btn_FY":
                if (IsOpen == 0)
                {
					UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(900359));
                    return;
                }
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILevelF);
                break;
        }
    }

    public void CheckIsLeader()
    {
        if (null != objLeader)
        {
            objLeader.SetActive(TeamManager.Instance.MainIsLeader());
        }
    }

    public void ShowCocktailParty(bool bShow)
    {
        if (null != objCocktailParty)
        {
            objCocktailParty.SetActive(bShow);
        }
    }

    /// <summary>
    /// With a real VIP level above zero, an m_VipTime at or before the current server second shows
    /// string 530710 instead of the level number; otherwise vipLV is shown.
    /// </summary>
    public void SetVipLevel()
    {
        if (MyVip.VipRealLV > 0)
        {
            labVipLevel.text = PlayerManager.Instance.MainPlayer.m_VipTime <= Global.ServerTimeForSecond ? UnitySingleton<DataManager>.Instance.GetString(530710) : MyVip.vipLV.ToString();
        }
        else
        {
            labVipLevel.text = MyVip.vipLV.ToString();
        }
    }

    /// <summary>
    /// InitData runs before base.Show so the widgets hold current values when the window appears;
    /// UpdateNeedShowBuild runs afterwards and may swap the role bar for the building bar and
    /// replace the head icon.
    /// </summary>
    public override void Show()
    {
        InitData();
        base.Show();      
        UpdateNeedShowBuild();
    }

    /// <summary>
    /// Init also runs inside InitData, but the bInit guard makes the repeat a no-op.
    /// </summary>
    public override void InitUI()
    {
        Init();
        Show();
        base.InitUI();
    }

    public void InitData()
    {
        Init();
        //此处为打开其它界面后数据清空的情况
        if (PlayerManager.Instance.MainPlayer == null)
            return;

        sprHead.spriteName = Helper.GetHeadIcon(PlayerManager.Instance.MainPlayer.byOccupation, PlayerManager.Instance.MainPlayer.OccStage);
        labLv.text = Helper.SupremeLvNum(PlayerManager.Instance.MainPlayer.byLevel).ToString();
        sprLvIcon.spriteName = PlayerManager.Instance.MainPlayer.OccStage < 4 ? "help_bg" : "4zhuan_bg";
        labOcc.text = Occupation.GetOccName(PlayerManager.Instance.MainPlayer.byOccupation, PlayerManager.Instance.MainPlayer.OccStage);
        //#0007689: 强者之路由支付宝审核需求隐藏。
        objStronger.SetActive(DataManager.Instance.FunctionCanUse(31, false) );

        // In the answer, cross-server arena and island scenes the Stronger button is hidden
        // whatever the feature switch above decided.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
        {
            objStronger.SetActive(false);
        }
        UpdatePower();
        UpdatePKState();

        // SetVipLevel must precede UpDateVipExperience, which overwrites the VIP label with string
        // 530719 while a trial VIP is active.
        SetVipLevel();
        UpdateHpBar();
        UpdateMpBar();
        UpdateEP();
        CheckIsLeader();
        ShowPreGift();
		UpdateRedTip();
        UpDateVipExperience();
        SetSHHpValue();
        SetLevelFyBtnShow();

    }

    /// <summary>
    /// The cocktail party object is hidden in every case; the two arena scene types hide the whole
    /// window, and the cross battlefield hides only the PK button.
    /// </summary>
    public void ShowServerTypeUI()
    {
        if (null != objCocktailParty)
        {
            objCocktailParty.SetActive(false);
        }
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            Hide();
        }
        else if (SceneManager.NowInCrossBattlefield)
        {
            transform.FindChild("Btns/Btn_PK").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The level goes through Helper.SupremeLvNum before display; the icon is "help_bg" for
    /// OccStage below 4 and "4zhuan_bg" from 4 up.
    /// </summary>
    public void UpdateLv(int lvl)
    {
        labLv.text = Helper.SupremeLvNum(lvl).ToString();
        sprLvIcon.spriteName = PlayerManager.Instance.MainPlayer.OccStage < 4 ? "help_bg" : "4zhuan_bg";
    }

    //更新职业名字
    public void UpdateOccName()
    {
        labOcc.text = Occupation.GetOccName(PlayerManager.Instance.MainPlayer.byOccupation, PlayerManager.Instance.MainPlayer.OccStage);
        UpdateLv(PlayerManager.Instance.MainPlayer.byLevel);
    }

    public void UpdateOccIcon()
    {
        sprHead.spriteName = Helper.GetHeadIcon(PlayerManager.Instance.MainPlayer.byOccupation, PlayerManager.Instance.MainPlayer.OccStage);
    }

    /// <summary>
    /// Progress is capped at 1 so an over-full value can't push the slider past its end; values
    /// below zero are passed through unchanged.
    /// </summary>
    public void UpdateHpBar()
    {
        float fprogress = PlayerManager.Instance.MainPlayer.curHpBarValue();
        if (fprogress >= 1.0f)
        { fprogress = 1.0f; }
        sliderHP.value = fprogress;

        labHP.text = Helper.GetNumShowString(PlayerManager.Instance.MainPlayer.Hp,1) + "/" + Helper.GetNumShowString(PlayerManager.Instance.MainPlayer.MaxHP, 1);
    }

    public void UpdateMpBar()
    {

        float fprogress = PlayerManager.Instance.MainPlayer.curMpBarValue();
        if (fprogress >= 1.0f)
        { fprogress = 1.0f; }
        sliderMP.value = fprogress;

        labMP.text = Helper.GetNumShowString(PlayerManager.Instance.MainPlayer.wMp,1) + "/" + Helper.GetNumShowString(PlayerManager.Instance.MainPlayer.MaxMP, 1);
    }

    /// <summary>
    /// Riding a building hides the power label and role bar and shows the building bar; the head
    /// icon uses the building head only when MainBuilding exists, otherwise the class icon.
    /// </summary>
    public void UpdateNeedShowBuild()
    {
        Init();
        if (PlayerManager.Instance.MainPlayer == null)
            return;
        //是否骑建筑
        bool isBuild = (PlayerManager.Instance.MainPlayer.RState == RoleState.STATE_RIDEBUILDING);
        labPower.gameObject.SetActive(!isBuild);
        objRoleBar.SetActive(!isBuild);
        sliBuilding.gameObject.SetActive(isBuild);
        UpdateBuildingHp();
        if (isBuild && null != BuildingManager.Instance.MainBuilding)
        {
            sprHead.spriteName = BuildingManager.Instance.MainBuilding.GetBuildingHead();
        }
        else
        {
            sprHead.spriteName = Helper.GetHeadIcon(PlayerManager.Instance.MainPlayer.byOccupation, PlayerManager.Instance.MainPlayer.OccStage);
        }
    }

    /// <summary>
    /// The percentage is truncated, not rounded: a progress of 0.756 shows "75%". With no building
    /// the label is emptied and the slider set to 0.
    /// </summary>
    public void UpdateBuildingHp()
    {
        Init();
        if (null != BuildingManager.Instance.MainBuilding)
        {
            float fprogress = BuildingManager.Instance.MainBuilding.curHpBarValue();
            if (fprogress >= 1.0f)
            { fprogress = 1.0f; }
            sliBuilding.value = fprogress;

            labBuildPro.text = ((int)(fprogress * 100)).ToString() + "%";
        }
        else
        {
            labBuildPro.text = string.Empty;
            sliBuilding.value = 0f;
        }
    }

    public void UpdatePower()
    {
        int powerValue = PlayerManager.Instance.MainPlayer.PowerValue;
        labPower.text = powerValue.ToString();
    }
    //刷新PK状态
    public void UpdatePKState()
    {
        // Looks up the PK button by path on every call; visibility follows feature switch 16 and
        // the icon follows the player's current attack mode.
        transform.FindChild("Btns/Btn_PK").gameObject.SetActive(DataManager.Instance.FunctionCanUse(16 , false));
        transform.FindChild("Btns/Btn_PK/bg").GetComponent<UISprite>().spriteName = Helper.Instance._GetPKIcon(PlayerManager.Instance.MainPlayer.eAttackModel);
    }
    //点击VIP按钮
    public void ShowVIP()
    {
        // In the answer, cross-server arena and island scenes tip 540100 is shown instead;
        // elsewhere the static wantOpenUI is set to VIP before UIRechargeSystem opens.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540100));
            return;
        }
        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
    }

    /// <summary>
    /// 刷新精力
    /// </summary>
    public void UpdateEP()
    {
        
    }

    public void ChoisePKState()
    {
        if (DataManager.Instance.FunctionCanUse(16 , true))
        {
             UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPKState);
        }
    }

    public void ShowRoleBtn()
    {
        UIManager.Instance.ShowPlayerUIByEMainUIType(EMainUIType.UIRoleProperty);
    }

    public void ShowBUFF()
    {
        uiBuffShow.Show();
    }

    public void ShowStronger()
    {
        UnitySingleton<UIManager>.Instance.ShowStrongerUI(UIStrongerType.Stronger);
    }

    public void OpenPreGift()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPreGift);
    }
	
    public void ShowPreGift()
    {
        CheckPreGift();
        // The button is hidden when no offer qualifies or when the current scene type is not 0.
        if (nowGiftMsg == null|| SceneManager.CurServerSceneType != 0)
        {
            btnPreGift.SetActive(false);
            bUpdateEndTime = false;
            return;
        }
        // Global.ServerTime is divided by 1000 to match the offer's time fields; a positive result
        // means the offer has not started and the start countdown runs instead.
        startTime = (int)(nowGiftMsg.nStartTime - Global.ServerTime / 1000);
        if (startTime > 0)
        {
            btnPreGift.SetActive(false);
            bUpdateEndTime = false;
            bUpdateStartTime = true;
            updatetime = 1f;
            return;
        }
        btnPreGift.SetActive(true);
        bUpdateStartTime = false;
        bUpdateEndTime = true;
        updatetime = 1f;
        // Example: nEndTime 5060 at server second 5000 gives endTime 60, which FixedUpdate counts
        // down one per second.
        endTime = (int)(nowGiftMsg.nEndTime - Global.ServerTime / 1000);      
        labGiftTime.text = Helper.Instance.SetLastTimeShow(endTime);
    }
    
    /// <summary>
    /// Feature switch 99 sets the gauge's visibility before the early returns, so visibility
    /// updates even when level or star config is missing.
    /// </summary>
    private void SetSHHpValue()
    {
        objSH.SetActive(DataManager.Instance.FunctionCanUse(99,false));
        LevelInfos SHLvInfo = DataManager.Instance.GetSHLvInfoByLv(PlayerManager.Instance.MainPlayer.SHLevel);
        if (SHLvInfo == null) return;
        starInfos = UnitySingleton<DataManager>.Instance.GetStarInfoByLv(PlayerManager.Instance.MainPlayer.SHStairs, PlayerManager.Instance.MainPlayer.SHStar);
        if (starInfos == null) return;
        int skillVaule = 0;
        List<ServerSHSkillInfo> serSHSkillInfo = PlayerManager.Instance.MainPlayer.skillList;
        if (serSHSkillInfo == null)
        {
            skillVaule = 0;
        }
        else
        {
            // Only skill ID 3 contributes; if it appears more than once, the last match wins.
            for (int i = 0; i < serSHSkillInfo.Count; i++)
            {
                if (serSHSkillInfo[i].skillID == 3)
                {
                    skillVaule = GetSHSkillOnPro(serSHSkillInfo[i].skillID);
                }
            }
        }
        //#0021570:圣痕自动使用，某些等级下HP满时依然能打怪
		//[加成血量]=[等级血量]*加成万分比+[等级血量]
        float SHHP = SHLvInfo.SHp  * ((GetOnSHProByID(6454) + skillVaule)/10000f) + SHLvInfo.SHp;
        sprSHValue.fillAmount = PlayerManager.Instance.MainPlayer.SHHP / SHHP;
    }

    /// <summary>
    /// Returns the value of the first star property whose type equals id, or 0; it reads starInfos,
    /// so SetSHHpValue must assign that field first.
    /// </summary>
    private int GetOnSHProByID(int id)
    {
        for (int i = 0; i < starInfos.SHProInfo.Count; i++)
        {
            if (id == starInfos.SHProInfo[i].type)
            {
                return starInfos.SHProInfo[i].value;
            }
        }
        return 0;
    }

    /// <summary>
    /// Finds the configured skill with this ID, takes the player's level for it, and returns the
    /// value of the level entry at that index when its type is 3; otherwise 0.
    /// </summary>
    private int GetSHSkillOnPro(int skillID)
    {
        List<SHSkillInfo> shSkill = UnitySingleton<DataManager>.Instance.shConfig.skillCf.skillInfo;
        for (int i = 0; i < shSkill.Count; i++)
        {
            if (skillID == shSkill[i].id)
            {
                ServerSHSkillInfo serSHSkill = PlayerManager.Instance.MainPlayer.GetSHSkillLvBySkillID(skillID);
                for (int j = 0; j < shSkill[i].SLInfo.Count; j++)
                {
                    if (shSkill[i].SLInfo[serSHSkill.skillLv].type == 3)//血量
                    {
                        return shSkill[i].SLInfo[serSHSkill.skillLv].value;
                    }
                }
            }
        }
        return 0;
    }

    private void SetLevelFyBtnShow()
    {
        if (IsOpen > 0)
        {
            sprLvF.color = Color.white;
        }
        else
        {
            sprLvF.color = Color.gray;
        }
        objLvF.SetActive(IsOpen == 1);
    }
	
	
    /// <summary>
    /// Takes the first offer in list order whose window holds the current second (start inclusive,
    /// end exclusive) and that isn't already bought; leaves null when none fits.
    /// </summary>
    private void CheckPreGift()
    {
        for (int i = 0; i < giftMsgList.Count; i++)
        {
            if (giftMsgList[i].nStartTime <= Global.ServerTime / 1000 && giftMsgList[i].nEndTime > Global.ServerTime / 1000 && !giftBuyList.Contains(giftMsgList[i].nID))
            {
                nowGiftMsg = giftMsgList[i];
                return;
            }
        }
        nowGiftMsg = null;
    }
    public void UpDateVipExperience()
    {
        // Trial VIP means no real VIP level but a positive m_VipTime; example: m_VipTime 10000 at
        // server second 9400 starts a 600-second countdown.
        if (MyVip.VipRealLV == 0 && PlayerManager.Instance.MainPlayer.m_VipTime > 0)
        {
            experVIPTime = (int)(PlayerManager.Instance.MainPlayer.m_VipTime - Global.ServerTimeForSecond);
            experienceVIP.SetActive(true);
            LabCutDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530716), Helper.Instance.SetLastTimeShow(experVIPTime, 2));
            bExperienceVIP = true;
            labVipLevel.text = UnitySingleton<DataManager>.Instance.GetString(530719);
        }
        else
        {
            experienceVIP.SetActive(false);
            bExperienceVIP = false;
        }
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate yields the fixed timestep, so each accumulator loses one
    /// fixed step per call.
    /// </summary>
    void FixedUpdate()
    {
        if (bUpdateEndTime)
        {
            updatetime -= UnityEngine.Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1f;
                endTime--;
                labGiftTime.text = Helper.Instance.SetLastTimeShow(endTime);
                // When the offer expires, nowGiftMsg is cleared and ShowPreGift re-checks the
                // list, which may show the next offer or hide the button.
                if (endTime <= 0)
                {
                    bUpdateEndTime = false;
                    nowGiftMsg = null;
                    ShowPreGift();
                }
            }
        }

        if (bExperienceVIP)
        {
            updatetime2 -= UnityEngine.Time.deltaTime;
            if (updatetime2 < 0.01f)
            {
                updatetime2 = 1f;
                experVIPTime--;
                LabCutDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530716), Helper.Instance.SetLastTimeShow(experVIPTime, 2));
                // At zero the trial ends: SetVipLevel restores the normal VIP label and the
                // countdown panel is hidden.
                if (experVIPTime <= 0)
                {
                    bExperienceVIP = false;
                    SetVipLevel();
                    experienceVIP.SetActive(false);
                }
            }
        }

        if (bUpdateStartTime)
        {
            updatetime -= UnityEngine.Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1f;
                startTime--;
                // ShowPreGift re-evaluates the offer and sets the countdown flags again; this
                // branch does not clear bUpdateStartTime itself.
                if (startTime <= 0)
                {
                    ShowPreGift();
                }
            }
        }
        // Runs every step but rewrites the label only when up_buffcount is raised.
        UpdateBuffCount();

        if (IsRefreshSHHPValue)
        {
            IsRefreshSHHPValue = false;
            SetSHHpValue();
        }

        if (IsRefrshLevelFY)
        {
            IsRefrshLevelFY = false;
            SetLevelFyBtnShow();
        }
    }

    public void ShowHPPool()
    {
        // The HP pool window opens only while feature switch 8 is usable; otherwise the click does
        // nothing.
        if (UnitySingleton<DataManager>.Instance.FunctionCanUse(8, false))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHPPool);
        }
    }

	public void UpdateRedTip()
    {
       // Mirrors the static UIManager.RedTip_RoleMain; it changes only when this method runs,
       // which InitData does.
       RedTip.SetActive(UIManager.RedTip_RoleMain);
    }

    //显示buff数量
    private void UpdateBuffCount()
    {
        // The flag is cleared first so each request rewrites the label once; a count of 0 empties
        // it and 3 shows "X3".
        if (up_buffcount)
        {
            up_buffcount = false; 
            if (UIBuffShow.BuffCount == 0)
            {
                labBuffCount.text = string.Empty;
            }
            else
            {
                labBuffCount.text = "X" + UIBuffShow.BuffCount.ToString();
            }
        }
    }
}
