/*
 * Keeps a table of effect definitions by ID, and tracks every effect it starts under an increasing
 * integer handle. The public play helpers quality-check the role where there is one, then start a
 * coroutine. The coroutine resolves the ID to a name, waits until a pool with that name exists and
 * takes an instance from it. It then configures the instance and registers it through _PlayEffect.
 * Delayed effects stay inactive in delayList until FixedUpdate counts their time down and starts
 * them, so Init and LoadEffectEnd must both run before anything plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EffectManager : UnitySingleton<EffectManager>,IManager
{
	/// <summary>
	/// Live effects keyed by the handle returned from _PlayEffect; entries stay until
	/// DestroyEffectInIndex or RemoveAll removes them.
	/// </summary>
	Dictionary<int, Effect> curPlayEffect = null;
	/// <summary>
	/// Stays null until LoadEffectEnd runs, so every ID lookup needs the config loaded first.
	/// </summary>
	Dictionary<int, EffectInfo> effectDatas = null;
	List<DelayEffectList> delayList = null;
	/// <summary>
	/// Next handle to hand out; it starts at 1 and is only ever incremented, so handles are not
	/// reused within a session.
	/// </summary>
	int effectIndex = 1;
	/// <summary>
	/// Gates FixedUpdate, because delayList is null until Init creates it.
	/// </summary>
	bool bInit = false;
	public EffectManager()
	{
	}
	/// <summary>
	/// Does not create effectDatas; that table comes only from LoadEffectEnd.
	/// </summary>
	public bool Init()//用来初始化特效库
	{
		bInit = true;
		effectIndex = 1;
		curPlayEffect = new Dictionary<int, Effect>();
		delayList = new List<DelayEffectList>();
		return true;
	}
	public int GetCurEffectNum()
	{
		// A delayed effect is a key in curPlayEffect and also an entry in delayList, so it adds to
		// both terms.
		return curPlayEffect.Count + delayList.Count;
	}
    public void Loop()
    {

    }

	/// <summary>
	/// Only curPlayEffect is cleared; leftover delayList entries are later dropped by FixedUpdate
	/// because their keys are gone.
	/// </summary>
	public void RemoveAll()//移除所有特效
	{
		IDictionaryEnumerator enu = curPlayEffect.GetEnumerator();
		while (enu.MoveNext())
		{
			(enu.Value as Effect).DestroyEffect();
		}
		curPlayEffect.Clear();
	}
    public bool EffectIsNull(int eindex)
    {
        // Returns true while the handle is still registered, whatever the method name suggests.
        if (curPlayEffect.ContainsKey(eindex))
        {
            return true;
        } 
        return false;
    }
	public void DestroyEffectInIndex(int eindex)
	{
        try
        {
            if (curPlayEffect.ContainsKey(eindex))
            {
                // A null entry is still removed, so the handle is released even when there is
                // nothing to destroy.
                if (null != curPlayEffect[eindex])
                {
                    curPlayEffect[eindex].DestroyEffect();
                }
                curPlayEffect.Remove(eindex);
            }
        }catch(System.Exception _e)
        {
            // Exceptions are swallowed either way; the flag decides only whether they are logged.
            if (LOG.LogError)
            {
                Debug.LogException(_e);
            }
        }
	}

	/// <summary>
	/// Rebuilds the table from scratch on each call. When IDs repeat, the first entry wins and
	/// later ones are logged and skipped.
	/// </summary>
	public void LoadEffectEnd(Object text)
	{
		EffectConfig ec = text as EffectConfig;
		effectDatas = new Dictionary<int, EffectInfo>();
		for (int i = 0; i < ec.effectinfo.Count; i++)
		{
			if (effectDatas.ContainsKey(ec.effectinfo[i].ID))
			{
				if (LOG.LogError)
				{
					Debug.LogError("Effect have same ID ：" + ec.effectinfo[i].ID);
				}
				continue;
			}
			effectDatas[ec.effectinfo[i].ID] = ec.effectinfo[i];
		}
	}

	public float GetEffectDefalutTime(int effectID)
	{
		if(effectDatas.ContainsKey(effectID))
		{
			return effectDatas[effectID].DefalutPlayTime;
		}
		else
		{
			// Unknown IDs fall back to a one-second play time.
			return 1.0f;
		}

	}

	public string GetEffectNameByID(int ID)
	{
 		// An empty name is the not-found signal that every PlayerEffect overload checks before
 		// touching the pool.
 		string name = string.Empty;
		if (effectDatas.ContainsKey(ID))
		{
			return effectDatas[ID].Name;
		}
		return name;
	}




	//从对象池里获取特效	
	public Effect GetEffects(string name)//得到一个可播放的effect
	{
		// Returns null when no pool exists under that name. Otherwise it takes an instance and
		// detaches it from any parent before getting its Effect component.
		Pool temp_pool = UnitySingleton<PoolManager>.Instance.GetPool(name);
		if (null == temp_pool)
		{
			return null;
		}

		GameObject obj = temp_pool.GetObject();

		obj.transform.parent = null;

		Effect eff = Helper.TryGetComponent<Effect>(obj);


		return eff;
	}

	int _PlayEffect(Effect obj, float DelayTime)
	{
		// Registers the effect before starting it, so the handle exists even while the effect
		// waits in delayList.
		curPlayEffect[effectIndex] = obj;
		if (DelayTime > 0)
		{
			// Kept inactive until FixedUpdate reaches zero on its countdown and calls goStart.
			obj.gameObject.SetActive(false);
			DelayEffectList del = new DelayEffectList();
			del.index = effectIndex;
			del.delayTime = DelayTime;
			delayList.Add(del);
		}
		else
		{
			obj.goStart();
		}
		// Post-increment returns the handle that callers already gave to SetEffect*, provided
		// nothing yielded in between.
		return effectIndex++;
	}

	//某点位置播放特效
	public IEnumerator PlayerEffect(int effectID, Vector3 Point, float lastT, bool loop, Quaternion quat, int soundID, float DelayTime, float fScale, bool bScriptEffect=false, Transform tranPoint=null, int useType = 0, byte haveBB = 0, Transform tranBIllTarget = null)
	{
		string effectName = GetEffectNameByID(effectID);
		if (effectName.Equals(string.Empty))
		{
			if (LOG.LogError)
			{
				Debug.LogError("no Effect in ID: " + effectID);
			}
			yield break;
		}
		if (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			// The pool is named after the effect for both arguments. Creation may finish later,
			// which is why the wait loop below polls once per frame.
			UnitySingleton<PoolManager>.Instance.CreatePool(effectName, effectName, AssetType.GameEffect, 2, true);
			yield return 1;
		}
		while (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			yield return 1;
		}
        // Checked after the pool wait, so a script effect is dropped if scripting has stopped
        // while the pool was loading.
        if (!MyScriptController.startScript) 
        {
            if (bScriptEffect)
            {
                yield break;
            }
        }
		Effect effec = GetEffects(effectName);
		if (effec == null || effec.transform == null)
		{
			yield break;
		}
        if(haveBB == 1)
        {
            effec.AddBillBoard(tranBIllTarget);
        }

		// This yield comes before effectIndex is read. The handle passed to SetEffectPointData
		// therefore matches the one _PlayEffect returns, because no yield separates the two.
		yield return 1;
		effec.SetEffectPointData(effectID, Point, effectIndex, lastT, loop, tranPoint);

        if(bScriptEffect)
        {
            // Script effects are parented under App.scriptEffect, so their rotation and scale
            // below are relative to that transform.
            effec.transform.parent = App.scriptEffect.transform;
        }
		effec.transform.localRotation = quat;
		effec.transform.localScale = Vector3.one * fScale;
		UnitySingleton<SoundManager>.Instance.PlaySoundForce(soundID, false);

		// The extra 0.01 s means that even a zero delay goes through delayList. For example,
		// PlaySimplePoint passes 0, which gives 0.01, so the effect starts on a later FixedUpdate
		// instead of at once.
		int eID = _PlayEffect(effec, DelayTime + 0.01f);
		if(eID == -1)
		{
			yield break;
		}
		// Only type 1 records the handle, in UIManager.walkEffectIndex; the other values leave it
		// only in curPlayEffect.
		switch (useType)//1，走路特效，2，点击场景创建的地点特效, 3，buff特效
		{
            case 1:
                {
                    UnitySingleton<UIManager>.Instance.walkEffectIndex = eID;
                }
                break;
		}
	}

    public void PlaySimplePoint(int EffectID, Vector3 Point, float lastT, bool loop, bool scriptEffect)
    {
        StartCoroutine(PlayerEffect(EffectID, Point, lastT, loop, Quaternion.identity, 0, 0.0f, 1.0f, scriptEffect, null));
    }
    public void PlaySimplePoint(int EffectID, Vector3 Point, float lastT, bool loop = false)
    {
        StartCoroutine(PlayerEffect(EffectID, Point, lastT, loop, Quaternion.identity, 0, 0.0f, 1.0f, false, null));
    }

    public void PlaySimplePoint(int EffectID, Vector3 Point, Vector3 rotation, float lastT, bool loop)
    {
        // The rotation vector is a forward direction turned into a quaternion by LookRotation, not
        // a set of Euler angles.
        StartCoroutine(PlayerEffect(EffectID, Point, lastT, loop, Quaternion.LookRotation(rotation), 0, 0.0f, 1.0f, false, null));
    }
    public void PlaySimplePoint(int EffectID, Vector3 Point, float lastT, bool loop, int useType)
    {
        StartCoroutine(PlayerEffect(EffectID, Point, lastT, loop, Quaternion.identity, 0, 0.0f, 1.0f, false, null, useType));
    }
    public void PlaySimplePoint(int EffectID, Vector3 Point, float lastT, bool loop, float fScale)
    {
        StartCoroutine(PlayerEffect(EffectID, Point, lastT, loop, Quaternion.identity, 0, 0.0f, fScale, false, null));
    }
    public void PlaySimplePoint(int EffectID, Vector3 Point, Vector3 rotation, float lastT, bool loop, float fScale)
    {
        StartCoroutine(PlayerEffect(EffectID, Point, lastT, loop, Quaternion.LookRotation(rotation), 0, 0.0f, fScale, false, null));
    }

    //某方向播放特效
    public IEnumerator PlayerEffect(int effectID, Transform myPos, Vector3 dirction, float fLastTime, bool loop, float fspeed, float distance, Quaternion quat, int soundID, float DelayTime, float fScale, byte haveBB = 0, Transform tranBIllTarget = null)
	{
		string effectName = GetEffectNameByID(effectID);
		if (effectName.Equals(string.Empty))
		{
			if (LOG.LogError)
			{
				Debug.LogError("no Effect in ID: " + effectID);
			}
			yield break;
		}
		if (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			UnitySingleton<PoolManager>.Instance.CreatePool(effectName, effectName, AssetType.GameEffect, 2, true);
			yield return 1;
		}
		while (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			yield return 1;
		}


		// Unlike the point overload, this one has no null check, no extra frame yield, and no 0.01
		// s padding on DelayTime; a zero delay calls goStart immediately.
		Effect effec = GetEffects(effectName);	
        if(haveBB == 1)
        {
            effec.AddBillBoard(tranBIllTarget);
        }		

		effec.SetEffectData(effectID, myPos, dirction, effectIndex, fLastTime, loop, fspeed, distance);
		effec.transform.localRotation = quat;
		effec.transform.localScale = Vector3.one * fScale;
		UnitySingleton<SoundManager>.Instance.PlaySoundForce(soundID, false);
		_PlayEffect(effec, DelayTime);
		
	}
	public void PlayerSimpleDirction(int effectID, Transform myPos, Vector3 dirction, float fLastTime, bool loop, float fspeed, float distance)
	{
		StartCoroutine(PlayerEffect(effectID, myPos, dirction, fLastTime, loop, fspeed, distance, Quaternion.identity, 0, 0.0f, 1.0f));
	}
	public void PlayerSimpleDirction(int effectID, Transform myPos, Vector3 dirction, float fLastTime, bool loop, float fspeed, float distance, float fScale)
	{
		StartCoroutine(PlayerEffect(effectID, myPos, dirction, fLastTime, loop, fspeed, distance, Quaternion.identity, 0, 0.0f, fScale));
	}

	//在某人身上播放特效
	public IEnumerator PlayerEffect(int effectID, Transform myPos,float LastT, bool loop, Quaternion quat, int soundID, float DelayTime, Role rol, int useType, int buffID, float fScale, byte haveBB = 0, Transform tranBIllTarget = null)
	{
		// Checked before any pool work, because a role's bind point can be missing.
		if (myPos == null)
		{
			yield break;
		}
		string effectName = GetEffectNameByID(effectID);
		if (effectName.Equals(string.Empty))
		{
			if (LOG.LogError)
			{
				Debug.LogError("no Effect in ID: " + effectID);
			}
			yield break;
		}
		if (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			UnitySingleton<PoolManager>.Instance.CreatePool(effectName, effectName, AssetType.GameEffect, 2, true);
			yield return 1;
		}
		while (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			yield return 1;
		}


        Effect eff = GetEffects(effectName);
        if (haveBB == 1)
        {
            eff.AddBillBoard(tranBIllTarget);
        }
		// Here effectIndex is read with no yield before _PlayEffect, so the handle stored by the
		// effect and the returned eID agree.
		eff.SetEffectData(effectID, myPos, effectIndex, LastT, loop);
		// The quat argument sets the local rotation for effects bound to a role.
		eff.transform.localRotation = quat;
		eff.transform.localScale = Vector3.one * fScale;
		UnitySingleton<SoundManager>.Instance.PlaySoundForce(soundID, false);

		int eID = _PlayEffect(eff, DelayTime);
		if (eID == -1)
		{
			yield break;
		}

		// Most cases add the handle to the role's effect list. Case 2 gives it to UIManager only,
		// and case 3 stores it per buffID without adding it to that list. Cases 7 and 8 also write
		// it to a Building, but only when the role is one. Unlisted values leave the handle only
		// in curPlayEffect.
		switch (useType)//1，普通特效(走路特效，大部分)，2，技能效果特效（脚下法阵），3，buff特效，4，技能飞行效果，5，集气特效，6，骑乘特效，7，攻击型建筑的攻击特效，8，建筑未满雇员特效，9，间歇buff
		{
			case 1:
                {
                    rol.AddToEffectList(eID);
                }
				break;
			case 2:
                {
                    UnitySingleton<UIManager>.Instance.SetSelectEffect(eID);
                }
				break;
			case 3:
                {
                    rol.AddBuffEffectIndex(buffID, eID);
                }
				break;
			case 4:
				{
                    rol.AddToEffectList(eID);
					rol.SustainedIDEffectIndex.Add(eID);
				}
				break;
			case 5:
                {
                    rol.AddToEffectList(eID);
                    rol.gatherEffectIndex = eID;
                }
				break;
			case 6:
                {
                    rol.AddToEffectList(eID);
                    rol.RideZHEffectIndex = eID;
                }
				break;
            case 7:
                {
                    rol.AddToEffectList(eID);
                    if (rol is Building)
                    {
                        ((Building)rol).SetAttackEffect(eID);
                    }
                }
                break;
            case 8:
                {
                    rol.AddToEffectList(eID);
                    if (rol is Building)
                    {
                        ((Building)rol).noFullEffectIndex = eID;
                    }
                }
                break;
            case 9:
                {
                    rol.AddToEffectList(eID);
                }
                break;
		}
	}

    public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, float delaytime, int buffID)
    {
        StartCoroutine(_PlaySimpleOnRoleDelay(effectID, rol, bindPos, LastT, loop, useType, delaytime, buffID));
    }
    //间隔播放子弹特效会错位。
    IEnumerator _PlaySimpleOnRoleDelay(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, float delaytime, int buffID)
    {
        // The wait happens before the quality check, so the setting and the role's model state are
        // read at play time, not call time. Delays under 0.01 s skip the wait entirely.
        if(delaytime >= 0.01f)
            yield return new WaitForSeconds(delaytime);
        int effectLv = LocalSetting.SysSetting.EffectQuality;
        if (!CanPlayEffect(rol, effectLv))
        {
            // A failed quality check is overridden only for a buff whose data has BaseType 200. A
            // missing buff, or any other base type, cancels the effect.
            if (buffID > 0)
            {
                BuffData bd = UnitySingleton<DataManager>.Instance.GetBuffData(buffID);
                if(bd == null || bd.BaseType != 200)
                {
                    yield break;
                }
            }
            else
            {
                yield break;
            }
            
        }
        // The delay has already elapsed here, so zero is passed as DelayTime.
        StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, buffID, 1f));
    }

    public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, int buffID)
	{
		int effectLv = LocalSetting.SysSetting.EffectQuality;
		if(!CanPlayEffect(rol,effectLv ))
		{
			if(buffID > 0)
			{
				BuffData bd = UnitySingleton<DataManager>.Instance.GetBuffData(buffID);
				if(bd == null || bd.BaseType != 200)
				{
					return;
				}
			}
			else
			{
				return;
			}
			
		}
		StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, buffID, 1.0f));
	}

    public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, int buffID, float fScale)
    {
        int effectLv = LocalSetting.SysSetting.EffectQuality;
        if (!CanPlayEffect(rol, effectLv))
        {
            if (buffID > 0)
            {
                BuffData bd = UnitySingleton<DataManager>.Instance.GetBuffData(buffID);
                if (bd == null || bd.BaseType != 200)
                {
                    return;
                }
            }
            else
            {
                return;
            }

        }
        StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, buffID, fScale));
    }

	public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT = 1f, bool loop = false, int useType = 1)
	{
		int effectLv = LocalSetting.SysSetting.EffectQuality;
		// Type 2 effects bypass the quality check.
		if(useType != 2 && !CanPlayEffect(rol,effectLv ))
		{
			return;
		}
		StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, 0, 1.0f));
	}
    public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, bool display)
    {
        int effectLv = LocalSetting.SysSetting.EffectQuality;
        // Passing display as true forces the effect past the quality check.
        if ( !display && !CanPlayEffect(rol,effectLv ))
        {
            return;
        }
        StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, 0, 1.0f));
    }

	public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, float fScale)
	{
		int effectLv = LocalSetting.SysSetting.EffectQuality;
		if(!CanPlayEffect(rol,effectLv))
			{
				return;
			}

		StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, 0, fScale));
	}

    public void PlaySimpleOnRole(int effectID, Role rol, int bindPos, float LastT, bool loop, int useType, bool display, float fScale, int effectLimit = 99)
    {
        int effectLv = LocalSetting.SysSetting.EffectQuality;
        if (!CanPlayEffect(rol, effectLv, effectLimit))
        {
            return;
        }

        StartCoroutine(PlayerEffect(effectID, rol.GetBindPos(bindPos), LastT, loop, Quaternion.identity, 0, 0.0f, rol, useType, 0, fScale));
    }

    /// <summary>
    /// Returns true only for a non-null role in ModelState.Normal. Example: effectLv 1 with the
    /// default limit 99 passes only for the main role, and effectLv 2 passes for any role. A caller
    /// limit of 1 lets effectLv 1 through for every role.
    /// </summary>
    public bool CanPlayEffect(Role role, int effectLv, int effectLimit = 99)
    {
        if (null == role)
            return false;
        if (role.IsModelState(ModelState.Normal))
        {
            if (effectLimit <= effectLv)
            {
                return true;
            }
            else if (effectLv == 2)
            {
                return true;
            }
            else if(role.isMain && effectLv == 1)
            {
                return true;
            }
        }
        return false;
    }

	//在某人身上播放目标特效
	public IEnumerator PlayerEffect(int effectID, Transform myPos, Transform targetPos, float fLastTime, bool loop, float fspeed, float distance, Quaternion quat, int soundID, float DelayTime, float fScale, int BesizerType, float BesizerDis, byte haveBB = 0, Transform tranBIllTarget = null)
	{
		string effectName = GetEffectNameByID(effectID);
		if (effectName.Equals(string.Empty))
		{
			if (LOG.LogError)
			{
				Debug.LogError("no Effect in ID: " + effectID);
			}
			yield break;
		}
		if (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			UnitySingleton<PoolManager>.Instance.CreatePool(effectName, effectName, AssetType.GameEffect, 2, true);
			yield return 1;
		}
		while (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
		{
			yield return 1;
		}


		Effect effect = GetEffects(effectName);
        if (haveBB == 1)
        {
            effect.AddBillBoard(tranBIllTarget);
        }
		// The Besizer arguments go straight to SetEffectData. The PlaySimpleFollow wrappers always
		// pass 0 and 0.0f for them.
		effect.SetEffectData(effectID, myPos, targetPos, effectIndex, fLastTime, loop, fspeed, distance, BesizerType, BesizerDis);
		effect.transform.localRotation = quat;
		effect.transform.localScale = Vector3.one * fScale;
		UnitySingleton<SoundManager>.Instance.PlaySoundForce(soundID, false);
		_PlayEffect(effect, DelayTime);
	
	}
	public void PlaySimpleFollow(int effectID, Transform myPos, Transform targetPos, float fLastTime, bool loop, float fspeed, float distance)
	{
		StartCoroutine(PlayerEffect(effectID, myPos, targetPos, fLastTime, loop, fspeed, distance, Quaternion.identity, 0, 0.0f, 1.0f, 0, 0.0f));
	}
	public void PlaySimpleFollow(int effectID, Transform myPos, Transform targetPos, float fLastTime, bool loop, float fspeed, float distance, float fScale)
	{
		StartCoroutine(PlayerEffect(effectID, myPos, targetPos, fLastTime, loop, fspeed, distance, Quaternion.identity, 0, 0.0f, fScale, 0, 0.0f));
	}
	public void PlayNormalEffect(Role casterRole, Role bAttackRole, SkillEffectInfo ski)
	{
		// When TargetType is 1, the effect runs from the caster's BindPos toward the attacked
		// role's BindPos. Otherwise it runs from the attacked role to the caster, and both bind
		// points use BindPosOther.
		Transform myPos = ski.TargetType != 1 ? bAttackRole.GetBindPos(ski.BindPosOther) : casterRole.GetBindPos(ski.BindPos);
		Transform targetPos = ski.TargetType != 1 ? casterRole.GetBindPos(ski.BindPosOther) : bAttackRole.GetBindPos(ski.BindPos);
		Quaternion quat = ski.TargetType != 1 ? bAttackRole.transform.rotation : casterRole.transform.rotation;
	}

	void FixedUpdate()
	{
		if (!bInit)
		{
			return;
		}
		// Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, an entry
		// padded to 0.01 s goes to -0.01 on the first tick and starts on the next one.
		if (delayList.Count != 0)
		{
			for (int i = 0; i < delayList.Count; i++)
			{
				if (delayList[i].delayTime <= 0)
				{
					// The handle may have been destroyed or cleared while it waited. In that case
					// the entry is just discarded without starting anything.
					if (curPlayEffect.ContainsKey(delayList[i].index) && curPlayEffect[delayList[i].index] != null)
					{
						curPlayEffect[delayList[i].index].goStart();
					}
					delayList.RemoveAt(i);
				}
				else
				{
					delayList[i].delayTime -= Time.deltaTime;
				}
			}
		}
	}
}
