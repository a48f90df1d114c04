/*
 * Runs the player's automatic combat loop and related per-player state. AutoFightAI checks that a
 * weapon is worn, that the player is alive and that nothing else is busy, then tries to walk to
 * loot, then calls AutoSkill. AutoSkill makes one decision every 0.3 s from a queued skill, a
 * pending RandomSkillID or a weighted random draw, and falls back to the skill in HotKey[0]. The
 * same partial class also searches the map-transmit graph into SelectWay, loads buffs and talent
 * cooldown data from byte packets, tracks equipment enchant bonuses for GetSkillPro, and builds
 * the model, head UI and shadow. The timers here lower themselves by a fixed or frame delta on
 * each call, so their real durations depend on being called once per step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;

public partial class Player : Role
{
#region 寻路

	/// <summary>
	/// Serchs the map.
	/// </summary>
	/// <param name="Item">Item.</param>
	/// <param name="havefind">Havefind.</param>
	/// <param name="findlist">Findlist.</param>	
	void SerchMap(List<TransmitItem> Item,List<uint> havefind,List<uint> findlist)
	{
		// A null neighbour list, meaning a map with no transmit entries, ends this branch of the
		// search.
		if(Item == null)
		{
			return;
		}
		uint nowid = 0;
		// Depth-first search in which each transmit item is an edge from the current map to
		// tt.nextid; findlist is the path so far and havefind holds the maps this branch must not
		// enter.
		foreach (TransmitItem tt in Item)
		{			
			// finds is a private copy of the path, so appending the target does not change the
			// caller's list.
			List<uint> finds = new List<uint>();
			finds.AddRange(findlist.ToArray());
			nowid = tt.nextid;
			// An edge tied to a camp is followed only when it matches m_btCamp; camp 0 is open to
			// every camp.
			if(m_btCamp == tt.camp || tt.camp == 0)
			{
			    if(havefind.Contains(nowid) == false)
			    {
				    // When the target map is reached, SelectWay becomes the path plus the target.
				    // For example, path [3,7] with target 9 gives [3,7,9]. The break leaves only
				    // this level, so outer frames keep looping, and a later match replaces
				    // SelectWay.
				    if(nowid == tragetquest.TragetMapID)
				    {
					    finds.Add(nowid);
					    SelectWay = new List<uint>();					
					    SelectWay.AddRange(finds.ToArray());
					    break;
				    }
				    else
				    {
					    // Every neighbour of this map is marked as visited before descending, so
					    // the deeper search cannot step back into a sibling map or into one
					    // already on the path.
					    List<uint> findsx = new List<uint>();
					    findsx.AddRange(havefind.ToArray());
					    foreach (TransmitItem t in Item)
					    {	
						    findsx.Add(t.nextid);
					    }
					    List<uint> newlist = new List<uint>();
					    newlist.AddRange(findlist.ToArray());
					    newlist.Add(nowid);
					    // The search continues only if the next map has its own entry in
					    // MapTransmitInfo.
					    if(UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(nowid))
					    {
						    SerchMap(UnitySingleton<DataManager>.Instance.MapTransmitInfo[nowid],findsx,newlist);
					    }
					    findsx = null;
					    newlist = null;
				    }
			    }
			}
			finds = null;
		}
		havefind = null;
		findlist = null;
	}
	
	/// <summary>
	/// Cancels path-finding: hides the find-way UI (main player only), clears both flags and
	/// empties the quest target and the SelectWay route that SerchMap fills.
	/// </summary>
	public void StopFindWay()
	{
        if (isMain)
        {
            UnitySingleton<UIManager>.Instance.ShowFindWay(false);
        }
		IsFindWay = false;	
        bFindMap = false;
		tragetquest.Clear();
		SelectWay.Clear();
	}
#endregion

    //反序列化BUFF信息
    public void DeserializeBuff(byte[] data)
    {
        // Existing buffs are cleared first, so each packet replaces the whole set.
        ClearBuff();
        BinarySerializer reader = new BinarySerializer(data);
        // The packet holds a count, then for each buff: int id, int level, int param, ulong
        // lifetime and int duration. The reads must stay in exactly this order.
        int nCount = reader.ReadInt();
        for (int i = 0; i < nCount; i++)
        {
            int buffID = reader.ReadInt();
            int buffLV = reader.ReadInt();
            int buffparam = reader.ReadInt();
            ulong lifetime = reader.ReadULong();
            int duration = reader.ReadInt();

            // The param is read to keep the stream aligned, but it is not passed to the buff.
            BasicBuff buff = new BasicBuff(buffID, buffLV, lifetime, duration);
            BuffAdd(buff);
        }
    }

    #region AUTO_ATTACK

    /// <summary>
    /// 清掉状态
    /// </summary>
    public void ClearBuffLimit()
    {
        // Each limit state is set to 0, which lifts the move, attack, skill, item and hide
        // restrictions together.
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_NONE, 0);
       LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID, 0);
       LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_ATTACK_FORBID, 0);
       LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID, 0);
       LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID, 0);
       LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_HIDE_FORBID, 0);
    }

    /// <summary>
    /// The setter has side effects: it starts or stops the exp window through SetAutoCaluExp. In
    /// room scenes it copies the value into roomAutoFight and, when turning on, asks
    /// DataManager.RoomFindRole(false) for a target.
    /// </summary>
    public bool bAutoFight
    {
        get { return _myAutoFight; }
        set
        {
            _myAutoFight = value;
            SetAutoCaluExp();

            if (SceneManager.CurrTypeIsRoom)
            {

                roomAutoFight = value;
                if (roomAutoFight)
                {
                    UnitySingleton<DataManager>.Instance.RoomFindRole(false);
                }
            }
			// Turning off clears roomAutoFight in every scene type, not only in rooms.
			if(value == false)
			{
				roomAutoFight = false;
			}
        }
    }

    /// <summary>
    /// Whether something is worn in that equipment slot.
    /// </summary>
    public bool HaveEquipByPos(EQUIP_POS pos)
    {
        // The key is checked before indexing, so a missing slot gives false instead of throwing; a
        // slot mapped to null also counts as empty.
        return PlayerEquipment.ContainsKey(pos) && PlayerEquipment[pos] != null;
    }

    private void AutoFightAI()
    {

        // This runs before the alive check, so a missing weapon turns auto-fight off and shows tip
        // 100165 even while dead.
        if (bAutoFight == true && HaveEquipByPos(EQUIP_POS.EPOS_WEAPON) == false)
        {
            SetAutoFight(false);

            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100165));
            return;
        }

        if (!bAutoFight || !IsAlive)
        {
            return;
        }

        // A skill in progress, automatic movement, joystick input (TouchDir not zero) or a loot
        // walk skips this tick without changing bAutoFight.
        if (bSkillDo ||
            bAutoMove || UIManager.TouchDir != Vector3.zero ||
            bAutoMovePickGoods)
        {
            return;
        }


        // Loot takes priority over attacking; a true result means a pickup walk started, is
        // underway, or loot is already in reach.
        if (StartMovePickGoods())
        {
            return;
        }

        AutoSkill();
    }

    /// <summary>
    /// 增加时间内获得的经验值
    /// </summary>
    /// <param name="exp"></param>
    void AddAFightCaluExp(ulong exp)
    {
        // Exp counts only while a 60-second window is open.
        if (bAutoCaluGo == true)
        {
            AutoTimeExp += exp;
        }
    }

    /// <summary>
    /// Called from the bAutoFight setter. It opens a window only on the off-to-on change and closes
    /// it, resetting the UI exp to 0, only on the on-to-off change. Setting the same value again
    /// leaves the running window alone.
    /// </summary>
    void SetAutoCaluExp()
    {
        if (bAutoFight == true && bAutoCaluGo == false)
        {
            AutoCaluTIme = 60;
            bAutoCaluGo = true;
            AutoTimeExp = 0;
        }

        if (bAutoFight == false && bAutoCaluGo == true)
        {
            AutoCaluTIme = 60;
            bAutoCaluGo = false;
            AutoTimeExp = 0;
            UnitySingleton<UIManager>.Instance.SetAutoFightExp(0, false);
        }
    }


    void UpdateAutoFightExp()
    {
        if (bAutoCaluGo)
        {
            // Each call takes one fixed step off the window. With a 0.02 s step, that is about
            // 3000 calls before the total is reported and a new 60 s window begins.
            AutoCaluTIme -= Time.fixedDeltaTime;
            // The small threshold ends the window even when repeated float subtraction leaves a
            // tiny positive remainder.
            if (AutoCaluTIme <= 0.001f)
            {
                AutoCaluTIme = 60;
                UnitySingleton<UIManager>.Instance.SetAutoFightExp(AutoTimeExp);

                AutoTimeExp = 0;
            }
        }
    }

    bool StartMovePickGoods()
    {
        // When CanAutoPick is true, no walk is started here and attacking continues.
        if (CanAutoPick)
        {
            return false;
        }
        if (!LocalSetting.SysSetting.AutoPickGood)
        {
            return false;
        }

        // A walk already underway keeps skills paused until EndMovePickGoods clears the flag.
        if (bAutoMovePickGoods)
        {
            return true;
        }

        // Whether the normal package is full is passed, with the player ID, to GetOneDropGoods
        // when it picks a drop.
        bool bFull = UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegIsFull(PackageTYPE.P_Normal);
        DropGoods good = UnitySingleton<GoodsManager>.Instance.GetOneDropGoods(bFull, ID);
        if (good != null && good.CanPickUp(ID) && good.NeedMoveToPick())
        {
            // Distance is measured against the player's x and z, the ground plane. The walk starts
            // only beyond pick_distance; inside it the method still returns true, so skills wait
            // this tick.
            if (Vector2.Distance(good.pos, new Vector2(transform.localPosition.x, transform.localPosition.z)) > pick_distance)
            {
                bAutoMovePickGoods = true;
                // good.pos is turned into the move end point through CurSceneInfo.GetRealVec.
                SetMoveEndPoint(SceneManager.CurSceneInfo.GetRealVec(good.pos.x, good.pos.y));
            }
            return true;
        }
        return false;
    }

    void EndMovePickGoods()
    {
        bAutoMovePickGoods = false;
    }


    /// <summary>
    /// Turns auto-fight off without the StopMove, temp-pause and UI updates that SetAutoFight
    /// performs.
    /// </summary>
    public void StopMainAI()
    {
        StopAutoFIghtOffLine();
        UnitySingleton<DataManager>.Instance.bNomalSkill = false;
    }

    /// <summary>
    /// Either restarts the target search or zeroes skilltime and NomalAttck, so the next AutoSkill
    /// call acts at once.
    /// </summary>
    public void WaitAutoTime()
    {
        if (NeedFindWayAngan)
        {
            _FindRole(false);
        }
        else
        {
            skilltime = 0;
            NomalAttck = 0;
        }
    }

    //随机变身模型 前提 技能可以靠的住
    void _autoNormalTransfiguration()
    {
        // Only hotkey slots 1 to 6 are candidates; slot 0 holds the fallback skill.
        uint[] ids = new uint[6];
        int[] randoms = new int[6];

        int nCount = 0;
        int nAllAdd = 0;
        //筛选出合适的技能
        for (int i = 0; i < 6; i++)
        {
            uint sid = HotKey[i + 1];
            if (sid > 0 && _CheckSkillCanUse((int)sid))
            {
                int now = UnitySingleton<DataManager>.Instance.GetSkillRandoms((int)sid);
                if (now >= 1)
                {
                    nAllAdd += now;
                    ids[nCount] = sid;
                    // randoms stores running totals of the weights. For example, weights 2, 5 and
                    // 3 give [2,7,10] with nAllAdd 10; skills weighted below 1 never enter.
                    randoms[nCount] = nAllAdd;
                    nCount++;
                }
            }
        }

        //没有合适的用默认
        if (nCount == 0)
        {
            // With no usable weighted skill, the HotKey[0] skill is cast at its learned level; an
            // empty slot 0 means nothing is done.
            int nID = (int)HotKey[0];

            if (nID == 0)
            {
                return;
            }
            int nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV(nID);

            UseSkill(nID, nLV);
            return;
        }

        //随机处理
        int nR = UnityEngine.Random.Range(0, nAllAdd);

        for (int i = 0; i < nCount; i++)
        {
            if (nR < randoms[i])
            {
                RandomSkillID = ids[i];
                WantUseRandomSkill();
                break;
            }
        }
    }

    void _autoNormal()
    {

        // f is read before the list is initialised, so when the list was empty this tick still
        // uses HotKey[0]; the filled list is used from the next call.
        int f = UnitySingleton<DataManager>.Instance.AutoUseSkillList.Count;
        if (f == 0) UnitySingleton<DataManager>.Instance.InitPlayerAutoFightSkillList();
        if (f == 0)
        {
            int nID = (int)HotKey[0];

            if (nID == 0)
            {
                return;
            }
            int nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV(nID);

            UseSkill(nID, nLV);
            return;
        }
        // The arrays are sized for the whole list, but only the first nCount entries are filled,
        // using the same running-total draw as the transformed case.
        uint[] ids = new uint[f];
        int[] randoms = new int[f];

        int nCount = 0;
        int nAllAdd = 0;
        //筛选出合适的技能
        for (int i = 0; i < f; i++)
        {
            uint sid = (uint)UnitySingleton<DataManager>.Instance.AutoUseSkillList[i];
            if (sid > 0 && _CheckSkillCanUse((int)sid))
            {
                int now = UnitySingleton<DataManager>.Instance.GetSkillRandoms((int)sid);

                if (now < 1)
                    continue;
                nAllAdd += now;
                ids[nCount] = sid;
                randoms[nCount] = nAllAdd;
                nCount++;

            }
        }

        //没有合适的用默认
        if (nCount == 0)
        {
            int nID = (int)HotKey[0];

            if (nID == 0)
            {
                return;
            }

            int nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV(nID);

            UseSkill(nID, nLV);
            return;
        }

        //随机处理
        int nR = UnityEngine.Random.Range(0, nAllAdd);

        for (int i = 0; i < nCount; i++)
        {
            if (nR < randoms[i])
            {
                RandomSkillID = ids[i];
                WantUseRandomSkill();
                break;
            }
        }
    }
    /// <summary>
    /// 职业忖度
    /// </summary>
    /// <returns></returns>
    bool _autoBarsker()
    {
        //不是职业不处理
        if (byOccupation != 1)
            return false;
        // Occupation 1 tries only the skill bound to HotKey[2]; _autoMage and _autoAssassin do the
        // same for occupations 3 and 2.
        uint sid = HotKey[2];
        if (sid != 0 && _CheckSkillCanUse((int)sid))
        {
            RandomSkillID = sid;
            WantUseRandomSkill();
            return true;
        }
        return false;
    }

       /// <summary>
    /// 魔法师12技
    /// </summary>
    /// <returns></returns>
    bool _autoMage()
    {
        //不是职业不处理
        if (byOccupation != 3)
            return false;
        uint sid = HotKey[2];
        if (sid != 0 && _CheckSkillCanUse((int)sid))
        {
            RandomSkillID = sid;
            WantUseRandomSkill();
            return true;
        }
        return false;
    }

   
	
    /// <summary>
    ///  职业处理 使用神魔炽炎
    /// </summary>
    /// <returns></returns>
    bool _AutoUseShenMo()
    {
        // A value of 1 in HotKey[24] turns off automatic use of this skill.
        if (HotKey[24] == 1)
        {
            return false;
        }
        if (defualtShenMoSkillID > 0)
        {
            SkillOne skill = UnitySingleton<DataManager>.Instance.GetSkillByID((int)defualtShenMoSkillID);
            if (skill == null)
            {
                return false;
            }
            //选择类型对象技能
            if (skill.SelectType == 2)
            {
                if (UnitySingleton<UIManager>.Instance.SelectObject == null)
                {
                    return false;
                }
                // The restrictions come from level 1 info, whatever level has been learned.
                Skill_Lv sLv = skill.GetSkillLvInfo(1);
                if (sLv == null)
                {
                    return false;
                }
                ObjectType type = UnitySingleton<UIManager>.Instance.SelectObject.Type;
                if (type == ObjectType.NTYPE_MONSTER)
                {
                    if (sLv.MClassLimit > 0)
                    {
                        // MClassLimit n allows only monster classes below n. For example, limit 2
                        // accepts classes 0 and 1 and rejects class 2.
                        int nLiCi = (int)UnitySingleton<DataManager>.Instance.GetMonsterClass(UnitySingleton<UIManager>.Instance.SelectObject.OrgName);

                        if (sLv.MClassLimit == 1 && nLiCi > 0)
                            return false;
                        if (sLv.MClassLimit == 2 && nLiCi > 1)
                            return false;
                        if (sLv.MClassLimit == 3 && nLiCi > 2)
                            return false;
                        if (sLv.MClassLimit == 4 && nLiCi > 3)
                            return false;
                    }
                }
                else if (type == ObjectType.NTYPE_AI_PLAYER || type == ObjectType.NTYPE_PLAYER || type == ObjectType.NTYPE_BUILD)
                {
                    // Any PlayerLimit above 0 forbids players, AI players and buildings as
                    // targets.
                    if (sLv.PlayerLimit > 0)
                    {
                        return false;
                    }
                }
             
                bool bpkreason;

                if (CanAttack(UnitySingleton<UIManager>.Instance.SelectObject, out bpkreason,eAttackModel) == false)
                {
                    return false;
                }
            }

            // After the target checks, readiness uses the level-1 check, which does not require
            // the skill to be learned.
            if (_CheckSMSkillCanUse((int)defualtShenMoSkillID))
            {
                RandomSkillID = defualtShenMoSkillID;
                WantUseRandomSkill();
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Every check must pass: the skill is learned (level above 0), its cooldown is over, its level
    /// info exists, a charge remains if it uses charges, and MP and EP cover its cost.
    /// </summary>
    bool _CheckSkillCanUse(int sID)
    {
        int nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV(sID);

        if (nLV == 0)
        {
            return false;
        }        

        if (GetSkillLastCD(sID) > 0.0f)
        {
            return false;
        }

        Skill_Lv slv = UnitySingleton<DataManager>.Instance.GetSkillLVInfo(sID, nLV);

        if (slv == null)
        {
            return false;
        }

        if (slv.ChargeCD > 0 && UnitySingleton<DataManager>.Instance.GetSkillChargeCount(sID) <= 0)
        {
            return false;
        }

        //消耗不足
        if (wMp < slv.sConst.constMP.MValue || ep < slv.sConst.constEP.MValue)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Differs from _CheckSkillCanUse in that it never requires a learned level and always reads
    /// level 1 info for charges and cost.
    /// </summary>
    bool _CheckSMSkillCanUse(int sID)
    {
        if (GetSkillLastCD(sID) > 0.0f)
        {
            return false;
        }
        int nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV(sID);

        Skill_Lv slv = UnitySingleton<DataManager>.Instance.GetSkillLVInfo(sID, 1);

        if (slv == null)
        {
            return false;
        }

        if (slv.ChargeCD > 0 && UnitySingleton<DataManager>.Instance.GetSkillChargeCount(sID) <= 0)
        {
            return false;
        }

        //消耗不足
        if (wMp < slv.sConst.constMP.MValue || ep < slv.sConst.constEP.MValue)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 切换职业忖度
    /// </summary>
    /// <returns></returns>
    bool _autoAssassin()
    {
        //不是职业不处理
        if (byOccupation != 2)
            return false;
        uint sid = HotKey[2];
        if (sid != 0 && _CheckSkillCanUse((int)sid))
        {
            RandomSkillID = sid;
            WantUseRandomSkill();
            return true;
        }
        return false;
    }

    void TryAutoRoom()
    {
        // While room auto-fight is on and nothing is selected, RoomFindRole is retried every 0.5
        // s. Otherwise the timer is reset, so the first retry after a target is lost waits the
        // full interval.
        if (roomAutoFight && UnitySingleton<UIManager>.Instance.SelectObject == null)
        {
            last_time_try_auto_room -= Time.fixedDeltaTime;
            if (last_time_try_auto_room < 0)
            {
                last_time_try_auto_room = 0.5f;
                UnitySingleton<DataManager>.Instance.RoomFindRole(false);
            }
        }
        else
        {
            last_time_try_auto_room = 0.5f;
        }
    }

    /// <summary>
    ///  自动使用技能
    /// </summary>
    void AutoSkill()
    {
        //角色没有目标 打开房间
        TryAutoRoom();
        // Decisions are throttled: each call during the wait only counts down, and one decision is
        // made every 0.3 s.
        if (skilltime > 0)
        {
            skilltime -= Time.fixedDeltaTime;
            return;
        }
        skilltime = 0.3f;

        // A manual request queued in PlayerWantUse overrides the automatic choice and is consumed,
        // so it runs once.
        if (UnitySingleton<DataManager>.Instance.PlayerWantUse > 0)
        {
            RandomSkillID = (uint)UnitySingleton<DataManager>.Instance.PlayerWantUse;
            UnitySingleton<DataManager>.Instance.PlayerWantUse = 0;
        }

        // A skill already chosen but not yet cast is retried before any new draw.
        if (RandomSkillID != 0)
        {
            WantUseRandomSkill();
            return;
        }

        // A transformed model (GraphicsID above 0) draws from hotkeys 1 to 6; otherwise it draws
        // from DataManager's auto-use list.
        if (GraphicsID > 0)
        {
            _autoNormalTransfiguration();
        }
        else
        {
            _autoNormal();
        }
    }

    void WantUseRandomSkill()
    {
        int nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV((int)RandomSkillID);
        // SkillCanUse checks only level, level info and MP. When it fails, the HotKey[0] skill is
        // cast instead.
        if (SkillCanUse(RandomSkillID, nLV))
        {
            UseSkill((int)RandomSkillID, nLV);
            return;
        }

        int nID = 0;
        nID = (int)HotKey[0];

        nLV = UnitySingleton<DataManager>.Instance.GetMainSkillLV(nID);

        UseSkill(nID, nLV);
        return;
    }

    bool SkillCanUse(uint sID, int sLv)
    {
        // A level of 0 (not learned) or missing level info counts as unusable; EP and cooldown are
        // not checked here.
        if (sLv > 0)
        {
            Skill_Lv slv = UnitySingleton<DataManager>.Instance.GetSkillLVInfo((int)sID, sLv);

            if (slv != null)
            {
                if (wMp >= slv.sConst.constMP.MValue)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the remaining cooldown in seconds; the server time and cooldown values are in
    /// milliseconds.
    /// </summary>
    public float GetSkillLastCD(int sID)
    {
        SkillInfo skill = UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(sID);
        if (skill == null)
        {
            // An unknown skill counts as ready (0) and logs only when error logging is on.
            if (LOG.LogError)
                Debug.LogError("No skill In ID" + sID);
            return 0.0f;
        }
        // A SkillLastTime of 0 means the skill was never cast, so it counts as ready.
        if (skill.SkillLastTime == 0)
        {
            return 0.0f;
        }
        float pass = Global.ServerTime - skill.SkillLastTime;
        ulong cd_time = 0;
        // The main player in auto-fight uses the separate automatic cooldown when it is set.
        if (isMain && bAutoFight && skill.SkillAutoCoolDownTime > 0)
        {
            cd_time = skill.SkillAutoCoolDownTime;
        }
        else
        {
            cd_time = (ulong)skill.SkillCoolDownTime;
        }
        if (pass >= cd_time)
        {
            return 0.0f;
        }
        // For example, cd_time 5000 and pass 1200 give (5000-1200)/1000 = 3.8 seconds.
        return (cd_time - pass) / 1000f;
    }

    public void SetAutoFight(bool bauto, bool bTempStop = false)
    {
        // Movement stops locally and is reported to the server before the mode changes.
        StopMove();
        SendStopMove();//移动方案更改，通知移动结束

        // A temporary stop that turns an active auto-fight off sets the pause flag, which
        // UpdateAutoFightTemp uses to resume. Any non-temporary call clears the flag.
        if (bTempStop == true)
        {
            if (bAutoFight == true && bauto == false)
            {
                SetAutoFightTemp(true);
            }
        }
        else
        {
            SetAutoFightTemp(false);
        }
        bAutoFight = bauto;
        UIBottomRight.bSetAutoFight = true;
        // Any queued manual skill is dropped on every mode change.
        UnitySingleton<DataManager>.Instance.PlayerWantUse = 0;
        CheckWillStopSKill();

        // While paused temporarily, the UI keeps showing auto-fight as on.
        if (bAutoFightTemp)
        {
            UnitySingleton<UIManager>.Instance.ShowAutoFight(true);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowAutoFight(bauto);
        }
    }

    /// <summary>
    /// Turns auto-fight off without stopping movement, changing the pause flag or updating the
    /// auto-fight display.
    /// </summary>
    public void StopAutoFIghtOffLine()
    {
        bAutoFight = false;
        UIBottomRight.bSetAutoFight = true;
        UnitySingleton<DataManager>.Instance.PlayerWantUse = 0;
    }

    /// <summary>
    /// 设置自动战斗延时
    /// </summary>
    public void SetAutoFightTempTime()
    {
        temp_auto_fight_time = 0;
    }
    /// <summary>
    /// The delay counter restarts on every call, but the UI flag is raised only when the pause
    /// state actually changes.
    /// </summary>
    public void SetAutoFightTemp(bool bStopTemp)
    {
        SetAutoFightTempTime();

        if (bStopTemp != bAutoFightTemp)
        {
            UIBottomRight.bSetAutoFight = true;
        }
        bAutoFightTemp = bStopTemp;
    }

    void UpdateAutoFightTemp()
    {

        // Auto-fight resumes once all these conditions have held for more than 2 s of fixed steps;
        // a tick where they fail does not reset the counter.
        if (
            bAutoFight == false &&
            bAutoMove == false &&
            bAutoFightTemp == true &&
            RState != RoleState.STATE_GUAGE &&
            RState != RoleState.STATE_NEWGUAGE)
        {
            temp_auto_fight_time += Time.fixedDeltaTime;

            // With a 0.02 s step, this takes about 101 qualifying calls.
            if (temp_auto_fight_time > 2)
            {
                SetAutoFight(true, false);
                bAutoFightTemp = false;
            }
        }
    }

    #endregion

#region SkillPro

    /// <summary>
    /// 反序列化角色技能属性
    /// </summary>
    /// <param name="data">byte[]数据</param>
    public void DeserializeRoleTalentPro(byte[] data)
    {
        // The packet holds a count, then SkillID and CDDown pairs, then a float and an int for the
        // reductions that apply to all skills. A repeated SkillID overwrites the earlier entry.
        BinarySerializer reader = new BinarySerializer(data);
        int Count = reader.ReadInt();
        dicTalentSkillPro.Clear();
        for (int i = 0; i < Count; ++i)
        {
            TalentSkillProInfo talentPro = new TalentSkillProInfo();
            talentPro.SkillID = reader.ReadInt();
            talentPro.CDDown = reader.ReadInt();
            dicTalentSkillPro[talentPro.SkillID] = talentPro;
        }
        fAllSkillCDProReduce = reader.ReadFloat();
        nAllSkillCDValReduce = reader.ReadInt();
        // DataManager recomputes main skill data only after the whole packet has been read.
        UnitySingleton<DataManager>.Instance.UpdateAllMainSkillByRoleTalent();
    }
    /// <summary>
    /// 改变技能CD
    /// </summary>
    /// <param name="sID">技能ID</param>
    /// <param name="CDN">改变的CD</param>
    public void ChangeRoleTalentPro(int sID, int CDN)
    {
        // Inserts or updates one skill's cooldown reduction; unlike DeserializeRoleTalentPro, it
        // does not ask DataManager to recompute.
        if (dicTalentSkillPro.ContainsKey(sID))
        {
            dicTalentSkillPro[sID].CDDown = CDN;
        }
        else
        {
            TalentSkillProInfo Pro = new TalentSkillProInfo();
            Pro.SkillID = sID;
            Pro.CDDown = CDN;
            dicTalentSkillPro[Pro.SkillID] = Pro;
        }
    }

    /// <summary>
    /// 清空技能属性
    /// </summary>
    public void ClearAllRoleTalentPro()
    {
        dicTalentSkillPro.Clear();
    }

    /// <summary>
    /// 获取角色特定技能属性信息 通过技能ID
    /// </summary>
    /// <param name="sID">技能ID</param>
    /// <returns>技能属性综合</returns>
    public TalentSkillProInfo GetRoleTalentProInfo(int sID)
    {
        // Returns null when the skill has no talent entry.
        if (dicTalentSkillPro.ContainsKey(sID))
        {
            return dicTalentSkillPro[sID];
        }
        return null;
    }

    /// <summary>
    ///  更新装备附魔 技能ID および エフェクトに対して
    /// </summary>
    /// <param name="equipPos">装备位置</param>
    /// <param name="delEquip">是否脱下</param>
    /// <param name="bDel"></param>
    public void UpdateEquipEnchantSkill(EQUIP_POS equipPos, Goods delEquip = null, bool bDel = false)
    {
        Goods equip = GetEquipment(equipPos);
        // On removal the caller passes the removed item, because the slot lookup may no longer
        // return it.
        if (bDel) equip = delEquip;
        if (equip == null)
        {
            return;
        }

        int skillid = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_ECAT_SKILL_ID);
        SkillPro skillPro = SkillPro.None;
        int value = 0;
        // Scans the addon properties from SKILL_HURT up to, but not including, EFFECT and keeps
        // the first non-zero one. If all are zero, skillPro ends as the last property scanned and
        // value is 0. The cast relies on SkillPro sharing these numeric values.
        for (EGOODS_ADDON_PRO i = EGOODS_ADDON_PRO.EGAP_ECAT_SKILL_HURT; i < EGOODS_ADDON_PRO.EGAP_ECAT_EFFECT; ++i)
        {
            skillPro = (SkillPro)i;
            value = equip.GetAddValue(i);
            if (value != 0) break;
        }

        EGOODS_ADDON_PRO effPro = EGOODS_ADDON_PRO.EGAP_ECAT_EFFECT;
        int effectID = equip.GetAddValue(effPro);

        // oldValue is the change applied to the total: new minus stored when re-equipping, minus
        // value on removal, and value on the first fill. For example, a stored 30 replaced by 50
        // gives +20.
        int oldValue = 0;
        Equip_SkillProInfo itemEquipPro = null;
        if (equip_SkillPro.ContainsKey(equipPos))
        {
            if (!bDel)
            {
                oldValue = value - equip_SkillPro[equipPos].value;

                equip_SkillPro[equipPos].SkillID = skillid;
                equip_SkillPro[equipPos].skillPro = skillPro;
                equip_SkillPro[equipPos].value = value;
            }
            else
            {
                oldValue = -value;
                equip_SkillPro[equipPos].SkillID = 0;
                equip_SkillPro[equipPos].skillPro = SkillPro.None;
                equip_SkillPro[equipPos].value = 0;
            }
        }
        else
        {
            itemEquipPro = new Equip_SkillProInfo();
            itemEquipPro.SkillID = skillid;
            itemEquipPro.skillPro = skillPro;
            itemEquipPro.value = oldValue = value;
            equip_SkillPro.Add(equipPos, itemEquipPro);
        }

        // The change is added to an existing skill and property pair; a new pair starts from the
        // raw value.
        Dictionary<SkillPro, int> proValue;
        if (skillProValue.ContainsKey(skillid))
        {
            if (skillProValue[skillid].ContainsKey(skillPro))
            {
                skillProValue[skillid][skillPro] += oldValue;
            }
            else
            {
                skillProValue[skillid].Add(skillPro, value);
            }
        }
        else
        {
            proValue = new Dictionary<SkillPro, int>();
            proValue.Add(skillPro, value);
            skillProValue.Add(skillid, proValue);
        }

        UpdateSkillEffect(equipPos, skillid, effectID, bDel);

        // Only the main player makes DataManager recompute its skills.
        if (isMain)
            UnitySingleton<DataManager>.Instance.UpdateAllMainSkillInfo();
    }

    /// <summary>
    /// 技能效果に対して修正処理
    /// </summary>
    /// <param name="equipPos">装备位置</param>
    /// <param name="skillID">技能ID</param>
    /// <param name="effectID">技能效果ID</param>
    /// <param name="bDel">是否脱下</param>
    public void UpdateSkillEffect(EQUIP_POS equipPos, int skillID, int effectID, bool bDel = false)
    {
        Equip_SkillEffect itemEquipEffect;
        // An existing slot entry is updated and then removed on takeoff; a new entry is added only
        // when equipping.
        if (equipSkillEffect.ContainsKey(equipPos))
        {
            equipSkillEffect[equipPos].SkillID = skillID;
            equipSkillEffect[equipPos].effectID = effectID;
            if (bDel)
            {
                equipSkillEffect.Remove(equipPos);
            }
        }
        else
        {
            if (!bDel)
            {
                itemEquipEffect = new Equip_SkillEffect();
                itemEquipEffect.SkillID = skillID;
                itemEquipEffect.effectID = effectID;
                equipSkillEffect.Add(equipPos, itemEquipEffect);
            }
        }

        // skillEffectValue is rebuilt from every slot. When two slots share a skill ID, the one
        // enumerated last wins.
        skillEffectValue.Clear();
        foreach (EQUIP_POS eqPos in equipSkillEffect.Keys)
        {
            if (skillEffectValue.ContainsKey(equipSkillEffect[eqPos].SkillID))
            {
                skillEffectValue[equipSkillEffect[eqPos].SkillID] = equipSkillEffect[eqPos].effectID;
            }
            else
            {
                skillEffectValue.Add(equipSkillEffect[eqPos].SkillID, equipSkillEffect[eqPos].effectID);
            }
        }
    }

    /// <summary>
    /// 获取技能效果附魔属性
    /// </summary>
    /// <param name="skillID">技能ID</param>
    /// <returns>技能基本数据</returns>
    public SkillProInfo GetSkillPro(int skillID)
    {
        // Always returns a new object; any property with no stored value keeps its default.
        SkillProInfo skillInfo = new SkillProInfo();
        if (skillProValue.ContainsKey(skillID))
        {
            if (skillProValue[skillID].ContainsKey(SkillPro.Hurt))
            {
                skillInfo.HurtValue = skillProValue[skillID][SkillPro.Hurt];
            }

            if (skillProValue[skillID].ContainsKey(SkillPro.MP))
            {
                skillInfo.MPValue = skillProValue[skillID][SkillPro.MP];
            }

            if (skillProValue[skillID].ContainsKey(SkillPro.MPProp))
            {
                skillInfo.MPprop = skillProValue[skillID][SkillPro.MPProp];
            }

            if (skillProValue[skillID].ContainsKey(SkillPro.CD))
            {
                skillInfo.CDTime = skillProValue[skillID][SkillPro.CD];
            }

            if (skillProValue[skillID].ContainsKey(SkillPro.HURTPROP))
            {
                skillInfo.HurtProp = skillProValue[skillID][SkillPro.HURTPROP];
            }
        }

        if (skillEffectValue.ContainsKey(skillID))
        {
            skillInfo.playSkillID = skillEffectValue[skillID];
        }
        return skillInfo;
    }

#endregion

#region SaveDead

    /// <summary>
    /// 圣人模式
    /// </summary>
    /// <returns></returns>
    public Equipment GetCurEquip()
    {
        // For the main player, builds a snapshot from worn items, indexed by EquipType. Items with
        // no GoodsData are skipped; other players return EquipQuick.
        if (isMain)
        {
            Equipment savedeadequip = new Equipment();
            foreach (Goods equip in PlayerEquipment.Values)
            {
                GoodsData equipInfo = UnitySingleton<GoodsManager>.Instance.GetGoods(equip.OrgName);
                if (equipInfo != null)
                {
                    int equip_type = equipInfo.EquipType;
                    savedeadequip.CharQuipLevel[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
                    savedeadequip.CharEuipID[equip_type] = equipInfo.GoodIndex;
                    savedeadequip.InlayHoleNum[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE);
                    savedeadequip.InlayHole1[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_1);
                    savedeadequip.InlayHole2[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_2);
                    savedeadequip.InlayHole3[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_3);
                    savedeadequip.InlayHole4[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_4);
                    savedeadequip.InlayHole5[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_5);
                    savedeadequip.InlayHole6[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_6);
                    savedeadequip.SuitID[equip_type] = equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID);

                }
            }
            return savedeadequip;
        }
        else
        {
            return EquipQuick;
        }
    }
#endregion

    protected override void Update()
    {
        base.Update();



    }

    void UpdateRay()
    {

        if (IsMain)
        { 
        }

    }

    /// <summary>
    /// 技能区域进去后发动技能的逻辑
    /// </summary>
    void UpdateSkillMove()
    {
        // Checked every 0.1 s of frame time while a skill approach is active. It stops if the
        // target is gone or dead.
        if (bSkillMove)
        {
            if (skillMovejudge <= 0)
            {
                skillMovejudge = 0.1f;
                if (null == SkillTarget || !SkillTarget.IsAlive)
                {
                    bSkillMove = false;
                    StopAutoMove();
                    return;
                }

                Vector3 v1 = SkillTarget.transform.localPosition;
                Vector3 v2 = transform.localPosition;

                // Arriving means being within CurSkillUseRange of the target or within 0.05 of
                // SkillTargetPos.
                if (Vector3.Distance(v1, v2) <= CurSkillUseRange || Vector3.Distance(transform.localPosition, SkillTargetPos) <= 0.05f)
                {
                    StopAutoMove();
                    bSkillMove = false;
                    // Unless SkillAutoPlay is set, the wanted skill is cast at its learned level.
                    // A wanted ID of 0 just drops the target.
                    if (SkillAutoPlay == false)
                    {
                        if (CurWantSkillID == 0)
                        {
                            bSkillMove = false;
                            SkillTarget = null;
                            return;
                        }
                        if (UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(CurWantSkillID) != null)
                        {
                            UseSkill(CurWantSkillID, UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(CurWantSkillID).SkillLv);
                        }
                    }
                }
            }
            else
            {
                skillMovejudge -= Time.deltaTime;
            }
        }

    }

    public void CreateModel(bool isReset)
    {
        if (isReset)
        {
            // The flag is set before the normal creation path runs.
            NeedCreateModelAfterRide = true;

        }
        CreateModel();
    }

    public void SetModelInManager(bool bShow)
    {
        ShowInManager = bShow;
    }

    public override void CreateModel()
    {
        // For the main player, a pending reset destroys the current model before the creation
        // checks.
        if (NeedResetModel && IsMain)
        {
            NeedResetModel = false;
            DestroyMainModel();
        }

        if (UnitySingleton<PlayerManager>.Instance.CanCreateHeadUI)
        {
            // A main player that already has a Normal model is left as it is.
            if (isMain && IsModelState(ModelState.Normal))
            {
                return;
            }

            // A head UI is created only while fewer than 50 are shown.
            if (!HasHeadUI && UnitySingleton<PlayerManager>.Instance.headShowNum < 50)
            {
                CreateHeadUI();
                SetNameShow(RState != RoleState.STATE_RIDEBUILDING);
                SetProtectCarState();
            }
            Create_Model();
        }
        else
        {
            if (isMain && IsModelState(ModelState.Normal))
            {
                return;
            }

            // When head UIs are not allowed, the player is put on the HidePlayer layer. A model is
            // created only if a head UI already exists.
            this.gameObject.layer = LayerMask.NameToLayer("HidePlayer");
            if (HasHeadUI)
            {
                Create_Model();
            }
            else
            {
                HasHeadUI = false;
            }
        }
    }

    /// <summary>
    /// 在创建完模型之后调用的方法
    /// </summary>
    public override void AfterModelCreaete()
    {
        // Unity's overloaded equality makes this true for a destroyed object, so the callback ends
        // early.
        if (this == null)
            return;

        if (objMainModel != null)
        {
            // Only the main player casts shadows; no player model receives them.
            SkinnedMeshRenderer mc = objMainModel.GetComponent<SkinnedMeshRenderer>();
            if (mc != null)
            {
                if (!IsMain)
                {
                    mc.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
                else
                {
                    mc.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
                mc.receiveShadows = false;
            }
        }

        transform.localRotation = new Quaternion(0, 180, 0, 0);

        //刷新显示 因为头顶还没创建出来

        ReShowEffect();

        // An HP of 1 or more plays the default pose as alive; otherwise the death handling runs.
        if (wHp >= 1)
        {
            PlayDefault(true);
            SetIsAlive(true);
        }
        else
        {
            OnDeath();
        }
		if(!IsMain)
		{
			SetActive(true);
		}

        gameObject.layer = LayerMask.NameToLayer("Player");

        // Transformed models (GraphicsID above 0) get no weapon or wings.
        if (GraphicsID > 0)
        {
        }
        else
        {
            CreateWeapon();

            CreateWings();
        }
        // On the create-player screen, action 1299 is played directly or through a coroutine when
        // NeedCreateAction is set; the choose-player screen always plays it directly.
        if (Global.MainCreateType == CreateType.CreatePlayer)
        {
            if (Global.NeedCreateAction)
            {
                UnitySingleton<App>.Instance.StartCoroutine(PlayCreateAction());
            }
            else
            {               
                PlayAction(1299, true);
            }
        }
        else if (Global.MainCreateType == CreateType.ChoosePlayer)
        {
            PlayAction(1299, true);
        }
        CheckShadowShow();
        base.AfterModelCreaete();
        ReloadDevilSealedEffect();
    }




    void Create_Model()
    {
        // A model that is being created or already exists is not created again.
        if (IsModelState(ModelState.Creating) || IsModelState(ModelState.Normal))
            return;
        // Special players, the create screen and players PlayerManager chooses to show get a
        // model. A non-special player is counted into CurShowNum once.
        if (specialType != 0 || Global.MainCreateType == CreateType.CreatePlayer || UnitySingleton<PlayerManager>.Instance.NeedShow(ID))
        {
            if (!ShowInManager && specialType == 0)
            {
                ShowInManager = true;
                UnitySingleton<PlayerManager>.Instance.CurShowNum++;
            }
            base.CreateModel();
        }
        else
        {
            // A hidden player goes to the HidePlayer layer, loses its pet and returns to
            // ModelState.None.
            this.gameObject.layer = LayerMask.NameToLayer("HidePlayer");
            UnitySingleton<PetManager>.Instance.DelPet(petShowData.PetID);
            SetModelState(ModelState.None);
        }
    }

    public void CheckShadowShow(Transform tranBind = null)
    {        
        // Quality 0 removes an existing shadow from other players and creates one for the main
        // player. Quality 1 creates one for everyone. Quality 2 creates one for others and removes
        // the main player's. Any other value does nothing.
        switch (LocalSetting.SysSetting.ShadowQuality)
        {
            case 0:              
                if (!isMain && objShadow != null) //已经创建出来
                {
                    BackShadow();
                }
                else if (IsMain)
                {
                    _CreateRoleShadow(tranBind);
                }
                break;
            case 1:
                //全部显示 不需要处理

                _CreateRoleShadow(tranBind);
                break;
            case 2:
                if (!isMain)
                {
                    _CreateRoleShadow(tranBind);
                }
                else
                {
                    BackShadow();
                }
                break;
        }
    }
}
