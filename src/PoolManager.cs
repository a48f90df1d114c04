/*
 * Keeps named Pool components in a Hashtable, each on a child of one "Pools" GameObject under
 * App.DynamicObject, so Init must run before the other methods. A pool is built either at once
 * from a prefab or after an asset-bundle load run as a coroutine, whose callback calls CreatePool.
 * TryGetPoolObjct hands over an existing pool straight away, or queues the caller's delegate in
 * creating so that several requests for one name are answered when a single load finishes. Objects
 * are returned through BackPool, and a scene change calls DestroyPool on pools flagged
 * DestroyOnLoad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolManager : UnitySingleton<PoolManager>, IManager
{
	//保存所有对象池的节点
	private Transform RootPools;
	//保存所有对象池的的哈希表
	private Hashtable poolList=null;
	//正在创建的poo，因为是异步创建
	private Dictionary<string, OnLoadPool> creating = new Dictionary<string,OnLoadPool>();

	/// <summary>
	/// Builds the root object and a new Hashtable, so a second call drops every pool registered
	/// before it.
	/// </summary>
	public bool Init()
	{
		//创建pool管理的对象
		GameObject poolManager = new GameObject();
		poolManager.name = "Pools";
		this.RootPools = poolManager.transform;
		this.RootPools.parent = App.DynamicObject.transform;
		//初始化存储对象池的哈希表
		this.poolList = new Hashtable();
		return this.RootPools != null;
	}
	/// <summary>
	/// 创建内存池
	/// </summary>
	public bool CreatePool(string name, GameObject o, int count, bool bDestroyOnLoad = true)
	{
		// A null table means Init has not run yet.
		if (this.poolList == null)
		{
			if (LOG.LogError)
				Debug.LogError("CreatePool Failed: " + name);
			return false;
		}
		//如果已经存在这个pool，返回false
		if (this.poolList.ContainsKey(name))
			return false;
		//pool对象
		GameObject poolObj = new GameObject();
		poolObj.transform.parent = this.RootPools;
		poolObj.name = name;
		//添加组件
		Pool pool = poolObj.AddComponent<Pool>();
		// DestroyOnLoad is set before Init so the flag is in place when OnChangeScene reads it.
		pool.DestroyOnLoad = bDestroyOnLoad;
        pool.Init(name, o, count);
		//保存到哈希表中
		if (this.poolList.ContainsKey(name))
			this.poolList[name] = pool;
		else
			this.poolList.Add(name, pool);
		return true;
	}

    /// <summary>
    /// Load callback for the asset-name overload of CreatePool; it always builds the pool with a
    /// count of 1, and if the asset is null no pool is created and nothing is logged.
    /// </summary>
    private void OnAssetLoad(AssetBundleLoadAssetOperation poolRequest, string poolName, bool Destory)
    {
        GameObject objPool= poolRequest.GetAsset<GameObject>();
        if(objPool!=null)
        { 
            CreatePool(poolName, objPool, 1, Destory);
        }
    }

    /// <summary>
    /// 返回一个存储对象的pool
    /// </summary>
    public Pool GetPool(string name)
	{
		//判断是否有这个pool
		if (this.poolList != null && this.poolList.ContainsKey(name))
			return (Pool)this.poolList[name];
		if (LOG.LogError)
			Debug.LogError("Not Found this Pool: " + name);
		return null;
	}
    /// <summary>
    /// Returns true as soon as the load starts, not once the pool exists; the pool is stored under
    /// name while the asset loaded is assetsName.
    /// </summary>
    public bool CreatePool(string name,string assetsName, AssetType type,int count, bool bDestroyOnLoad)
    {
        base.StartCoroutine(AssetBundleManager.loader.LoadForPool(assetsName, type, name, bDestroyOnLoad, OnAssetLoad));
        return true;
    }
	/// <summary>
	/// 尝试得到指定名称的pool 如果没有就创建 创建完成后执行委托
	/// </summary>
    public void TryGetPoolObjct(string name, AssetType type, OnLoadPool hander, bool bDestroy = true)
	{
		if (this.poolList.Contains(name))
		{
			// An existing pool is handed to the handler synchronously, before this method returns.
			hander(GetPool(name));
		}
		else
		{
			TryCreate(name, type, hander, bDestroy);
		}
	}
    private void TryCreate(string name, AssetType type, OnLoadPool hander, bool bDestroy = true)
    {
        //判断这个是否已经放在创建中了，如果是，加上
        if (this.creating.ContainsKey(name))
        {
            // creating holds one multicast delegate per name, so later callers join the load
            // already running.
            if (hander != null)
                this.creating[name] += hander;
            return;
        }
        if (hander != null)
            this.creating.Add(name, hander);
        // Here the asset name and the pool name are the same string.
        base.StartCoroutine(AssetBundleManager.loader.LoadForPool(name, type, name, bDestroy, OnPoolCreateEnd));
    }
    /// <summary>
    /// pool创建完成
    /// </summary>
    private void OnPoolCreateEnd(AssetBundleLoadAssetOperation poolRequest, string poolName, bool Destory)
    {
        try
        {
            GameObject objPool = poolRequest.GetAsset<GameObject>();
            if (objPool == null)
            {
                if (LOG.LogError)
                    Debug.LogError("创建内存池错误：" + poolName);
                if (this.creating.ContainsKey(poolName))
                    this.creating.Remove(poolName);
                return;
            }
            // If a pool with this name already exists, CreatePool returns false, and the handlers
            // still receive that existing pool from GetPool.
            this.CreatePool(poolName, objPool, 1, Destory);
            //获取pool 执行委托
            if (this.creating.ContainsKey(poolName))
            {
                OnLoadPool handler = this.creating[poolName];
                Pool pool = this.GetPool(poolName);
                if (pool != null && handler != null)
                    handler(pool);
            }
        }
        catch (System.Exception ee)
        {
            if (LOG.LogError)
                Debug.LogError("poolName " + poolName + "  " + ee.Message);
        }
        finally
        {
            // Runs on success, on a null asset and on an exception, so a later request for this
            // name starts a new load.
            if (this.creating.ContainsKey(poolName))
                this.creating.Remove(poolName);
        }
    }
	/// <summary>
	/// 删除对象池
	/// </summary>
	public void DestroyPool(string poolName)
	{
		if (!this.poolList.ContainsKey(poolName))
			return;
		//删除它
        Pool pool = (Pool)this.poolList[poolName];
		pool.DestroyPool();
        pool = null;
		this.poolList.Remove(poolName);
	}
	/// <summary>
	/// 回收指定池的一个对象
	/// </summary>
	public bool BackPool(string poolname, GameObject backObj)
	{
		// Returns false whenever the object was not pooled; when the table or the pool is missing,
		// the object is destroyed instead.
		if (backObj == null)
			return false;
		if (this.poolList == null) //如果spawn被摧毁或还未初始化，立刻摧毁对象返回
		{
			Destroy(backObj);
			return false;
		}
		if (!this.poolList.ContainsKey(poolname)) //如果没有找到，摧毁对象
		{
			Destroy(backObj);
			return false;
		}

		Pool pool = (Pool)this.poolList[poolname];
		pool.BackPool(backObj);
        pool = null;
		return true;
	}
	/// <summary>
	/// 判断是否已经存在这个池
	/// </summary>
	public bool HasThisPool(string s)
	{
		return poolList.Contains(s);
	}
	/// <summary>
	/// 删除
	/// </summary>
	public void RemovePool(string s)
	{
		// Only drops the table entry; unlike DestroyPool it never calls Pool.DestroyPool.
		if (poolList != null && !string.IsNullOrEmpty(s))
			poolList.Remove(s);
	}
	/// <summary>
	/// 切换场景时候管理
	/// </summary>
 	public void OnChangeScene()
	{
		// Destroyed pools stay in the table, so GetPool still returns them after a scene change.
		foreach (string k in this.poolList.Keys)
		{
			if (((Pool)poolList[k]).DestroyOnLoad)
			{
				((Pool)this.poolList[k]).DestroyPool();
			}
		}
    }

}
