/*
 * Tracks the monsters in the scene in a Hashtable keyed by server id and answers queries over them
 * for targeting, the minimap, NPC icons and camp checks. CreateMonster builds a pooled object and
 * registers it, while DelMonster and RemoveAll call Death before removal. Init must run first
 * because it creates the table. Queries copy matches into a fresh list, mostly under a lock on the
 * table. Nearest-first orders come from CompareNear, which measures from the main player's
 * position at sort time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MonsterManager : UnitySingleton<MonsterManager>, IManager
{
    private Hashtable Monsters;
    /// <summary>
    /// Id of the last monster found by the name-and-type lookup; only type 3 lookups reuse it, and
    /// ClearOldId resets it to 0, meaning none.
    /// </summary>
    private uint oldID;
    /// <summary>
    /// Candidate targets kept between GetMonsterBySelect calls; it is refilled only when empty, and
    /// CleanMSelectList forces a refill.
    /// </summary>
    private List<Monster> GetSelectMonster = new List<Monster>();

    public bool Init()
    {
        Monsters = new Hashtable();
        return true;
    }

    /// <summary>
    /// Returns 0 before Init has created the table.
    /// </summary>
    public int GetMonsterNum()
    {
        if (Monsters != null)
        {
            return Monsters.Count;
        }
        return 0;
    }


    /// <summary>
    /// Calls Death on every monster, then empties the table; Clear below empties it without calling
    /// Death.
    /// </summary>
    public void RemoveAll()
    {
        lock (Monsters)
        {
            foreach (Monster m in Monsters.Values)
            {
                m.Death();
            }
        }
        Monsters.Clear();
    }

    /// <summary>
    /// An id that is already known is ignored. The monster is added to the table before Init and
    /// SetBaseInfo run, so any lookup by id during those calls already finds it.
    /// </summary>
    public void CreateMonster(uint id, byte[] data)
    {
        if(!InMonsterList(id))
        {
            GameObject go = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
            go.transform.parent = App.DynamicObject.transform;
            go.name = "M_" + id;
            go.layer = LayerMask.NameToLayer("Monster");
            Monster mon = go.AddComponent<Monster>();
            this.AddMonster(id, mon);
            mon.Init(id);
            mon.SetBaseInfo(data);
            mon = null;
        }
    }

    /// <summary>
    /// Only the first monster with this name, in unspecified table order, has its icon shown.
    /// </summary>
    public void UpdateNpcHeadIcon(string orgName)
    {
        lock (Monsters)
        {
            foreach (Monster m in Monsters.Values)
            {
                if (m.OrgName.Equals(orgName))
                {
                    m.ShowNpcIcon();
                    break;
                }
            }
        }
    }

    public void UpdateAllNpcHeadIcon()
    {
        lock (Monsters)
        {
            foreach (Monster m in Monsters.Values)
            {
                m.ShowNpcIcon();
            }
        }
    }

    public List<Monster> GetMonster(string orgName)
    {
        List<Monster> list = new List<Monster>();
        lock (Monsters)
        {
            foreach (Monster m in Monsters.Values)
            {
                if (m.IsAlive && m.OrgName.Equals(orgName))
                {
                    list.Add(m);
                }
            }
        }
        return list;
    }

    public Monster GetMonster(uint id)
    {
        if (Monsters.ContainsKey(id))
        {
            return (Monster)Monsters[id];
        }
        return null;
    }

    /// <summary>
    /// A null monster is logged and not stored. A duplicate id keeps the existing entry and only
    /// warns, and that warning depends on LOG.Log rather than LOG.LogError.
    /// </summary>
    public void AddMonster(uint id, Monster m)
    {
        if (m == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("this monster is null");
            }
            return;
        }
        if (!Monsters.ContainsKey(id))
        {
            Monsters.Add(id, m);
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("has been add this monster, id: " + m.ID);
            }
        }
    }

    public void DelMonster(uint id)
    {
        if (Monsters.ContainsKey(id))
        {
            (Monsters[id] as Monster).Death();
            Monsters.Remove(id);
        }
    }

    public bool InMonsterList(uint id)
    {
        return Monsters.ContainsKey(id);
    }

    /// <summary>
    /// Empties the table without calling Death on any monster, unlike RemoveAll.
    /// </summary>
    public void Clear()
    {
        Monsters.Clear();
    }

    public void ClearOldId()
    {
        this.oldID = 0;
    }

    /// <summary>
    /// Only a type 3 lookup may return the cached oldID monster, and only while it still matches
    /// the name and type. Otherwise the table is scanned, and the first match, living or dead, is
    /// returned and its id cached. With no match, the cache is left unchanged.
    /// </summary>
    public Monster GetMonster(string oldname, int type)
    {
        if (oldID != 0 && GetMonster(oldID) != null && type == 3 &&
            GetMonster(oldID).OrgName.Equals(oldname) && GetMonster(oldID).m_MonsterType == type)
        {
            return GetMonster(oldID);
        }
        IDictionaryEnumerator IE = Monsters.GetEnumerator();
        while (IE.MoveNext())
        {
            Monster monst = (Monster)IE.Value;
            if (monst.OrgName.Equals(oldname) && monst.m_MonsterType == type)
            {
                oldID = monst.ID;
                return monst;
            }
            monst = null;
        }
        return null;

    }

    /// <summary>
    /// Returns the camp of the first monster with this name, or 0 when none is registered.
    /// </summary>
    public byte GetAroundMonsterCamp(string orgname)
    {
        lock (Monsters)
        {
            foreach (Monster monst in Monsters.Values)
            {
                if (monst.OrgName == orgname)
                {
                    return monst.m_btCamp;
                }
            }
        }
        return 0;

    }

    /// <summary>
    /// Only monsters with ShowMapPoint set and strictly closer than distance are reported. Type 1
    /// gets marker 1, type 0 gets marker 2, and other types are left out. For example, a type 0
    /// monster 5 units away with distance 10 yields marker 2 at its position.
    /// </summary>
    public List<MiniPosInfo> GetAllPos(float distance)
    {
        Vector3 Pos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        List<MiniPosInfo> pos = new List<MiniPosInfo>();
        lock (Monsters)
        {
            foreach (Monster monster in Monsters.Values)
            {
                if (!monster.ShowMapPoint)
                {
                    continue;
                }

                if (Vector3.Distance(Pos, monster.GetPosition()) < distance)
                {
                    if (monster.m_MonsterType == 1)
                    {
                        pos.Add(new MiniPosInfo(monster.GetPosition(), 1));
                    }
                    else if (monster.m_MonsterType == 0)
                    {
                        pos.Add(new MiniPosInfo(monster.GetPosition(), 2));
                    }
                }
            }
        }
        return pos;
    }

    /// <summary>
    /// Collects the living monsters of the given type and sorts them by distance; the head is the
    /// nearest, or null when none exists.
    /// </summary>
    public Monster GetNearestMonster(int type)
    {
        List<Monster> mlist = new List<Monster>();
        lock (Monsters)
        {
            foreach (Monster monster in Monsters.Values)
            {
                if (monster.IsAlive && monster.m_MonsterType == type)
                {
                    mlist.Add(monster);
                }
            }
        }
        mlist.Sort(CompareNear);
        if (mlist.Count > 0)
        {
            return mlist[0];
        }
        return null;
    }

    public void CleanMSelectList()
    {
        GetSelectMonster.Clear();
    }

    /// <summary>
    /// The candidate list is built only when empty: every living type 0 monster, plus type 2
    /// monsters other than the player's own carriage while not in peace mode. Later calls reuse
    /// that list, re-sorted by current distance, so monsters spawned since then are not considered
    /// until it is cleared.
    /// </summary>
    public Monster GetMonsterBySelect(float MaxDis, uint dID, bool OnlyFindCarrige)
    {
        EPKState ePk = UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel;
        Vector3 pPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        if (GetSelectMonster.Count == 0)
        {
            lock (Monsters)
            {
                foreach (Monster monster in Monsters.Values)
                {
                    if (!monster.IsAlive)
                    {
                        continue;
                    }
                    if (ePk != EPKState.PKS_PEACE &&
                        monster.m_MonsterType == 2)
                    {
                        if (monster.ID != UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID)
                        {
                            GetSelectMonster.Add(monster);
                        }
                        continue;
                    }
                    if (monster.m_MonsterType == 0)
                    {
                        GetSelectMonster.Add(monster);
                    }
                }
            }
        }

        GetSelectMonster.Sort(CompareNear);

        // OnlyFindCarrige restricts the pick to type 2 and otherwise skips type 2. The first
        // remaining candidate that is not dID, lies within MaxDis and is not marked selected in
        // DataManager wins. When none qualifies, the list is cleared only for the non-carriage
        // search, so that search rebuilds it next time.
        for (int i = 0; i < GetSelectMonster.Count; i++)
        {
            if (OnlyFindCarrige && GetSelectMonster[i].m_MonsterType != 2)
            {
                continue;
            }
            if (OnlyFindCarrige == false && GetSelectMonster[i].m_MonsterType == 2)
            {
                continue;
            }
            if (GetSelectMonster[i] == null)
            {
                continue;
            }
            if (GetSelectMonster[i].ID == dID)
            {
                continue;
            }
            if (Vector3.Distance(pPos, GetSelectMonster[i].GetPosition()) > MaxDis)
            {
                continue;
            }
            if (UnitySingleton<DataManager>.Instance.MonsterIsSelcted(GetSelectMonster[i].ID))
            {
                continue;
            }
            return GetSelectMonster[i];
        }

        if (!OnlyFindCarrige)
        {
            GetSelectMonster.Clear();
        }
        return null;
    }

    /// <summary>
    /// Orders by distance to the main player, nearest first, reading the player's position on every
    /// comparison; equal distances give -1.
    /// </summary>
    private int CompareNear(Monster a, Monster b)
    {
        Vector3 pPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        if (Vector3.Distance(a.GetPosition(), pPos) <= Vector3.Distance(b.GetPosition(), pPos))
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// 获取全部怪物
    /// </summary>
    /// <returns></returns>
    public List<Monster> GetAllMonster()
    {
        List<Monster> vList = new List<Monster>();
        lock (Monsters)
        {
            foreach (Monster vObj in Monsters.Values)
            {
                if (vObj.IsAlive)
                {
                    vList.Add(vObj);
                }
            }
        }
        return vList;
    }

    /// <summary>
    /// 显示全部怪物
    /// </summary>
    public void ShowAllMonster(bool bshow)
    {
        // Goes through GetAllMonsterAndDeath, so dead monsters are deleted from the table before
        // the living ones are shown or hidden.
        List<Monster> vObj = this.GetAllMonsterAndDeath(bshow);
        for (int i = 0; i < vObj.Count; i++)
        {
            vObj[i].gameObject.SetActive(bshow);
        }
        vObj = null;
    }

    //更新阴影显示
    public void CheckMonsterShadow()
    {
        lock (Monsters)
        {
            foreach (Monster m in Monsters.Values)
            {
                m.CheckShadowShow(null);
            }
        }
    }
    /// <summary>
    /// Returns the living monsters and, as a side effect, runs DelMonster on each dead one, which
    /// calls Death and removes it. Deletion happens after the loop, because the table cannot change
    /// while it is being enumerated.
    /// </summary>
    public List<Monster> GetAllMonsterAndDeath(bool bshow)
    {
        List<Monster> vList = new List<Monster>();
        List<Monster> vOldList = new List<Monster>();
        lock (Monsters)
        {
            foreach (Monster vObj in Monsters.Values)
            {
                if (vObj.IsAlive)
                {
                    vList.Add(vObj);
                }
                else
                {
                    vOldList.Add(vObj);
                }
            }
        }
        for (int i = 0; i < vOldList.Count; i++)
        {
            DelMonster(vOldList[i].ID);
        }
        return vList;
    }
    /// <summary>
    /// Only living monsters get UpdateNPCIcon, while UpdateAllNpcHeadIcon calls ShowNpcIcon on
    /// every registered one.
    /// </summary>
    public void UpdateMonsterHeadIcon()
    {
        List<Monster> monsters = GetAllMonster();
        for (int i = 0; i < monsters.Count; i++)
        {
            monsters[i].UpdateNPCIcon();
        }

        monsters = null;

    }
    /// <summary>
    /// True as soon as any registered monster is type 0, or is type 1 with a nonzero camp that
    /// differs from a nonzero myCamp; position is not checked. For example, with myCamp 2, a type 1
    /// monster of camp 3 gives true, and one of camp 0 does not.
    /// </summary>
    public bool GetAroundHaveMonster(byte myCamp)
    {
        lock (Monsters)
        {
            foreach (Monster m in Monsters.Values)
            {
                if (m.m_MonsterType == 0)
                {
                    return true;
                }
                else if (m.m_MonsterType == 1 &&
                    m.m_btCamp != 0 && myCamp != 0 && myCamp != m.m_btCamp)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
