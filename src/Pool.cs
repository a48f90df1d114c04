/*
 * Holds inactive clones of one template object for reuse. GetObject hands out the first free clone
 * and builds one more when none is free, while BackPool deactivates a returned object, reparents
 * it and puts it at the front. A pool with DestroyOnLoad set destroys itself after 420 seconds
 * without a GetObject call, and on destruction it unregisters from PoolManager by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
    private GameObject _base;
    private Transform _parent;
    private int totalCount;
    private string pName;
    private List<GameObject> freeObjs = new List<GameObject>();
    private const float maxLastTime = 420.0f;
    private float lastTime = maxLastTime;
    public bool DestroyOnLoad = false;

    private GameObject Instan(UnityEngine.Object o, Transform parent, int i)
    {
        GameObject go = (GameObject)Instantiate(o);
        go.name = pName + i;
        go.transform.parent = parent;
        go.SetActive(false);
        return go;
    }

    private void Init(string name, UnityEngine.Object o, int count, Transform parent)
    {
        // The template clone stays inactive and is the source for every pooled copy.
        _base = (GameObject)Instantiate(o);
        o = null;
        _base.name = pName;
        _base.transform.parent = parent;
        _base.SetActive(false);
        _parent = parent;
        pName = name;
        totalCount = count;
        freeObjs.Clear();
        // Clones are suffixed with index 0 to count-1.
        for (int i = 0; i < count; i++)
        {
            freeObjs.Add(Instan(_base, parent, i));
        }
    }

    public void BackPool(GameObject obj)
    {
        if (_parent == null && LOG.LogError)
        {
            Debug.LogError("this pool is error: " + obj.name);
        }

        obj.transform.parent = _parent;
        obj.SetActive(false);
        // Returned objects go to the front, so the most recently returned one is handed out next.
        freeObjs.Insert(0, obj);
    }

    public void Init(string name, UnityEngine.Object o, int count)
    {
        Init(name, o, count, transform);
    }

    public void DestroyPool()
    {
        Destroy(gameObject);
        freeObjs.Clear();
    }

    public GameObject GetObject()
    {
        // Only GetObject resets the idle timer; returning objects does not.
        lastTime = maxLastTime;
        if (freeObjs.Count > 0)
        {
            GameObject go = freeObjs[0];
            freeObjs.RemoveAt(0);
            return go;
        }
        else
        {
            // Example: a pool built with 3 clones adds one with index 3 when empty, and the
            // recursive call then hands it out.
            freeObjs.Add(Instan(_base, _parent, totalCount));
            totalCount++;
            return GetObject();
        }
    }

    void OnDestroy()
    {
        PoolManager.Instance.RemovePool(pName);
    }

    void UnLoad()
    {
        DestroyPool();
    }

    void LateUpdate()
    {
        if (DestroyOnLoad)
        {
            lastTime -= Time.deltaTime;

            if (lastTime < 0)
            {
                lastTime = maxLastTime;
                UnLoad();
            }
        }
    }
}
