/*
 * Drives the head panel for UIManager's SelectObject. It has a normal layout with one HP slider, a
 * boss layout with stacked color-cycling HP bars, a player action button list, and room countdown
 * labels. ShowHeadInfo picks the layout, and UpdateHp refreshes HP. Boss damage is queued by
 * ShowBossHp in needSubSli and drained by UpdateBloodChange, which FixedUpdate runs alongside the
 * per-second ticks of the pre-countdown, the main countdown and the map 403 countdown. InitUI must
 * run first, since Init resolves every child reference once.
 */
using UnityEngine;

public class UITop : UIWindow
{
    #region UIElement
    // Normal
    private bool bInit = false;
    private UILabel labName_n;
    private UILabel labLvl_n;
    private UISprite LvGg;
    private UILabel labKind_n;
    private GameObject objAnger_n;
    private UILabel labAngerValue_n;

    // Boss
    private UILabel labName_b;
    private UILabel labLvl_b;
    private UILabel labKind_b;
    private UILabel LabNum_b;
    private UISlider slider_b;
    private GameObject objAnger_b;
    private UILabel labAngerValue_b;

    private UISprite sp_bg;
    private UISprite sp_bg1;
    private UISprite sp_bg2;
    GameObject Normal;
    GameObject Boss;

    GameObject btnList;
    #endregion

    #region data
    string playerName = string.Empty;
    private float showBtnTime = 5.0f;
    private MONSTER_KIND curKind = MONSTER_KIND.None;
    private bool isPlayer = false;
    uint playerID;
    int junxianid;
    int level;

    GameObject ObjCountDown;
    UILabel labCountDown;
    UILabel befoCD;
    private bool bShowBtn = false;
    private int CountDownTime = 0;
    private bool bUpdateEndTime = false;

    private bool bBefoCD = false;
    private int BefoCDTime = 0;
    GameObject bBG;

    bool NowIsBossHp;
    int hpBarNum;
    ulong hpBarValue;
    float updatetime = 1f;
    float updatetime2 = 1f;
    #endregion
    #region function
    void Init()
    {
        if (bInit) return;
        bInit = true;
        labName_n = transform.FindChild("Normal/LabelName").GetComponent<UILabel>();
        labLvl_n = transform.FindChild("Normal/LabLvl").GetComponent<UILabel>();
        LvGg = transform.FindChild("Normal/LvBG").GetComponent<UISprite>();
        labKind_n = transform.FindChild("Normal/LabKind").GetComponent<UILabel>();
        objAnger_n = transform.FindChild("Normal/AngerValue").gameObject;
        labAngerValue_n = objAnger_n.transform.FindChild("Lab_Num").GetComponent<UILabel>();

        labName_b = transform.FindChild("Boss/LabelName").GetComponent<UILabel>();
        labLvl_b = transform.FindChild("Boss/LabLvl").GetComponent<UILabel>();
        labKind_b = transform.FindChild("Boss/LabKind").GetComponent<UILabel>();
        LabNum_b = transform.FindChild("Boss/LabNum").GetComponent<UILabel>();
        objAnger_b = transform.FindChild("Boss/AngerValue").gameObject;
        labAngerValue_b = objAnger_b.transform.FindChild("Lab_Num").GetComponent<UILabel>();
        // Taken from the Normal group; UpdateHp writes the single-bar HP fraction here.
        slider_b = transform.FindChild("Normal/Slider").GetComponent<UISlider>();

        sp_bg = transform.FindChild("Boss/background").GetComponent<UISprite>();
        sp_bg1 = transform.FindChild("Boss/background1").GetComponent<UISprite>();
        sp_bg2 = transform.FindChild("Boss/background2").GetComponent<UISprite>();
        Normal = transform.FindChild("Normal").gameObject;
        Boss = transform.FindChild("Boss").gameObject;
        Boss.GetComponent<BoxCollider>().enabled = false;

        btnList = transform.FindChild("UIBtnList").gameObject;

        //倒计时
        ObjCountDown = transform.FindChild("RoomCountdown").gameObject;
        labCountDown = ObjCountDown.transform.FindChild("Lab").GetComponent<UILabel>();
        bBG = ObjCountDown.transform.FindChild("_bg").gameObject;
        befoCD = ObjCountDown.transform.FindChild("BefoLab").GetComponent<UILabel>();

        ScSwObj = transform.FindChild("ScSwNextBo").gameObject;
        ScSwLab = ScSwObj.transform.FindChild("Lab").GetComponent<UILabel>();
    }

    /// <summary>
    /// Toggles the player button list. In the listed room scene types the countdown panel takes the
    /// opposite state, except on map 904 where it stays hidden. The map 403 countdown panel is
    /// hidden outside DEVILLACEY scenes, and inside them only while its timer is not running.
    /// </summary>
    private void ShowHideObjCountDown(bool bsH)
    {
        btnList.SetActive(bsH);
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE ||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN ||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
        {
            if (SceneManager.CurMapID == 904)
            {
                ObjCountDown.SetActive(false);
            }
            else
            {
                ObjCountDown.SetActive(!bsH);
            }
        }

        if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
        {
            scbTimeGo = false;
            ScSwObj.SetActive(false);
        }
        else if (!scbTimeGo)
        {
            ScSwObj.SetActive(false);
        }
    }

    /// <summary>
    /// Syncs the map 403 countdown panel with its running flag, so it is visible only in DEVILLACEY
    /// scenes while the timer runs.
    /// </summary>
    public void ShowServerTypeUI()
    {
        if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
        {
            scbTimeGo = false;
            ScSwObj.SetActive(false);
        }
        else
        {
            ScSwObj.SetActive(scbTimeGo);
        }
    }

    /// <summary>
    /// Starts the room countdown in the listed scene types, which unlike ShowHideObjCountDown
    /// include THOUSANDTOWERS; other types leave the panel untouched. A positive pre-countdown on
    /// the first room entry (PlayerRoomIsFirst 1) runs first, and FixedUpdate hands over to the
    /// main countdown when it ends.
    /// </summary>
    public void ShowCountDownTime(int _CountDownTime)
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE ||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL ||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN ||
            SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS)
        {
            CountDownTime = _CountDownTime;
            if (SceneManager.CurMapID != 403)
            {
                BefoCDTime = UnitySingleton<DataManager>.Instance.GetRoomSpawnCDT();
            }
            else
            {
                // On map 403 the wait-fight time is subtracted and the result is clamped at zero.
                // For example, a spawn time of 10 with a wait of 3 gives 7, and a wait of 12 gives
                // 0.
                BefoCDTime = (UnitySingleton<DataManager>.Instance.GetRoomSpawnCDT() - Global.WaitFightTime) <= 0 ? 0 : (int)(UnitySingleton<DataManager>.Instance.GetRoomSpawnCDT() - Global.WaitFightTime);
            }
                
            if (BefoCDTime>0 && UnitySingleton<DataManager>.Instance.PlayerRoomIsFirst==1)
            {
                labCountDown.gameObject.SetActive(false);
                bBG.SetActive(false);
                befoCD.gameObject.SetActive(true);
                updatetime2 = 1;
                bBefoCD = true;

                ShowBefoDownTimeLab();
            }           
            else 
            {
                // When no pre-countdown runs on map 403, neither label is started here.
                if (SceneManager.CurMapID != 403)
                {
                    labCountDown.gameObject.SetActive(true);
                    bBG.SetActive(true);
                    befoCD.gameObject.SetActive(false);

                    updatetime = 1;
                    ShowCountDownTimeLab();
                    bUpdateEndTime = true;
                }
            }

            // The panel is activated directly rather than through Show, with both head layouts and
            // the button list hidden.
            Normal.SetActive(false);
            Boss.SetActive(false);
            btnList.SetActive(false);
            ObjCountDown.SetActive(true);
            gameObject.SetActive(true);
        }
     }

    public void HideCountDownTime()
    {
        CountDownTime = 0;
        ObjCountDown.SetActive(false);
        bUpdateEndTime = false;
    }

    private void ShowCountDownTimeLab()
    {
        labCountDown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531045), Helper.GetTimeShow(CountDownTime));
    }
    private void ShowBefoDownTimeLab()
    {
        befoCD.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531050), BefoCDTime);
    }

    /// <summary>
    /// Rebuilds the panel for the current selection. Monsters with more than one HP bar use the
    /// boss layout, with hpBarValue as HP per bar: MaxHP 1000 over 4 bars gives 250. Ride buildings
    /// get the Building kind, and player statues hide the panel. Other object types only get Show.
    /// </summary>
    public void ShowHeadInfo()
    {
        isPlayer = false;
        // Runs before Show so the button list starts hidden and, in the listed room types other
        // than map 904, the countdown panel is shown.
        ShowHideObjCountDown(false);
        curKind = MONSTER_KIND.None;
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_PVP)
            transform.localPosition = new Vector3(600, 0, 0);
        else
            transform.localPosition = Vector3.zero;
        Show();
        EBuildingOwnerType mbuildingType = EBuildingOwnerType.EBUILDIING_TYPE_NONE;
        ObjectType type = UnitySingleton<UIManager>.Instance.SelectObject.Type;
        switch (type)
        {
            case ObjectType.NTYPE_MONSTER:
                curKind = UnitySingleton<DataManager>.Instance.GetMonsterKind(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
                hpBarNum = UnitySingleton<DataManager>.Instance.GetMonsterHPNum(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
                if (hpBarNum > 1)
                {
                    hpBarValue = (UnitySingleton<UIManager>.Instance.SelectObject as Role).MaxHP / (ulong)hpBarNum;
                    ShowBoss();
                }
                else
                    ShowNormal();
                break;
            case ObjectType.NTYPE_BUILD:
                mbuildingType = (UnitySingleton<UIManager>.Instance.SelectObject as Building).buildingType;
                if (mbuildingType == EBuildingOwnerType.EBUILDING_TYPE_RIDE)
                    curKind = MONSTER_KIND.Building;
                else
                    curKind = MONSTER_KIND.None;
                ShowNormal();
                break;
            case ObjectType.NTYPE_PLAYER:
            case ObjectType.NTYPE_AI_PLAYER:
                if (!UnitySingleton<UIManager>.Instance.SelectObject.isStatue)
                {
                    isPlayer = true;
                    ShowNormal();
                }
                else
                    Hide();
                break;
        }
    }

    public void HideNormal()
    {
        Normal.SetActive(false);
        Boss.SetActive(false);
        btnList.SetActive(false);
    }

    /// <summary>
    /// Clears the boss-bar tracking so the next boss is drawn from scratch, and stops the map 403
    /// countdown.
    /// </summary>
    public override void Hide()
    {
        bFirstShowBossHp = false;
        curMHp = 0;
        needSubSli = 0;
        curShowMID = 0;
        totalChangeValue = 0;

        ShowScSwNextCountDownLab();
        scbTimeGo = false;
        ScSwObj.SetActive(false);

        base.Hide();
    }

    private string SetKind()
    {
        string txt = string.Empty;
        return txt;
    }

    /// <summary>
    /// Setting hpBarNum to 1 routes UpdateHp to the slider, and bFirstShowBossHp forces a full
    /// redraw if a boss is selected later. Player data cached here feeds the button actions in
    /// _OnClick.
    /// </summary>
    private void ShowNormal()
    {
        hpBarNum = 1;
        bFirstShowBossHp = true;
        curShowMID = 0;
        NowIsBossHp = false;
        Boss.SetActive(false);
        Normal.SetActive(true);
        labName_n.text = UnitySingleton<UIManager>.Instance.SelectObject.DisName;
        objAnger_n.SetActive(false);
        int angerValue = 0;
        LvGg.spriteName = "UImain_monsterHP_bg";
        if (isPlayer)
        {
            playerName = UnitySingleton<UIManager>.Instance.SelectObject.DisName;
            playerID = UnitySingleton<UIManager>.Instance.SelectObject.ID;
            level = (UnitySingleton<UIManager>.Instance.SelectObject as Player).byLevel;
            junxianid = (UnitySingleton<UIManager>.Instance.SelectObject as Player).KnightID;
            // Player levels go through Helper.SupremeLvNum. Above 370 the level background
            // switches to a second sprite.
            labLvl_n.text = Helper.SupremeLvNum((UnitySingleton<UIManager>.Instance.SelectObject as Player).byLevel).ToString();
            if ((UnitySingleton<UIManager>.Instance.SelectObject as Player).byLevel > 370)
            {
                LvGg.spriteName = "UImain_monsterHP_bg1";
            }
        }
        else
        {
            // A non-player level of zero or below shows blank. Only non-players read an anger
            // value, so angerValue stays 0 for players.
            labLvl_n.text = (UnitySingleton<UIManager>.Instance.SelectObject as Role).byLevel <= 0 ? string.Empty :
                (UnitySingleton<UIManager>.Instance.SelectObject as Role).byLevel.ToString();

            angerValue = UnitySingleton<DataManager>.Instance.GetMonsterAngerValue(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
        }
        if (angerValue > 0)
        {
            labAngerValue_n.text = angerValue.ToString();
            objAnger_n.SetActive(true);
        }
        labKind_n.text = UnitySingleton<DataManager>.Instance.GetMonsterKindString((int)curKind);
        UpdateHp();
    }

    /// <summary>
    /// Dispatches on hpBarNum, which ShowNormal sets to 1 and ShowHeadInfo sets from monster data
    /// before calling ShowBoss.
    /// </summary>
    public void UpdateHp()
    {
        if (hpBarNum > 1)
        {
            ShowBossHp();
        }
        else
            slider_b.value = (UnitySingleton<UIManager>.Instance.SelectObject as Role).curHpBarValue();
    }

    private void ShowBoss()
    {
        Boss.SetActive(true);
        Normal.SetActive(false);
        labName_b.text = UnitySingleton<UIManager>.Instance.SelectObject.DisName;

        objAnger_b.SetActive(false);
        int angerValue = UnitySingleton<DataManager>.Instance.GetMonsterAngerValue(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);
        if (angerValue > 0)
        {
            labAngerValue_b.text = angerValue.ToString();
            objAnger_b.SetActive(true);
        }

        labLvl_b.text = (UnitySingleton<UIManager>.Instance.SelectObject as Role).byLevel.ToString();
        labKind_b.text = UnitySingleton<DataManager>.Instance.GetMonsterKindString((int)curKind);
        UpdateHp();
    }
    //Boss血条 显示
    private void ShowBossHp()
    {
        // Splits HP into whole bars plus a partial fill. With 250 per bar, 620 HP gives endBloodN
        // 2 (shown as X2) and a fill of 120/250 = 0.48. 500 HP gives 2 with a fill of 1, since an
        // exact multiple counts as a full top bar. An hpBarValue of 0 returns early before
        // dividing.
        ulong curHp = (UnitySingleton<UIManager>.Instance.SelectObject as Role).Hp;
        if (hpBarValue == 0)
            return;
        NowIsBossHp = true;
        endBloodN = (int)(curHp / hpBarValue);
        LabNum_b.text = "X" + endBloodN;
        if (curHp < 1)
            curSliderValue = 0;
        else
            curSliderValue = curHp % hpBarValue != 0 ? curHp % hpBarValue / (float)hpBarValue : 1;
        // A different boss, or HP that rose since the last update, triggers a redraw instead of an
        // animation. This also keeps the ulong subtraction curMHp - curHp below from going
        // negative.
        if (curShowMID != UnitySingleton<UIManager>.Instance.SelectObject.ID)
            bFirstShowBossHp = true;
        if (!bFirstShowBossHp)
        {
            if (curMHp < curHp)
                bFirstShowBossHp = true;
        }
        if (bFirstShowBossHp)
        {
            curBloodN = endBloodN;
            curShowMID = UnitySingleton<UIManager>.Instance.SelectObject.ID;

            sp_bg1.fillAmount = curSliderValue;
            // The top bar color comes from the bar count mod 5. For example, 620 HP gives 2 % 5 +
            // 1 = 3, and 500 HP gives 2 % 5 = 2.
            bg1SpriteNum = (curHp % hpBarValue == 0) ? curBloodN % 5 : curBloodN % 5 + 1;
            sp_bg1.spriteName = GetGround(bg1SpriteNum);
            bFirstShowBossHp = false;
            curMHp = curHp;
            needSubSli = 0;
            totalChangeValue = 0;
            sp_bg2.fillAmount = sp_bg1.fillAmount;
            sp_bg2.enabled = false;
        }
        else
        {
            // Damage since the last update is added to the pending drain in bar units, so 125
            // damage at 250 per bar adds 0.5. totalChangeValue keeps that total as the drain rate
            // for UpdateBloodChange.
            ulong mul = (curMHp - curHp);
            curMHp = curHp;
            needSubSli += (1 * mul) / (float)hpBarValue;
            totalChangeValue = needSubSli;

            // If the pending drain exceeds the top bar's fill, a bar must be crossed, so the trail
            // layer is dropped and UpdateBloodChange handles the wrap. Otherwise sp_bg2 keeps the
            // old fill as a trail over the new value in sp_bg1, and the trail is what gets
            // drained.
            if (sp_bg1.fillAmount - totalChangeValue < 0)
            {
                sp_bg1.spriteName = "BOSS_HP_bar_05";
                sp_bg2.enabled = false;
                if (needTheThirdBlood)
                {
                    needTheThirdBlood = false;
                    sp_bg2.enabled = false;
                    sp_bg1.fillAmount=sp_bg2.fillAmount;
                }
            }
            else
            {
                SetBlood1Name();
                needTheThirdBlood = true;
                sp_bg2.fillAmount = sp_bg1.fillAmount;
                sp_bg2.enabled = true;
                sp_bg1.fillAmount = curSliderValue;
            }
        }
        SetBlood2Name();
    }

    /// <summary>
    /// The top bar sprite follows curBloodN, the count being animated, not endBloodN. The name is
    /// only reassigned when it changes.
    /// </summary>
    private void SetBlood1Name()
    {
        bg1SpriteNum = curBloodN % 5 + 1;
        string bgSpriteName = GetGround(bg1SpriteNum);
        if (!sp_bg1.spriteName.Equals(bgSpriteName))
            sp_bg1.spriteName = bgSpriteName;
    }
    /// <summary>
    /// The back layer shows the bar beneath the top one, one step back in GetGround's cycle and
    /// wrapping to 4 below 0. For example, bg1SpriteNum 3 shows GetGround(2). With curBloodN at 0
    /// the back layer is hidden.
    /// </summary>
    private void SetBlood2Name()
    {
        if (curBloodN==0)
        {
            sp_bg.enabled = false;
        }
        else
        {
            string bgSpriteName = GetGround(bg1SpriteNum);
            sp_bg.enabled = true;
            if (bg1SpriteNum - 1 < 0)
                bgSpriteName = GetGround(4);
            else
                bgSpriteName = GetGround(bg1SpriteNum - 1);
            if (!sp_bg.spriteName.Equals(bgSpriteName))
                sp_bg.spriteName = bgSpriteName;
        }
    }


    /// <summary>
    /// Bar count shown during the drain animation, moving toward endBloodN, which is the count for
    /// the latest HP.
    /// </summary>
    int curBloodN;
    int endBloodN;
    /// <summary>
    /// Last HP seen by ShowBossHp, used to measure damage between updates.
    /// </summary>
    ulong curMHp;
    /// <summary>
    /// ID of the boss the bars were drawn for; a change forces a redraw.
    /// </summary>
    uint curShowMID;
    float curSliderValue = 1f;//当前血条1显示的进度
    /// <summary>
    /// Fraction of a bar still waiting to be drained by UpdateBloodChange.
    /// </summary>
    float needSubSli;
    float totalChangeValue;//每次血条变化总量
    bool bFirstShowBossHp = true;
    /// <summary>
    /// True while the trailing sp_bg2 layer, rather than sp_bg1, is the one being drained.
    /// </summary>
    bool needTheThirdBlood = false;

    int bg1SpriteNum;


    /// <summary>
    /// Each step removes totalChangeValue * deltaTime * 2, so one hit's drain takes roughly half a
    /// second.
    /// </summary>
    float bloodChangeTime = 2f;
    /// <summary>
    /// Called from FixedUpdate, where Time.deltaTime returns the fixed step, so totalChangeValue
    /// 0.5 with a 0.02 step drains 0.02 of a bar per call. A step over one bar first drops whole
    /// bars from curBloodN. A step over the drained layer's fill moves to the next bar, wraps the
    /// fill to 1 + fill - step, and recolors both layers.
    /// </summary>
    private void UpdateBloodChange()
    {
        if (NowIsBossHp && needSubSli >= 0.001)
        {
            float Singlechange = totalChangeValue * Time.deltaTime * bloodChangeTime;
            needSubSli -= Singlechange;
            if (Singlechange > 1)
            {
                int mmul = (int)Singlechange;
                curBloodN -= mmul;
                Singlechange = Singlechange - mmul;
            }
            float temFillAmount = needTheThirdBlood ? sp_bg2.fillAmount : sp_bg1.fillAmount;
            if (temFillAmount < Singlechange)
            {
                curBloodN--;
                sp_bg1.fillAmount = needTheThirdBlood ? 1 + sp_bg2.fillAmount - Singlechange : 1 + sp_bg1.fillAmount - Singlechange;
                SetBlood1Name();
                SetBlood2Name();
                if (sp_bg1.fillAmount - needSubSli < 0)
                {
                    sp_bg1.spriteName = "BOSS_HP_bar_05";
                    sp_bg2.enabled = false;
                    if (needTheThirdBlood)
                    {
                        needTheThirdBlood = false;
                        sp_bg2.enabled = false;
                    }
                }
                else
                {
                    needTheThirdBlood = true;
                    sp_bg2.fillAmount = sp_bg1.fillAmount;
                    sp_bg2.enabled = true;
                    sp_bg1.fillAmount = curSliderValue;
                }
            }
            else if (needTheThirdBlood)
                sp_bg2.fillAmount -= Singlechange;
            else
                sp_bg1.fillAmount -= Singlechange;
            // Below the 0.001 threshold the trail is hidden and curBloodN snaps to endBloodN,
            // absorbing rounding from the per-step counting.
            if (needSubSli < 0.001)
            {
                sp_bg2.enabled = false;
                curBloodN = endBloodN;
            }
        }
    }

    /// <summary>
    /// Maps a bar index to its sprite. Indices 0 and 5 share a sprite, so results of % 5 and % 5 +
    /// 1 both fall in the cycle. Any other number gives an empty name.
    /// </summary>
    string GetGround(int num)
    {
        string bg1SpriteName = string.Empty;
        switch (num)
        {
            case 1:
                bg1SpriteName = "BOSS_HP_bar_04";
                break;
            case 2:
                bg1SpriteName = "BOSS_HP_bar_02";
                break;
            case 3:
                bg1SpriteName = "BOSS_HP_bar_03";
                break;
            case 4:
                bg1SpriteName = "BOSS_HP_bar_00";
                break;
            case 5:
            case 0:
                bg1SpriteName = "BOSS_HP_bar_01";
                break;
        }
        return bg1SpriteName;
    }

    /// <summary>
    /// Handles clicks by button name. Action buttons use the player data cached by ShowNormal, then
    /// hide the list again.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "CloseList":
                ShowHideObjCountDown(false);
                break;
            case "Normal":
                // The list opens only for player targets outside the cross battlefield and the KF
                // trade war type. showBtnTime is reset to the 5 seconds that FixedUpdate counts
                // down while bShowBtn is set.
                if (isPlayer && !SceneManager.NowInCrossBattlefield && !SceneManager.IsKFTradeWarType)
                {
                    showBtnTime = 5;
                    ShowHideObjCountDown(true);
                }
                break;
            case "Btn_Team":
                UISocialMail.InviteTeam(playerName);
                ShowHideObjCountDown(false);
                break;
            case "Btn_Friend":
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, playerName);
                ShowHideObjCountDown(false);
                break;
            case "Btn_Black":
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_BLACK, playerName);
                ShowHideObjCountDown(false);
                break;
            case "Btn_Look":
                UIOtherInfo.CheckInfo(playerID);
                ShowHideObjCountDown(false);
                break;
            case "Btn_SiLiao":
                UISocialMail.Open(0, 0, new UIChatRoleInfo(playerName, playerID, (uint)level, (uint)junxianid, 0));
                ShowHideObjCountDown(false);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Runs the one-second timers: each counter starts at 1, ticks once it falls under 0.01, then
    /// resets, so the label values drop by one per second.
    /// </summary>
    private void FixedUpdate()
    {
        if (bShowBtn)
        {
            showBtnTime -= Time.deltaTime;
            if (showBtnTime < 0)
            {
                ShowHideObjCountDown(false);
                bShowBtn = false;
            }
        }

        UpdateBloodChange();
        if(bBefoCD)
        {
            updatetime2 -= Time.deltaTime;
            if (updatetime2 < 0.01f)
            {
                updatetime2 = 1;
                BefoCDTime--;
                ShowBefoDownTimeLab();
                // When the pre-countdown ends the main countdown takes over, except on map 403,
                // where the label is cleared and its background hidden.
                if (BefoCDTime <= 0)
                {
                    labCountDown.gameObject.SetActive(true);
                    bBG.SetActive(true);
                    befoCD.gameObject.SetActive(false);
                    bBefoCD = false;

                    if (SceneManager.CurMapID != 403)
                    {
                        ShowCountDownTimeLab();
                        bUpdateEndTime = true;
                    }
                    else
                    {
                        labCountDown.text = string.Empty;
                        bBG.SetActive(false);
                    }
                }
            }
        }

        if (bUpdateEndTime)
        {
            updatetime -= Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1;
                CountDownTime--;
                ShowCountDownTimeLab();
                if (CountDownTime <= 0)
                {
                    bUpdateEndTime = false;
                    ObjCountDown.SetActive(false);
                }
            }
        }

        // Other code sets the static ScSwCountDownTime and raises bScSwCountDownTime. Both are
        // consumed here into the instance counter and cleared, so each request starts the timer
        // once.
        if (bScSwCountDownTime)
        {
            bScSwCountDownTime = false;
            scCountDownTime = ScSwCountDownTime;
            ScSwCountDownTime = 0;
            ShowScTxCountDown();
        }

        if (scbTimeGo)
        {
            // This timer uses Time.fixedDeltaTime, the same step Time.deltaTime yields inside
            // FixedUpdate.
            scuseTime -= Time.fixedDeltaTime;
            if (scuseTime <= 0.01f)
            {
                scCountDownTime--;
                scuseTime = 1;
                ShowScSwNextCountDownLab();
                if (scCountDownTime <= 0)
                {
                    scbTimeGo = false;
                    ScSwObj.SetActive(false);
                }
            }
        }
    }

    #region 保卫皇城
    public static int ScSwCountDownTime = 0;
    public static bool bScSwCountDownTime = false;

    GameObject ScSwObj;
    UILabel ScSwLab;
    int scCountDownTime = 0;
    bool scbTimeGo = false;
    float scuseTime = 1f;
    

    /// <summary>
    /// Only map 403 shows this countdown. A positive value starts the per-second timer, and zero or
    /// below hides it.
    /// </summary>
    private void ShowScTxCountDown()
    {
        if (SceneManager.CurMapID == 403)
        {
            if (scCountDownTime <= 0)
            {
                ShowScSwNextCountDownLab();
                scbTimeGo = false;
                ScSwObj.SetActive(false);
            }
            else
            {
                ShowScSwNextCountDownLab();
                scuseTime = 1;
                scbTimeGo = true;
                ScSwObj.SetActive(true);
            }
        }
        else
        {
            scbTimeGo = false;
            ScSwObj.SetActive(false);
        }
    }

    void ShowScSwNextCountDownLab()
    {
        ScSwLab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532210), Helper.GetTimeShow(scCountDownTime));
    }
    #endregion

    /// <summary>
    /// Resolves the child references once and leaves the panel inactive until one of the show paths
    /// activates it.
    /// </summary>
    public override void InitUI()
    {
        Init();
        gameObject.SetActive(false);
        base.InitUI();
    }
}
