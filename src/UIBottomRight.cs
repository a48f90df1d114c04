/*
 * Drives the bottom-right HUD panel: seven skill slots bound to the main player's hotkeys, four
 * building-skill help entries used while riding a building, an auto-fight toggle, a tip button and
 * a cross-server skill button. Init lazily resolves child references once; InitUI and
 * ShowUIByRider call it, and the other methods assume it has already run. itemSkillIndex maps a
 * skill ID to its slot index: SetSkillData, SetSkill and SetBuildingSkill fill it, and the
 * cooldown and CD-clearing calls read it. Static flags let other code queue work that FixedUpdate
 * performs on the next fixed step and then clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBottomRight : UIWindow
{
    /// <summary>
    /// Four building-skill help entries, taken by Init from Item_BSH1 to Item_BSH4 under the help
    /// panel; SetBuildingSkill indexes them with the same pos as the skill slots, so pos must stay
    /// within 0 to 3 there.
    /// </summary>
    Item_BuildSD[] item_BSD = new Item_BuildSD[4];
    bool bInit = false;

    /// <summary>
    /// Set from elsewhere to request an auto-fight button redraw; FixedUpdate clears it and redraws
    /// on its next step rather than at the caller.
    /// </summary>
    public static bool bSetAutoFight = false;

    /// <summary>
    /// Seven slots, one per hotkey position 0 to 6; the loops below hard-code 7, so
    /// MainPlayer.HotKey must have at least seven entries.
    /// </summary>
    public Item_Skill[] itemSkills = new Item_Skill[7];
    GameObject btnAutoFight;
    TweenPosition tp;

    GameObject objBuildHelp;
    GameObject objBuildHT;
    /// <summary>
    /// Reverse lookup from skill ID to slot index, created only in Init, so Init must have run
    /// before any method that reads it.
    /// </summary>
    Dictionary<int, int> itemSkillIndex;
    GameObject btnGameAtip;
    Item_KFSkill btnKFSkill;
    GameObject skillTake;
    UILabel labSkillTakeValue;
    /// <summary>
    /// A zero ID or zero level hides the help entry; otherwise the entry shows that skill and
    /// level.
    /// </summary>
    void SetItemBSD(int pos, int sID, int sLV)
    {
        if (sID == 0 || sLV == 0)
        {
            item_BSD[pos].Hide();
        }
        else
        {
            item_BSD[pos].SetData(sID,sLV);
        }
    }

    /// <summary>
    /// Resets slot pos, then updates its help entry; a nonzero ID fills the slot and records the
    /// ID-to-slot mapping, while zero hides the slot.
    /// </summary>
    public void SetBuildingSkill(int sID, int sLv, int pos)
    {
        itemSkills[pos].Init();
        int idx = pos;
        SetItemBSD(pos,sID,sLv);
        if (sID != 0)
        {
            itemSkills[pos].SetBuildingSkill(sID, sLv);
            itemSkillIndex[sID] = pos;
        }
        else
        {
            itemSkills[pos].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// When the main player's RState is STATE_RIDEBUILDING, the build-help button replaces the
    /// auto-fight button; with no main player isRiden stays false, so auto-fight shows. The help
    /// panel itself is closed each time.
    /// </summary>
    public void ShowUIByRider()
    {
        Init();
        bool isRiden = false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            isRiden = UnitySingleton<PlayerManager>.Instance.MainPlayer.RState == RoleState.STATE_RIDEBUILDING;
        }
        objBuildHT.SetActive(false);
        objBuildHelp.SetActive(isRiden);
        btnAutoFight.SetActive(!isRiden);
    }

    /// <summary>
    /// The chat is passed the inverse of the panel's new state, so chat shows exactly when the help
    /// panel is hidden.
    /// </summary>
    public void ShowBuildSkillHelp()
    {
        objBuildHT.SetActive(!objBuildHT.activeSelf);
        UnitySingleton<UIManager>.Instance.ShowBottomChatUI(!objBuildHT.activeSelf);
    }

    /// <summary>
    /// Starts the cooldown display on the slot holding skillID; IDs not placed in any slot are
    /// ignored.
    /// </summary>
    public void SetSkillTime(int skillID)
    {
        if (itemSkillIndex.ContainsKey(skillID))
        {
            itemSkills[itemSkillIndex[skillID]].SetCoolDownTime();
        }
    }

    /// <summary>
    /// Passes sID to all seven slots, and each slot handles the match itself.
    /// </summary>
    public void SetSkillIsSendUse( int sID )
    {
        for (int i=0; i<7; i++) 
        {
			itemSkills[i].IsSendUse(sID);
		}
    }

    public void UpdataAllSkillItemIcon()
    {
        for (int i=0; i<7; i++) 
        {
			itemSkills[i].UpdateSkillIconColor();
		}
    }

    /// <summary>
    /// When the player exists and is not riding a building, the fight panel replaces NPC talk and
    /// the slots are rebuilt from hotkeys; otherwise, if a main building exists, it fills the slots
    /// through its own SetSkill.
    /// </summary>
    public void ShowSkill()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.RState != RoleState.STATE_RIDEBUILDING)
        {
            transform.FindChild("Fight").gameObject.SetActive(true);
            transform.FindChild("NpcTalk").gameObject.SetActive(false);
            SetSkillData();
        }
        else if (UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            UnitySingleton<BuildingManager>.Instance.MainBuilding.SetSkill();
        }
    }

    public void RefreshSkilldata()
    {
        SetSkillData();
    }

    /// <summary>
    /// Rebuilds all seven slots from MainPlayer.HotKey. A learned skill in mianPlayerSkillIndex
    /// gets its data and hotkey position; a skill found only by GetSkillByID gets data but keeps
    /// position -1; a zero or unknown ID hides the slot, and unknown IDs are logged. Entries in
    /// itemSkillIndex are added or overwritten but never removed here. Example: hotkey 3 holding
    /// learned skill 1201 gives itemSkillIndex[1201] = 3 and hotkey position 3.
    /// </summary>
    void SetSkillData()
    {
        for (int i = 0; i < 7; i++)
        {
            itemSkills[i].Init();
            itemSkills[i].SetHotKeyPos(-1);
            int idx = i;
            // HotKey holds unsigned IDs, so the value is cast to int to match the dictionary keys.
            int skillID = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[idx];
            if (skillID != 0)
            { 
                if(UnitySingleton<DataManager>.Instance.mianPlayerSkillIndex.ContainsKey(skillID))
                {
                    itemSkills[i].SetData(UnitySingleton<DataManager>.Instance.mianPlayerSkillIndex[skillID]);
                    itemSkills[i].SetHotKeyPos(idx);
                    itemSkillIndex[(int)UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[idx]]=i;
                }
                else
                {
                    SkillOne skillOne = UnitySingleton<DataManager>.Instance.GetSkillByID(skillID);
                    if (skillOne != null)
                    {
                        itemSkills[i].SetData(skillOne);
                        itemSkillIndex[(int)UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[idx]] = i;
                    }
                    else
                    {
                        if (LOG.LogError)
                        {
                            Debug.LogError("OCC " + UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation + " hotkey设置错误 " + i + " SkillID " + skillID);
                        }

                        itemSkills[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                itemSkills[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An ID of zero clears cooldowns on every learned skill that currently has a slot; any other
    /// ID clears only its own slot, if it has one.
    /// </summary>
    public void ClearCD(int sID)
    {
        if(sID==0)
        {
            foreach(int key in UnitySingleton<DataManager>.Instance.mianPlayerSkillIndex.Keys)
            {
                if (itemSkillIndex.ContainsKey(key))
                {
                    itemSkills[itemSkillIndex[key]].ClearCD();
                }
            }
        }
        else
        {
            if (itemSkillIndex.ContainsKey(sID))
            {
                itemSkills[itemSkillIndex[sID]].ClearCD();
            }
        }
    }

    /// <summary>
    /// Refreshes one slot after its hotkey changed, where preValue is the ID the slot held before.
    /// pos must be 0 to 6, and only values above 6 are filtered out.
    /// </summary>
    public void SetSkill(int pos,int preValue)
    {
        if (pos > 6)
            return;
        int idx = pos;
        uint skillID = (UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[pos]);
        // The old ID is dropped only if it still points at this slot, so a skill that has moved to
        // another slot keeps its mapping.
        if (itemSkillIndex.ContainsKey(preValue) && itemSkillIndex[preValue] == idx)
        {
            itemSkillIndex.Remove(preValue);
        }
        // Mapped before the zero check, so an empty hotkey briefly adds key 0 and then removes the
        // slot's old skill ID instead, if that ID still maps to this slot.
        itemSkillIndex[(int)skillID] = idx;
        itemSkills[idx].SetHotKeyPos(-1);
        if (skillID ==0)
        {
            if (itemSkillIndex.ContainsKey(itemSkills[idx].GetSkillID()) && itemSkillIndex[itemSkills[idx].GetSkillID()] == idx)
            {
                itemSkillIndex.Remove(itemSkills[idx].GetSkillID());
            }
            itemSkills[idx].gameObject.SetActive(false);
        }
        else if (UnitySingleton<DataManager>.Instance.mianPlayerSkillIndex.ContainsKey((int)skillID))
        {
            itemSkills[idx].SetData(UnitySingleton<DataManager>.Instance.mianPlayerSkillIndex[(int)skillID]);
            itemSkills[idx].SetHotKeyPos(pos);
        }
        else
        {
            SkillOne skillOne = UnitySingleton<DataManager>.Instance.GetSkillByID((int)skillID);
            if (skillOne != null)
            {
                itemSkills[idx].SetData(skillOne);
                // idx equals pos, so HotKey[idx] is the same value as skillID.
                itemSkillIndex[(int)UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[idx]] = idx;
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("OCC " + UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation + " hotkey设置错误 " + idx + " SkillID " + skillID);
                }
                itemSkills[idx].gameObject.SetActive(false);
            }
        }
    }

    public void UpdateSkillCharge(MSGS2C_UPDATESKILLCHARGE chargeInfo)
    {
    }

    public void ClearSkillCharge( int sID, int sChargeCount )
    {
    }

    /// <summary>
    /// Guarded by bInit, so the lookups run once. Child objects are found by fixed hierarchy paths,
    /// and a renamed child breaks the lookup that follows it. Slot 0 has its cooldown display
    /// turned off. Creating itemSkillIndex only here means later calls cannot wipe the mapping.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objBuildHT = transform.FindChild("Fight/UIBuildSkillHelp").gameObject;
        for (int i = 0; i < 7; i++)
        {
            itemSkills[i]= transform.FindChild("Fight/SkillList/Item_Skill" + i).GetComponent<Item_Skill>();
        }
        
        for (int i = 0; i < 4; i++)
        {
            item_BSD[i] = objBuildHT.transform.FindChild("Item_BSH" + (i + 1)).GetComponent<Item_BuildSD>();
        }
        itemSkills[0].ShowCD = false;
        itemSkillIndex = new Dictionary<int, int>();
        objBuildHelp = transform.FindChild("Fight/Btn_BuildHelp").gameObject;
        btnAutoFight = transform.FindChild("Btn_AutoFight").gameObject;
        tp = GetComponent<TweenPosition>();
        btnGameAtip = transform.FindChild("Btn_GameAT").gameObject;
        btnKFSkill = transform.FindChild("Btn_KFSkill").GetComponent<Item_KFSkill>();
        skillTake = btnKFSkill.transform.FindChild("Take").gameObject;
        labSkillTakeValue = skillTake.transform.FindChild("Lab").GetComponent<UILabel>();
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

	/// <summary>
	/// Resetting localPosition to the origin also discards any offset left by the UIMove tween. The
	/// player state then picks skills or NPC talk, and the auto-fight and scene-dependent buttons
	/// are refreshed afterwards.
	/// </summary>
	public override void Show ()
	{
        base.Show();
        transform.localPosition = Vector3.zero;
        if (PlayerState.GetPlayerState() == EPlayerState.Fight)
        { 
            ShowSkill();
        }
        else
        {
            ShowNPCTalk();
        }
        SetAutoFightState();
        ShowServerTypeUI();
    }

    /// <summary>
    /// tp is assigned in Init, so before Init, or without a TweenPosition on the window, this does
    /// nothing.
    /// </summary>
    public void UIMove(bool bShow)
    {
        if (tp == null)
        {
            return;
        }
        if (bShow)
        {
            tp.PlayForward();
        }
        else
        {
            tp.PlayReverse();
        }
    }

    /// <summary>
    /// ShowUIByRider runs first and may show auto-fight. Outside the bloody-battle copy map, the
    /// button's visibility is then overridden by FunctionCanUse(6). The cross-server skill button
    /// shows only during the league-war main battle.
    /// </summary>
    public void ShowServerTypeUI()
    {
        ShowUIByRider();
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY && SceneManager.CurMapID == UnitySingleton<DataManager>.Instance.miscConfig.bloodyBattleInfo.MapID)
        {
            int buffMultiple = 0;
            BasicBuff check = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetBuff(UnitySingleton<DataManager>.Instance.miscConfig.bloodyBattleInfo.BuffID);
            if (check != null)
            {
                buffMultiple = check.nMultiple;
            }
        }
        else
        {
			btnAutoFight.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(6,false));
        }

        if (SceneManager.CurServerSceneType== ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR && UIKFBoss.bMainbattle)
        {
            btnKFSkill.Show();
        }
        else
        {
            btnKFSkill.Hide();
        }
    }

    public void ShowNPCTalk()
    {
        transform.FindChild("Fight").gameObject.SetActive(false);
        transform.FindChild("NpcTalk").gameObject.SetActive(true);
    }

    /// <summary>
    /// Only the target-switch and auto-fight names act; Btn_Package and any unlisted name do
    /// nothing.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Package":
                break;
            case "btn_ChangeTarget":
                UnitySingleton<DataManager>.Instance.ChangeToNextTarget(true);
                break;
            case "Btn_AutoFight":
                OnClickAutoFight();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The temporary auto-fight flag forces ObjAF visible and ObjNF hidden; otherwise the two icons
    /// follow bAutoFight.
    /// </summary>
    void SetAutoFightState()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFightTemp == true)
            {
                transform.FindChild("Btn_AutoFight/ObjAF").gameObject.SetActive(true);
                transform.FindChild("Btn_AutoFight/ObjNF").gameObject.SetActive(false);
            }
            else
            {
                transform.FindChild("Btn_AutoFight/ObjAF").gameObject.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight);
                transform.FindChild("Btn_AutoFight/ObjNF").gameObject.SetActive(!UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight);
            }
        }
    }

    /// <summary>
    /// Picks the nearest NPC-type monster strictly closer than 10 units to the main player; if none
    /// qualifies, npc stays null and is passed to TouchNPC as null.
    /// </summary>
    public void NPCTalk()
    {
        List<Monster> allMonster = UnitySingleton<MonsterManager>.Instance.GetAllMonster();
        Vector3 pos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        float distent = 10f;
        Monster npc = null;
        for (int i = 0; i < allMonster.Count; i++)
        {
            if (allMonster[i].m_MonsterType == (uint)MonsterType.MONSTER_TYPE_NPC)
            {
                float temp = Vector3.Distance(allMonster[i].GetPosition(), pos);
                if (temp < distent)
                {
                    distent = temp;
                    npc = allMonster[i];
                }
            }
        }
        UnitySingleton<NetManager>.Instance.TouchNPC(npc, false, string.Empty);
    }

    /// <summary>
    /// Each static request flag is cleared so its work runs once per request; bSetAutoFight is
    /// cleared before the redraw.
    /// </summary>
    void FixedUpdate()
    {
        if (bSetAutoFight)
        {
            bSetAutoFight = false;
            SetAutoFightState();
        }
        if (bUpdatePackageState)
        {
            _UpdatePackageState();
            bUpdatePackageState = false;
        }
        UpdateNGG();
    }

    /// <summary>
    /// Outside scene type 0 and uncharted scenes, the tip button is hidden. When the online setting
    /// equals 1 and the button is already hidden, the method returns early and skips the
    /// cross-server button update below; otherwise the button shows whenever NowHaveSomthingCanDo
    /// is true.
    /// </summary>
    public void SetGameATipShow()
    {
        if (SceneManager.CurServerSceneType != 0 && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_UNCHARTED)
        {
            btnGameAtip.SetActive(false);
            return;
        }
        if (LocalSetting.GetOnlineSetting("Key_Game_A_T_O_T") == 1)
        {
            if (btnGameAtip.activeSelf == false)
            {
                return;
            }
            btnGameAtip.SetActive(false);
        }
        else
        {
            btnGameAtip.SetActive(UnitySingleton<DataManager>.Instance.NowHaveSomthingCanDo());
        }

        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR && UIKFBoss.bMainbattle)
        {
            btnKFSkill.Show();
        }
        else
        {
            btnKFSkill.Hide();
        }
    }

    public void ShowGameTip()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGameATip);
    }

    public void UseKFSkill()
    {
    }

    void _UpdatePackageState()
    {
    }

    /// <summary>
    /// A temporary auto-fight state is switched off; otherwise the persistent flag is toggled. In
    /// either case the icons are redrawn right after.
    /// </summary>
    public void OnClickAutoFight()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFightTemp)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(false, false);
        }
        else
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(!UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight, false);
        }
        SetAutoFightState();
    }

    /// <summary>
    /// Set by the static OnClickNGG, which needs no instance; UpdateNGG turns it into an auto-fight
    /// toggle on the next fixed step.
    /// </summary>
    static bool _update_NGG = false;
    public static void OnClickNGG()
    {
        _update_NGG = true;
    }

    void UpdateNGG()
    {
        if (_update_NGG)
        {
            _update_NGG = false;
            OnClickAutoFight();
        }
    }

    /// <summary>
    /// Set from elsewhere; FixedUpdate then runs _UpdatePackageState once and clears the flag.
    /// </summary>
    public static bool bUpdatePackageState = false;
}
