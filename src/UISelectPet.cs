/*
 * Lets the player choose between two pets within a countdown. SetUIData reads both pet indexes and
 * model heights from miscConfig, sets the names, and starts loading both models from the pool. The
 * load callbacks place each model under ModelPosA or ModelPosB. SelectA and SelectB record 1 or 2,
 * and SendMyCheck sends that value with the static ScriptID. If the ten-second countdown run from
 * FixedUpdate reaches zero, a random choice is sent instead; Hide returns the models to the pool.
 */
using System;
using UnityEngine;

public class UISelectPet : UIWindow
{
    private UILabel labP1Name;
    private UILabel labP2Name;
    private UILabel labTime;
    private Transform tranCheck;
    private Transform tranMA;
    private Transform tranMB;

    /// <summary>
    /// Seconds left in the current countdown tick; autoTime is the whole seconds remaining.
    /// SetUIData resets both.
    /// </summary>
    private float useTime = 1.0f;
    private int autoTime = 10;

    /// <summary>
    /// Kept for error logs and as the pool key when the model is returned.
    /// </summary>
    private string curModleAName = string.Empty;
    private string curModleBName = string.Empty;

    public static int ScriptID;

    /// <summary>
    /// 0 means nothing chosen, 1 side A, 2 side B; this is the value sent as nReturn.
    /// </summary>
    int CurCheckPos = 0;

    bool bInit;

    bool bTimeGo;

    float posAY;
    float posBY;

    GameObject objModelA;
    GameObject objModelB;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labP1Name = transform.FindChild("LabP1Name").GetComponent<UILabel>();
        labP2Name = transform.FindChild("LabP2Name").GetComponent<UILabel>();
        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
        tranCheck = transform.FindChild("tranCheck");

        tranMA = transform.FindChild("ModelPosA");
        tranMB = transform.FindChild("ModelPosB");
    }

    public override void Show()
    {
        base.Show();

        InitComponent();

        SetUIData();
    }

    void FixedUpdate()
    {
        UpdateAutoTime();
    }

    /// <summary>
    /// 关闭界面时清除模型
    /// </summary>
    public override void Hide()
    {
        ClearModel();
        base.Hide();
    }

    /// <summary>
    /// 设置UI相关
    /// </summary>
    void SetUIData()
    {
        int p1Index = UnitySingleton<DataManager>.Instance.miscConfig.SelectPetAIndex;
        int p2Index = UnitySingleton<DataManager>.Instance.miscConfig.SelectPetBIndex;

        posAY = UnitySingleton<DataManager>.Instance.miscConfig.SelectPetAY;
        posBY = UnitySingleton<DataManager>.Instance.miscConfig.SelectPetBY;

        OnePetInfo p1Info = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex((uint)p1Index);
        OnePetInfo p2Info = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex((uint)p2Index);

        // A missing pet info leaves the previous label and model name in place.
        if (p1Info != null)
        {
            labP1Name.text = UnitySingleton<DataManager>.Instance.GetString(p1Info.baseinfo.NameIndex);
            curModleAName = UnitySingleton<DataManager>.Instance.GetModelName(p1Info.baseinfo.ModelID);
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curModleAName, AssetType.Model, OnModelLoadEndA, true);
        }
        if (p2Info != null)
        {
            labP2Name.text = UnitySingleton<DataManager>.Instance.GetString(p2Info.baseinfo.NameIndex);
            curModleBName = UnitySingleton<DataManager>.Instance.GetModelName(p2Info.baseinfo.ModelID);
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curModleBName, AssetType.Model, OnModelLoadEndB, true);
        }

        // Each Show restarts the countdown and clears the choice and marker.
        CurCheckPos = 0;
        autoTime = 10;
        useTime = 1.0f;
        bTimeGo = true;

        tranCheck.gameObject.SetActive(false);
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100527), autoTime);
    }

    public void SelectA()
    {
        CurCheckPos = 1;
        tranCheck.gameObject.SetActive(true);
        // The marker moves to x = -209 for side A and x = 209 for side B.
        tranCheck.localPosition = new Vector3(-209,19,0);
    }

    public void SelectB()
    {
        CurCheckPos = 2;
        tranCheck.gameObject.SetActive(true);
        tranCheck.localPosition = new Vector3(209, 19, 0);
    }


    public void SendMyCheck()
    {
        // With no choice made, a tip is shown and the window stays open.
        if (CurCheckPos == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100528));
            return;
        }

        SendSelectMsg(CurCheckPos);
        Hide();
    }

    void UpdateAutoTime()
    {
        if (bTimeGo)
        {
            // Each physics step subtracts its duration, and a tick fires once the remainder
            // reaches 0.01. At a 0.02 s step that is about 50 steps per tick, so autoTime 10
            // expires after roughly ten seconds.
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                autoTime--;
                useTime = 1.0f;
                labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100527), autoTime);
                if (autoTime <= 0)
                {
                    // The integer Range excludes its upper bound, so the choice is 1 or 2.
                    SendSelectMsg(UnityEngine.Random.Range(1, 3));
                    Hide();
                }
            }
        }
    }

    void SendSelectMsg(int selectN)
    {
        MSGC2S_SCRIPT_MSGBOX msg = new MSGC2S_SCRIPT_MSGBOX();
        msg.nScriptID = ScriptID;
        msg.nReturn = selectN;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }


    /// <summary>
    /// 加载完游戏对象的回调
    /// </summary>
    public void OnModelLoadEndA(Pool modelPool)
    {
        LoadedEnd(modelPool, 1);
    }
    /// <summary>
    /// 加载完游戏对象的回调
    /// </summary>
    public void OnModelLoadEndB(Pool modelPool)
    {
        LoadedEnd(modelPool, 2);
    }

    void LoadedEnd(Pool modelPool, int type)
    {
        // Skips placing a model if the window's transform is gone by the time the load finishes.
        if (transform == null)
        {
            return;
        }

        if (modelPool == null)
        {
            if (type == 1)
            {
                if (LOG.LogError) UnityEngine.Debug.LogError("创建模型错误：" + curModleAName);
            }
            else
            {
                if (LOG.LogError) UnityEngine.Debug.LogError("创建模型错误：" + curModleBName);
            }
            return;
        }

        if (type == 1)
        {
            objModelA = modelPool.GetObject();
            SetModel(objModelA, tranMA, posAY);
        }
        else
        {
            objModelB = modelPool.GetObject();
            SetModel(objModelB, tranMB, posBY);
        }
    }


    void ClearModel()
    {
        if (objModelA != null)
        {
            // An object without a recorded name cannot be pooled, so it is destroyed; otherwise it
            // goes back to the pool under that name.
            if (string.IsNullOrEmpty(curModleAName))
            {
                DestroyObject(objModelA);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curModleAName, objModelA);
            }
            objModelA = null;
        }

        if (objModelB != null)
        {
            if (string.IsNullOrEmpty(curModleBName))
            {
                DestroyObject(objModelB);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curModleBName, objModelB);
            }
            objModelB = null;
        }
    }

    void SetModel(GameObject obj, Transform tranP, float posY)
    {
        obj.gameObject.SetActive(true);
        obj.transform.parent = tranP;
        obj.transform.localPosition = new Vector3(0, posY, 0f);
        obj.transform.localScale = Vector3.one;
        // The parent anchor is turned 180 degrees about Y while the model keeps identity local
        // rotation, so the model inherits that turn.
        tranP.transform.localRotation = Quaternion.Euler(0, 180, 0);
        obj.transform.localRotation = Quaternion.identity;

        SZUIRenderQueueToWidget sZUIRenderQueueToWidget = obj.AddComponent<SZUIRenderQueueToWidget>();
        sZUIRenderQueueToWidget.CHangeWIthNew();
    }
}
