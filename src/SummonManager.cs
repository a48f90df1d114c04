/*
 * Keeps a registry of Summon components keyed by uint ID in a Hashtable, which Init must create
 * before any other call. CreateSummon takes an empty object from the "empobj" pool, names it
 * "S_<id>", puts it on the Summon layer, registers its new Summon component and only then
 * initialises it from the raw data. Other methods look summons up by ID, by name and camp, or by
 * name and monster type, remove them with or without calling Death, and list the living ones. The
 * name-and-type lookup caches the last matching ID in oldID.
 */
using UnityEngine;
using System.Collections;
using System;

public class SummonManager : UnitySingleton<SummonManager>, IManager
{
    private Hashtable Summons = null;
    /// <summary>
    /// Cached ID for GetSummon(string, int). 0 means nothing is cached.
    /// </summary>
    private uint oldID = 0;

    public bool Init()
    {
        Summons = new Hashtable();
        return true;
    }


    public int GetSummonsNum()
    {
        if (Summons != null)
            return Summons.Count;
        return 0;
    }


    /// <summary>
    /// Calls Death on every summon before emptying the table. Clear empties it without calling
    /// Death.
    /// </summary>
    public void RemoveAll()
    {
        lock (Summons)
        {
            foreach (Summon summon in Summons.Values)
            {
                summon.Death();
            }
        }
        Summons.Clear();
    }

    /// <summary>
    /// An ID that is already registered is ignored, and the data is not applied again. The summon
    /// is added before Init runs.
    /// </summary>
    public void CreateSummon(uint id, byte[] data)
    {
        if (!this.InSummonList(id))
        {
            GameObject pSummonObj = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
            pSummonObj.transform.parent = App.DynamicObject.transform;
            pSummonObj.name = "S_" + id;
            pSummonObj.layer = LayerMask.NameToLayer("Summon");
            Summon summon = pSummonObj.AddComponent<Summon>();
            this.AddSummon(id, summon);
            summon.Init(id);
            summon.SetBaseInfo(data);
        }
    }

    /// <summary>
    /// Refreshes only the first summon found with that name, in Hashtable order.
    /// </summary>
    public void UpdateNpcHeadIcon(string orgName)
    {
        lock (Summons)
        {
            foreach (Summon target in Summons.Values)
            {
                if (target.OrgName.Equals(orgName))
                {
                    target.ShowNpcIcon();
                    break;
                }
            }
        }
    }

    public void UpdateAllNpcHeadIcon()
    {
        lock (Summons)
        {
            foreach (Summon target in Summons.Values)
            {
                target.ShowNpcIcon();
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown ID and logs a warning when LOG.Log is set.
    /// </summary>
    public Summon GetSummon(uint id)
    {
        if (Summons.ContainsKey(id))
        {
            return (Summon)Summons[id];
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("not found this Summon, id: " + id);
        }
        return null;
    }

    public void AddSummon(uint id, Summon m)
    {
        if (m == null)
        {
            if (LOG.LogError)
                Debug.LogError("this monster is null");
            return;
        }
        if (!Summons.ContainsKey(id))
        {
            Summons.Add(id, m);
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("has been add this Summon, id: " + m.ID);
        }
    }

    public void DelSummon(uint id)
    {
        if (Summons.ContainsKey(id))
        {
            ((Summon)Summons[id]).Death();
            Summons.Remove(id);
        }
    }

    public bool InSummonList(uint id)
    {
        return Summons.ContainsKey(id);
    }


    public void Clear()
    {
        Summons.Clear();
    }

    public void ClearOldId()
    {
        oldID = 0;
    }

    /// <summary>
    /// Caches the id of the last match. While that id is still registered and matches the name and
    /// type, it is returned. ClearOldId resets this cache.
    /// </summary>
    public Summon GetSummon(string oldname, int type)
    {
        if (oldID != 0 && GetSummon(oldID) != null &&
            GetSummon(oldID).OrgName.Equals(oldname) && GetSummon(oldID).m_MonsterType == type)
        {
            return GetSummon(oldID);
        }
        // Falls back to scanning the table. Hashtable order is not defined, so with several
        // matches any one of them may be returned and cached.
        IDictionaryEnumerator pList = Summons.GetEnumerator();
        while (pList.MoveNext())
        {
            Summon pSummon = (Summon)pList.Value;
            if (pSummon.OrgName.Equals(oldname) && pSummon.m_MonsterType == type)
            {
                oldID = pSummon.ID;
                return pSummon;
            }
            pSummon = null;
        }
        return null;
    }

    /// <summary>
    /// Returns the camp of the first summon with that name, or 0 when none matches.
    /// </summary>
    public byte GetAroundSummonCamp(string orgname)
    {
        lock (Summons)
        {
            foreach (Summon target in Summons.Values)
            {
                if (target.OrgName == orgname)
                {
                    return target.m_btCamp;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds a new list of the summons that are alive, so callers can change it without touching
    /// the registry.
    /// </summary>
    public System.Collections.Generic.List<Summon> GetAllSummon()
    {
        System.Collections.Generic.List<Summon> pList = new System.Collections.Generic.List<Summon>();
        lock (Summons)
        {
            foreach (Summon target in Summons.Values)
            {
                if (target.IsAlive == true)
                    pList.Add(target);
            }
        }
        return pList;
    }
}
