/*
 * Bootstraps the game as a persistent singleton component and runs a temporary global time-scale
 * override. Init fixes the frame rate and resolution, then AppInitialize creates the shared root
 * objects and starts the StartInit coroutine. That coroutine loads the base configuration, asks
 * the SDK for permission, and waits each frame until permission is granted or unsupported. It then
 * attaches the core managers and registers the app-state listeners. The data-initialize state adds
 * the gameplay managers and starts the repeating Loop, while SetTimeScale changes Time.timeScale
 * and Update restores it to 1 once its real-time window has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class App : UnitySingleton<App>, IManager
{
    /// <summary>
    /// Fallback length, in real seconds, of a time-scale override when the caller passes zero or a
    /// negative lastTime.
    /// </summary>
    const float _TimeScaleLastTime = 2.0f;
    /// <summary>
    /// While SupportPermission is set, StartInit keeps polling until this becomes true, so startup
    /// stays halted here until then.
    /// </summary>
    public static bool AgreePermission = false;
    public static string AppVersion = "1.0";
    /// <summary>
    /// InitPermission overwrites this from the SDK; when it is false, the permission wait is
    /// skipped.
    /// </summary>
    public static bool SupportPermission = true;
    public static GameObject DynamicObject;
    static GameObject ui;
    static GameObject manager;
    static GameObject voice;
    public static GameObject checkPlayer;
    public static GameObject scriptEffect;
    public static NGGameSDK NGGPad;
    double lastInterval;
    int frames = 0;
    float fps;
    
    public float T1 = 5f;
    public float T2 = 5f;
    public float T3 = 5f;
    public float TTTT = 0.01f;
    void OnApplicationQuit()
    {
        if (LOG.LogError)
        {
            Debug.LogError("ApplicationQuit");
        }
        UnitySingleton<NetManager>.Instance.Quit();
    }

    /// <summary>
    /// 外部初始化 创建全局锁
    /// </summary>
    public bool Init()
    {
        // Frame rate and resolution are set before any root objects or managers exist.
        Application.targetFrameRate = 30;
        SetResolution();
        AppInitialize();
        return true;
    }

    private void InitCrashPlug()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
    }
    /// <summary>
    /// 程序初始化
    /// </summary>
    void AppInitialize()
    {
        BaseSetting();
        BaseObjectInitialize();

        // The rest of startup runs as a coroutine so it can wait across frames for the permission
        // answer.
        StartCoroutine(StartInit());
    }

    IEnumerator StartInit()
    {
        // Base configuration loads first because it sets the SDK type, URLs and log flags used by
        // the later steps.
        BaseData.InitBaseData_();
        InitPermission();
        while (IsWaitingPermission())
        {
            // Unity treats a yielded int as a plain value, so this waits one frame, not five
            // seconds, and the permission flags are rechecked every frame.
            yield return 5;
        }
        
        // Core managers are added only once permission is settled, and state listeners after them,
        // so the handlers find the managers already in place.
        ManagerInitiialize();
        StateInitialize();
    }
    float updateInterval = 0.5f;
    bool IsWaitingPermission()
    {
        return SupportPermission && !AgreePermission;
    }
    /// <summary>
    /// Needs manager to exist already, which holds because BaseObjectInitialize runs before the
    /// StartInit coroutine; SDKManager is attached before SDKManager.sdk is queried.
    /// </summary>
    static void InitPermission()
    {
        manager.AddComponent<SDKManager>();
        SupportPermission = SDKManager.sdk.IsSupportFunction("Permission");
        if (SupportPermission)
        {
            SDKManager.sdk.TryCallFunction("Permission", "sb");
        }
    }

    void BaseSetting()
    {
        // Passing the component keeps its whole GameObject alive across scene loads.
        DontDestroyOnLoad(this);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Platform.BaseSetting();
    }

    void BaseObjectInitialize()
    {
        // Each root is created if its static field is still null, renamed, and kept across scene
        // loads; the ref argument writes a newly created object back into the field.
        InitBaseObject(ref manager, "_00_MANAGER", true);
        InitBaseObject(ref DynamicObject, "DynamicObject", true);
        InitBaseObject(ref voice, "_02_voice", true);
        InitBaseObject(ref checkPlayer, "CheckPlayer", true);
        InitBaseObject(ref scriptEffect, "ScriptEffect", true);

        // The effect and dynamic roots each get a panel at depth 10 with a render queue starting
        // at 3550; the effect root then starts inactive.
        UIPanel panelSE = scriptEffect.AddComponent<UIPanel>();
        panelSE.depth = 10;
        panelSE.renderQueue = UIPanel.RenderQueue.StartAt;
        panelSE.startingRenderQueue = 3550;
        scriptEffect.SetActive(false);

        UIPanel panelDO = DynamicObject.AddComponent<UIPanel>();
        panelDO.depth = 10;
        panelDO.renderQueue = UIPanel.RenderQueue.StartAt;
        panelDO.startingRenderQueue = 3550;

        // An existing scene object named _UIRoot is reused; if none is found, InitBaseObject
        // creates an empty one under that name.
        ui = GameObject.Find("_UIRoot");
        InitBaseObject(ref ui, "_UIRoot", true);
    }

    void InitBaseObject(ref GameObject obj,string name,bool dontDestroyOnLoad)
    {
        if (obj == null)
        {
            obj = new GameObject();
        }
        obj.name = name;

        if (dontDestroyOnLoad)
        {
            DontDestroyOnLoad(obj);
        }
    }

    void StateInitialize()
    {
        AppState.AddListener(OnStartScene, EAppState._00_StartScene);
        AppState.AddListener(OnDatatInitialize, EAppState._02_DataInitialize);
    }

    void OnStartScene(params object[] info)
    {
        UIStart.bStart = true;
    }

    void OnDatatInitialize(params object[] info)
    {
        voice.AddComponent<VoiceManager>();
        manager.AddComponent<PlayerManager>();
        manager.AddComponent<SoundManager>();
        manager.AddComponent<MonsterManager>();
        manager.AddComponent<SummonManager>();
        manager.AddComponent<PetManager>();
        // Loop first runs after 0.5 s and then every 0.1 s; Invoke timing follows scaled time, so
        // a time scale of 0 set through SetTimeScale also pauses it.
        InvokeRepeating("Loop", 0.5f, 0.1f);
        NGGamepadInitialize();
    }

    void Loop()
    {
        ObjectManager.Instance.Loop();
    }
    public void NGGamepadInitialize()
    {
        // The gamepad object is created only when the app configuration enables function 1001.
        if (DataManager.AppConfig.FunctionCanUse(1001))
        {
            GameObject obj = null;
            InitBaseObject(ref obj, "NGGameSDK", true);
            NGGPad = obj.AddComponent<NGGameSDK>();
        }
    }
    void ManagerInitiialize()
    {
        // Order matters here: on an active object, AddComponent runs each component's Awake
        // immediately, so earlier managers already exist when later ones initialize.
        manager.AddComponent<TimerManager>();
        manager.AddComponent<CoroutineManager>();
        manager.AddComponent<AssetBundleManager>();
        
        manager.AddComponent<PoolManager>();
        manager.AddComponent<NetManager>();
        manager.AddComponent<TradeManager>();
        manager.AddComponent<NotificationManager>();

        manager.AddComponent<EffectManager>();
        manager.AddComponent<MyScriptController>();
        manager.AddComponent<GoodsManager>();
        manager.AddComponent<ActiveManager>();
        manager.AddComponent<SceneManager>();
        manager.AddComponent<BuildingManager>();
        manager.AddComponent<QuestManager>();
        manager.AddComponent<TeamManager>();

        // UIManager goes on the UI root, which is then offset to (-300, -300, 0) before
        // DataManager is added.
        ui.AddComponent<UIManager>();
        ui.transform.localPosition = new Vector3(-300, -300, 0);
        manager.AddComponent<DataManager>();

        manager.AddComponent<FBManager>();
        

        GameObject obj = new GameObject();
        LocalSetting.SysSetting.Init();
        obj.transform.name = "IOSStrokitManager";
        obj.AddComponent<IOSStrokitManager>();
    }

    void OnFPS()
    {
    }

    void Update()
    {
        OnFPS();
        // Update keeps running when Time.timeScale is 0, so an override can still expire during a
        // full pause.
        OnTime();
    }

    #region
    static float timeScaleLastTime;
    static float timeScaleStartTime;
    static bool timeScaleStartBool;
    #endregion

    /// <summary>
    /// With a positive delay, the change is deferred through WaitForSeconds, which counts scaled
    /// time, so the delay stretches or stalls under the current scale; otherwise the change applies
    /// at once.
    /// </summary>
    public static void SetTimeScale(float scale,float lastTime,float delayTime = 0)
    {
        if (delayTime > 0)
        {
            UnitySingleton<App>.Instance.StartCoroutine(UnitySingleton<App>.Instance.SetTimeScaleDelay(scale, lastTime, delayTime));
        }
        else
        {
            UnitySingleton<App>.Instance._SetTimeScale(scale, lastTime, delayTime);
        }
    }

    /// <summary>
    /// Example: scale -1 with lastTime 0 becomes scale 0 for 2 real seconds. Each call restarts the
    /// window, which is measured with realtimeSinceStartup, so the new scale never slows its own
    /// expiry.
    /// </summary>
    void _SetTimeScale(float scale, float lastTime, float delayTime = 0)
    {
        if (scale < 0)
        {
            scale = 0;
        }

        if (lastTime <= 0)
        {
            lastTime = App._TimeScaleLastTime;
        }
        timeScaleStartBool = true;
        timeScaleLastTime = lastTime;
        timeScaleStartTime = Time.realtimeSinceStartup;

        Time.timeScale = scale;
    }

    IEnumerator SetTimeScaleDelay(float scale,float lastTime,float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _SetTimeScale(scale, lastTime, delayTime);
    }

    /// <summary>
    /// Clears the override and restores normal speed; it can be called directly to end an override
    /// early.
    /// </summary>
    public static void SetTimeScaleDefault()
    {
        timeScaleStartBool = false;
        timeScaleLastTime = 0;
        timeScaleStartTime = 0;
        Time.timeScale = 1;
    }
    void OnTime()
    {
        if (timeScaleStartBool)
        {
            // Example: an override started at real time 10.0 with lastTime 2 is reset to scale 1
            // on the first frame at or after 12.0.
            if ((Time.realtimeSinceStartup - timeScaleStartTime) >= timeScaleLastTime)
            {
                SetTimeScaleDefault();
            }
        }
    }

    void SetResolution()
    {
        int width = Screen.width;
        int height = Screen.height;

        if (LOG.Log)
        {
            Debug.Log(string.Format("当前分辨率:{0}*{1}", width, height));
        }
        // Only screens wider than 1600 pixels are changed; Helper.GetNormalScreen rewrites width
        // and height through ref before switching to fullscreen at that size.
        if (width > 1600)
        {
            Helper.GetNormalScreen(ref width, ref height);
            Screen.SetResolution(width, height, true);
            if (LOG.Log)
            {
                Debug.Log(string.Format("设置分辨率:{0}*{1}", width, height));
            }
        }
    }
}
