/*
 * Drives one skill button on the combat bar. It is filled from the player's SkillInfo, from a
 * config SkillOne (always shown locked), or from a battlefield building skill. FixedUpdate counts
 * down useTime (seconds left), a short press cooldown, and hotkey requests posted through the
 * static NGGPos array. A press uses the skill through MainBuilding or MainPlayer only when it is
 * unlocked and bCoolDown is true. Releasing a sustained skill sends a stop message. bCoolDown is
 * the shared gate: it stops the countdown, allows use, and lets the icon tint refresh.
 */
using UnityEngine;
using System;

public class Item_Skill : MonoBehaviour
{
    private UISprite sprIcon = null;
    private UISprite skillSlider = null;//技能的滑块
    private ParticleSystem objCDEffect;
    private ParticleSystem pressEffect;
    private bool _CDisShow = true;
    public bool ShowCD
    {
        get
        {
            // While the main player has a GraphicsID above 0, ShowCD reads true whatever was last
            // assigned.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.GraphicsID>0)
                return true;

            return _CDisShow;
        }
        set
        {
            _CDisShow = value;
        }
    }
    /// <summary>
    /// True means the skill is ready to use. FixedUpdate only runs UpdateCool while this is false.
    /// </summary>
    private bool bCoolDown = false;//是否已经冷却好
    private float CoolDownTime = 1f; //冷却时间
    /// <summary>
    /// Seconds of cooldown left. It is reduced by Time.deltaTime in UpdateCool, and its ratio to
    /// CoolDownTime drives the slider.
    /// </summary>
    private float useTime = 0;//还需要冷却多久
    private int nowShowCDTime = 0;//当前等数字是什么
    private UILabel labCDTime = null;//具体技能的时间数据
    private bool isSustainedSkill = false;//时候持续释放技能
    private bool NeedStopFindWay = true;//使用技能的时候是否要停止自动寻路
    private bool isBuildingSkill = false;//是否使战场的技能

    private int skillID = 0;//对应的SkillID
    private int skillLv = 0;//技能等级
    private int constMp = 0;//需要消耗的MP
    private int constEp = 0;//需要消耗的EP

    private int skillUseForObjectType = 0;//技能使用的目标

    private bool IsLock = false;
    private GameObject objLock = null;
    private string strLockInfo = string.Empty;

    private bool bInit = false;

    private bool bCanClick = true;
    /// <summary>
    /// Press cooldown in seconds, started by IsSendUse and counted down in _UpdateClickTIme.
    /// </summary>
    private float _ClickTime = 0.3f;

    /// <summary>
    /// Index into the static NGGPos array. -1 means this button answers no hotkey.
    /// </summary>
    private int hotkeypos = -1;          // 左手热键所对应的格子

    private void InitCompnent()
    {
        if (!bInit)
        {
            bInit = true;
            sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
            skillSlider = transform.FindChild("Foreground").GetComponent<UISprite>();
            objCDEffect = transform.FindChild("CD_effect").GetComponent<ParticleSystem>();
            pressEffect = transform.FindChild("press_effect").GetComponent<ParticleSystem>();
            labCDTime = transform.FindChild("Lab_CD").GetComponent<UILabel>();
            objLock = transform.FindChild("objLock").gameObject;
        }
        // These two lines run on every call, not only the first, so each call starts with a hidden
        // icon and an empty slider.
        sprIcon.gameObject.SetActive(false);
        skillSlider.fillAmount = 0f;
    }

    private void _setCDData(SkillInfo ski)
    {
        if (ski == null)
            return;

        // Converts milliseconds to seconds, for example 5000 to 5f.
        CoolDownTime = 1f * ski.SkillCoolDownTime / 1000;

        if (ski.SkillLastTime == 0)
            useTime = 0;
        else
        {
            // Example: a 5000 ms cooldown last used 2000 ms ago gives tempUse 2000 and useTime
            // (5000-2000)/1000 = 3 seconds. A SkillLastTime of 0 means never used, so the skill is
            // ready.
            float tempUse = Global.ServerTime - ski.SkillLastTime;
            if (tempUse >= ski.SkillCoolDownTime)
                useTime = 0;
            else
                useTime = (float)(ski.SkillCoolDownTime - tempUse) / 1000;
        }

        // Anything under 0.1 s left counts as ready, so the countdown is never started for a
        // sliver of time.
        if (useTime > 0.1f)
            bCoolDown = false;
        else
        {
            labCDTime.text = string.Empty;
            bCoolDown = true;
            skillSlider.fillAmount = 0f;
        }
    }

    /**根据player身上的SkillInfo设置数据*/
    public void SetData(SkillInfo ski)
    {
        gameObject.SetActive(true);
        isBuildingSkill = false;
        sprIcon.gameObject.SetActive(true);
        skillID = ski.SkillID;
        skillLv = ski.SkillLv;
        IsLock = true;
        SkillOne tempSkO = UnitySingleton<DataManager>.Instance.GetSkillByID(skillID);
        if (tempSkO != null)
        {
            NeedStopFindWay = !tempSkO.CanMove;
            skillUseForObjectType = tempSkO.SkillUseForObjectType;
            isSustainedSkill = tempSkO.SkillUseSustained;
            sprIcon.spriteName = tempSkO.IconName;
            // The level entry is read with index skillLv - 1, so skillLv is treated as one-based.
            constEp = tempSkO.skilllvSet.skill_lv[skillLv - 1].sConst.constEP.MValue;
            // IsLock was set true above. It only turns false here when the config exists and
            // either needs no elder or the elder is open.
            IsLock = (tempSkO.NeedElder > 0) && (!UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(tempSkO.NeedElder));
            if (IsLock)
                strLockInfo = string.Format(UnitySingleton<DataManager>.Instance.GetString(500037), UnitySingleton<DataManager>.Instance.GetElderNameByEID((uint)tempSkO.NeedElder));
            objLock.SetActive(IsLock);
        }
        constMp = ski.costMp;

        // Cooldown state is set before the tint update, because UpdateSkillIconColor does nothing
        // unless bCoolDown is true.
        _setCDData(ski);

        UpdateSkillIconColor();
    }

    /**只设置技能图标和ID*/
    public void SetData(SkillOne sk)
    {
        InitCompnent();
        gameObject.SetActive(true);
        isBuildingSkill = false;
        sprIcon.gameObject.SetActive(true);
        skillID = sk.SKILL_ID;
        skillLv = 0;
        IsLock = true;

        NeedStopFindWay = !sk.CanMove;
        isSustainedSkill = sk.SkillUseSustained;
        sprIcon.spriteName = sk.IconName;
        labCDTime.text = string.Empty;
        constEp = 0;
        constMp = 0;

        // A config-only skill is always locked. With NeedElder 0 the tip uses the skill's name;
        // otherwise it names the required elder.
        IsLock = true;
        objLock.SetActive(true);
        if (sk.NeedElder == 0)
        {
            strLockInfo = string.Format(UnitySingleton<DataManager>.Instance.GetString(500038), UnitySingleton<DataManager>.Instance.GetString(sk.SkillName));
        }
        else
        {
            strLockInfo = string.Format(UnitySingleton<DataManager>.Instance.GetString(500037), UnitySingleton<DataManager>.Instance.GetElderNameByEID((uint)sk.NeedElder));
        }
        skillSlider.fillAmount = 0f;
        UpdateSkillIconColor();
    }

    public void UpdateSkillIconColor()
    {
        //如果技能已经冷却好了,才判断血量相关的
        if (!bCoolDown)
            return;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;

        // Gray when the main player cannot pay constMp and constEp.
        if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.EnableToUseSkill(constMp, constEp))
            sprIcon.color = Color.grey;
        else
            sprIcon.color = Color.white;
    }

    private void UpdateCool()
    {
        if (!bInit)
            InitCompnent();
        useTime -= Time.deltaTime;

        if (skillSlider == null)
            return;

        if (ShowCD || isBuildingSkill)
        {
            // Example: useTime 3 and CoolDownTime 5 give a fill of 0.6. A CoolDownTime of 0.01 or
            // less shows a full slider instead of dividing by it.
            skillSlider.fillAmount = CoolDownTime > 0.01f ? useTime / CoolDownTime : 1;
            // The label shows (int)useTime + 1, so 2.4 s shows as 3. The text is only rewritten
            // when that number changes.
            if (nowShowCDTime != (int)useTime + 1)
            {
                nowShowCDTime = (int)useTime + 1;
                labCDTime.text = nowShowCDTime.ToString();
            }
        }
        // This ends the countdown: it clears the slider and label, marks the skill ready, and
        // plays the CD effect only when the countdown is visible.
        if (useTime <= 0.01f)
        {
            skillSlider.fillAmount = 0f;
            bCoolDown = true;
            labCDTime.text = string.Empty;
            nowShowCDTime = 0;
            if (ShowCD || isBuildingSkill)
            {
                objCDEffect.Play(true);
            }
            //如果冷却好了，重新判断图标显示
            UpdateSkillIconColor();
        }
    }

    /**设置战场用户技能的数据*/
    public void SetBuildingSkill(int sKID,int SkillLevel)
    {
        Skill_Lv tempSkl = UnitySingleton<DataManager>.Instance.GetSkillLVInfo(sKID, SkillLevel);
        if (tempSkl != null)
        {
            isBuildingSkill = true;
            gameObject.SetActive(true);
            sprIcon.gameObject.SetActive(true);
            skillID = sKID;
            skillLv = SkillLevel;
            isSustainedSkill = false;
            sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID(skillID).IconName;
            constMp = tempSkl.sConst.constMP.MValue;
            constEp = tempSkl.sConst.constEP.MValue;
            // A building skill's cooldown comes from the level entry in milliseconds and is stored
            // in seconds.
            CoolDownTime = 1f * tempSkl.CoolDownTime / 1000f;
            IsLock = false;
            objLock.SetActive(false);
            _setBuildingCDData();
            UpdateSkillIconColor();
        }
    }

    private void _setBuildingCDData()
    {
        // The last use time comes from MainBuilding. 0 means never used.
        ulong tempLastT = UnitySingleton<BuildingManager>.Instance.MainBuilding.GetBuildingSkillLastUseTime((uint)skillID);
        if (tempLastT == 0)
            useTime = 0;
        else
        {
            float tempUse = Global.ServerTime - tempLastT;
            // CoolDownTime is already in seconds, so it is scaled back to milliseconds before
            // comparing with the elapsed server time.
            float coolDownMs = CoolDownTime * 1000f;
            if (tempUse >= coolDownMs)
                useTime = 0;
            else
                useTime = (float)(coolDownMs - tempUse) / 1000;
        }

        if (useTime > 0.1f)
            bCoolDown = false;
        else
        {
            labCDTime.text = string.Empty;
            nowShowCDTime = 0;
            bCoolDown = true;
            skillSlider.fillAmount = 0f;
        }
    }

    private void _UpdateClickTIme()
    {
        if (bCanClick == false)
        {
            // This only counts while a press is blocked. After about 0.3 s presses are accepted
            // again and the timer is reset.
            _ClickTime -= Time.deltaTime;
            if (_ClickTime <= 0.01f)
            {
                bCanClick = true;
                _ClickTime = 0.3f;
            }
        }
    }

    /**发送了一个技能，是否要等待下一个技能的使用*/
    public void IsSendUse(int sID)
    {
        // Only the button whose skill was sent is blocked, so other buttons stay clickable.
        if (sID == skillID)
        {
            bCanClick = false;
            _ClickTime = 0.3f;
        }
    }

    #region 按钮点击事件处理
    void OnPress(bool isPressed)
    {
        // Presses blocked by the click guard do nothing; only a release runs the release branch.
        if (isPressed && bCanClick)
        {
            if (pressEffect != null)
            {
                pressEffect.Play(true);
            }

            // The lock is checked before the cooldown, and the press effect has already played
            // even for a locked skill.
            if (IsLock)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strLockInfo);
                return;
            }

            if(bCoolDown)
            {
                // The target-type check only applies when the skill needs a type and something is
                // selected. With nothing selected the press goes through.
                if (skillUseForObjectType != 0 && UnitySingleton<UIManager>.Instance.SelectObject != null && ((int)UnitySingleton<UIManager>.Instance.SelectObject.Type != skillUseForObjectType))
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(220914));
                    return;
                }

                // If MainBuilding is null, a building skill falls through to the player path
                // below.
                if (isBuildingSkill && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
                {
                    if (UnitySingleton<BuildingManager>.Instance.MainBuilding.IsFindWay)
                    {
                        UnitySingleton<BuildingManager>.Instance.MainBuilding.StopFindWay();
                        UnitySingleton<BuildingManager>.Instance.MainBuilding.StopAutoMove();
                    }
                    UnitySingleton<BuildingManager>.Instance.MainBuilding.UseBuildingSkill(skillID, skillLv);
                }
                else
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                        return;

                    // Pathfinding is only stopped for skills that cannot be used while moving.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.IsFindWay && NeedStopFindWay)
                    {
                        UnitySingleton<PlayerManager>.Instance.MainPlayer.StopFindWay();
                        UnitySingleton<PlayerManager>.Instance.MainPlayer.StopAutoMove();
                    }

                    if (UnitySingleton<DataManager>.Instance.bNomalSkill)
                        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNormalAttackTime();

                    // PlayerWantUse is recorded before UseSkill, and the release branch clears it
                    // again for sustained skills.
                    UnitySingleton<DataManager>.Instance.PlayerWantUse = skillID;

                    UnitySingleton<PlayerManager>.Instance.MainPlayer.UseSkill(skillID,skillLv, true);
                }
            }
        }
        else if (!isPressed)
        {
            if (isSustainedSkill)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                    return;

                // Both "wanted skill" markers are cleared only if they still point at this skill,
                // but the stop message is sent on every release of a sustained skill.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.nowWantSkill == skillID)
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.nowWantSkill = 0;
                }

                if (UnitySingleton<DataManager>.Instance.PlayerWantUse == skillID)
                    UnitySingleton<DataManager>.Instance.PlayerWantUse = 0;

                MSGC2S_STOPLEADSKILL buyMsg = new MSGC2S_STOPLEADSKILL();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(buyMsg)); 
            }
        }

        // Reached on every press or release except the early returns for a lock, a wrong target or
        // a missing player.
        UnitySingleton<UIManager>.Instance.HideBottomTip(true);
    }
    #endregion

    #region 相关接口
    //初始化该技能
    public void Init()
    {
        InitCompnent();
        // Marks the button ready so FixedUpdate does not start a countdown right after
        // initialization.
        bCoolDown = true;
    }

    //获取技能ID
    public int GetSkillID()
    {
        return skillID;
    }

    public float GetUseTime()
    {
        return useTime;
    }

    public bool GetIsSustainedSkill()
    {
        return isSustainedSkill;
    }

    /// <summary>
    /// Sets the remaining time directly. The 0.1 s threshold in _SetCoolDownTime decides whether a
    /// countdown starts.
    /// </summary>
    public void SetCoolDownTime(float uTime)
    {
        useTime = uTime;
        _SetCoolDownTime();
    }

    private void _SetCoolDownTime()
    {
        if (useTime > 0.1f)
            bCoolDown = false;
        else
            bCoolDown = true;
    }

    /// <summary>
    /// Restarts the full cooldown only for the matching skill, and only after the components exist.
    /// </summary>
    public void SetCoolDownTime(int sID)
    {
        if (sID == skillID && bInit)
        {
            useTime = CoolDownTime;
            _SetCoolDownTime();
        }            
    }

    public void SetCoolDownTime()
    {
        useTime = CoolDownTime;
        _SetCoolDownTime();
    }

    /// <summary>
    /// Ends the cooldown display at once and refreshes the tint. It does nothing before
    /// initialization.
    /// </summary>
    public void ClearCD()
    {
        if (!bInit)
            return;
        skillSlider.fillAmount = 0f;
        labCDTime.text = string.Empty;
        bCoolDown = true;
        UpdateSkillIconColor();
    }

    /**清掉数据*/
    public void Clear()
    {
        bCoolDown = true;
        sprIcon.gameObject.SetActive(false);
        labCDTime.text =  string.Empty;
        skillID = 0;
        skillLv = 0;
        skillSlider.fillAmount = 0f;
    }
    
    void FixedUpdate()
    {
        // The cooldown tick runs first, then the press cooldown, then any pending hotkey press.
        if (!bCoolDown)
            UpdateCool();

        _UpdateClickTIme();
        UpdateNGG();
    }

    /**设置是否要显示金光闪闪*/
    public void ShowIcon(bool bshow)
    {
        // The lock overlay is the inverse of bshow. Both effects play only when showing and both
        // exist.
        objLock.SetActive(!bshow);

        if (bshow && objCDEffect != null && pressEffect != null)
        {
            objCDEffect.Play();
            pressEffect.Play();
        }
            
    }

    /**复制基本数据*/
    public void CloneBasicInfo(Item_Skill skillItem)
    {
        // Copies only the ID, level and ready flag; icon, costs and lock state are not copied.
        skillID = skillItem.skillID;
        skillLv = skillItem.skillLv;
        bCoolDown = skillItem.bCoolDown;
    }

    public int GetSkillLv()
    {
        return skillLv;
    }

    public void SetHotKeyPos(int pos)
    {
        hotkeypos = pos;
    }

    /// <summary>
    /// Shared by every Item_Skill. SetPosNGG raises a flag, and the button whose hotkeypos matches
    /// presses itself on its next FixedUpdate and clears it.
    /// </summary>
    static private bool[] NGGPos = new bool[7];

    private void UpdateNGG()
    {
        if (hotkeypos >= 0 && hotkeypos < NGGPos.Length && NGGPos[hotkeypos])
        {
            OnPress(true);
            NGGPos[hotkeypos] = false;
        }
    }

    static public void SetPosNGG(int pos, bool bDo = true)
    {
        // Positions outside 0..6 are ignored.
        if (pos >= 0 && pos < NGGPos.Length)
            NGGPos[pos] = bDo;
    }
    #endregion
}
