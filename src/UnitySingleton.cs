using UnityEngine;

/// <summary>
/// Base of the managers: one component of type T, reached through Instance. The first component
/// of T to wake becomes the instance and, when T is an IManager, runs its Init once (nothing else
/// calls the managers' Init). A later component of the same type is a duplicate: it is destroyed
/// without running Init.
/// </summary>
public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;
    private static T _initialized;

    /// <summary>
    /// The live instance; when none has woken yet, an existing component in the scene is taken,
    /// else a GameObject named after T is made with the component (its Awake runs Init).
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    public static T GetInstance()
    {
        return Instance;
    }

    protected virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            if (LOG.LogError)
            {
                Debug.LogError("UnitySingleton: second " + typeof(T).Name + " on " + gameObject.name + " destroyed");
            }
            Destroy(this);
            return;
        }
        _instance = this as T;
        // Instance may have found this component before it woke, so the component that ran Init is
        // remembered rather than inferred from _instance.
        if (_initialized != this)
        {
            _initialized = this as T;
            IManager manager = this as IManager;
            if (manager != null)
            {
                manager.Init();
            }
        }
    }
}
