/*
 * Receives gamepad input from an NGGamepad plugin object. JSON text arrives in the on* methods,
 * each of which parses it and forwards to a My* handler. Key-down events click at once through
 * _OnClick, while pressure events pass through DoPress, which limits repeats for keys registered
 * in InitPress. Left-stick axes are stored for GetDir. Right-stick flicks switch riding on or off
 * with a cooldown that Update counts down. Focus changes register or remove the plugin listener,
 * and handlers other than MyKeyDown act only in the SCENE_MAP scene type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 牛蛙SDK游戏端切入接口管理类
/// </summary>
public class NGGameSDK : MonoBehaviour
{
    /// <summary>
    /// Serves as the ride-toggle cooldown in seconds. Minus 0.02, it is also the minimum gap
    /// between pressure events that DoPress accepts.
    /// </summary>
    const float click_time = 0.2f;

    //标识是否已得到了App的焦点
    private bool mFocused = false;

    private NGGamepad mController = null;

    private bool right_touch_click = false;

    private float right_touch_click_time = 0.0f;

    private float xAxis = 0;

    private float yAxis = 0;

    private Dictionary<Int32, float> press_time_keys = new Dictionary<int, float>();

    private void DoPress(int keycode) 
    {
        // Keys not seeded in press_time_keys are ignored here.
        if (press_time_keys.ContainsKey(keycode))
        {
            // The timestamp updates on every event, so a steady stream keeps suppressing clicks.
            // With events at 1.00s, 1.10s and 1.30s, the 1.10 event is dropped (0.10 < 0.18) and
            // the 1.30 event fires (0.20 > 0.18).
            if (Time.realtimeSinceStartup - press_time_keys[keycode] > (click_time - 0.02f))
            {
                _OnClick(keycode);
            }
            press_time_keys[keycode] = Time.realtimeSinceStartup;
        }
    }

    private void InitPress()
    {
        // Seeding with 0 lets the first pressure event fire once more than 0.18s have passed since
        // startup.
        press_time_keys[104] = 0.0f;
        press_time_keys[105] = 0.0f;
    }

    private void Awake()
    {
        mController = new NGGamepad("NGGameSDK");
        // The listener is registered here so messages arrive before any focus event.
        mController.setListener();
        Debug.Log("NGGameSDK Awake");
        //牛蛙SDK
        if (mFocused)
        {
            resumeController();
        }

        InitPress();
    }

    private void OnApplicationFocus(bool focus)
    {
        mFocused = focus;
        if (mFocused)
        {
            resumeController();
        }
        else
        {
            // Removing the listener while unfocused stops messages; resumeController registers it
            // again.
            pauseController();
        }
    }

    private void OnDestroy()
    {
        mController.removeListener();
        mController = null;
    }

    void resumeController()
    {
        if (mController != null)
        {
            mController.setListener();//必须调用，未调用将收不到消息
            mController.enableMFI(1);
            mController.setVibrate(1, 0.5f, 0.5f);
            if (LOG.Log)
            {
                // Only the first pad in the list is logged.
                AndroidJavaObject[] controllers = mController.getPadList();
                if (controllers.Length > 0)
                {
                    PadInfo info;
                    info = new PadInfo(controllers[0]);
                    Debug.Log("Mac info:" + info.getMac());
                    Debug.Log("Name info:" + info.getName());
                    Debug.Log("Type info:" + info.getType());
                    Debug.Log("Version info:" + info.getVersion());
                }
                else
                {
                    Debug.Log("null controller");
                }
            }
        }
    }

    void pauseController()
    {
        if (mController != null)
        {
            mController.setVibrate(1, 0.5f, 0.5f);
            if (LOG.Log)
            {
                int[] key_codes = { 96, 97 };
                Debug.Log("isKeyDown:" + mController.isKeyDown(1, key_codes));
            }
            mController.removeListener();
        }
    }

    void onKeyDown(string message)
    {
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(message);
        int KeyCode = json["KeyCode"].AsInt;
        int action = json["action"].AsInt;
        int controllerId = json["controllerId"].AsInt;
        // No scene check happens here; _OnClick applies it.
        MyKeyDown(KeyCode, action, controllerId);
    }

    void onKeyUp(string message)
    {
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(message);
        int KeyCode = json["KeyCode"].AsInt;
        int action = json["action"].AsInt;
        int controllerId = json["controllerId"].AsInt;
        MyKeyUp(KeyCode, action, controllerId);
    }

    void onKeyPressure(string message)
    {
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(message);
        int KeyCode = json["KeyCode"].AsInt;
        float pressure = json["pressure"].AsFloat;
        int action = json["action"].AsInt;
        int controllerId = json["controllerId"].AsInt;
        // Only the key, action and controller id are forwarded to MyKeyPress.
        MyKeyPress(KeyCode, action, controllerId);
    }

    void onLeftStick(string message)
    {
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(message);
        float xAxis = json["xAxis"].AsFloat;
        float yAxis = json["yAxis"].AsFloat;
        int controllerId = json["controllerId"].AsInt;
        MyLeftTouch(xAxis, yAxis, controllerId);
    }

    void onRightStick(string message)
    {
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(message);
        float xAxis = json["xAxis"].AsFloat;
        float yAxis = json["yAxis"].AsFloat;
        int controllerId = json["controllerId"].AsInt;
        MyRightTouch(xAxis, yAxis, controllerId);
    }

    void onStateEvent(string message)
    {
        SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(message);
        int action = json["action"].AsInt;
        int controllerId = json["controllerId"].AsInt;
        MyStateEvent(action, controllerId);
    }

    void Update()
    {
        // Counting stops once the value drops to -0.1 or below, so it never runs down without
        // limit. A value below 0 means the ride cooldown has expired.
        if (right_touch_click_time > -0.1f)
        {
            right_touch_click_time -= Time.deltaTime;
        }
    }

    //自己的方法
    public void MyKeyDown(int keyCode, int action, int controllerId)
    {
        // Key-down clicks immediately, with no debounce.
        _OnClick(keyCode);
    }
    public void MyKeyUp(int keyCode, int action, int controllerId)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }
        if (LOG.Log)
        {
            Debug.Log("MyKeyUp keyCode:" + keyCode + " action:" + action + " controllerId:" + controllerId);
        }
    }
    public void MyKeyPress(int keyCode, int action, int controllerId)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }
        if (LOG.Log)
        {
            Debug.Log("MyKeyPress keyCode:" + keyCode + " action:" + action + " controllerId:" + controllerId);
        }

        DoPress(keyCode);
    }

    public void MyLeftTouch(float xAxis, float yAxis, int controllerId)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }
        // Axes are stored only in the map scene. Outside it the last stored values stay, but
        // GetDir returns zero.
        this.xAxis = xAxis;
        this.yAxis = yAxis;
    }
    public void MyRightTouch(float xAxis, float yAxis, int controllerId)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        // The stick must first rest inside ±0.95 to arm right_touch_click. A push past 0.95 then
        // calls SetRide(true) once and disarms it. For y values 0.0, 0.97, 0.98, only one call
        // happens, and only if 0.2s have passed since the last toggle. A push below -0.95 calls
        // SetRide(false) the same way.
        if (yAxis > 0.95f)
        {
            if (right_touch_click && right_touch_click_time < 0.0f)
            {
                right_touch_click_time = click_time;
                UnitySingleton<PlayerManager>.Instance.MainPlayer.SetRide(true);
            }
            right_touch_click = false;
        }
        else if (yAxis < -0.95f)
        {
            if (right_touch_click && right_touch_click_time < 0.0f)
            {
                right_touch_click_time = click_time;
                UnitySingleton<PlayerManager>.Instance.MainPlayer.SetRide(false);
            }
            right_touch_click = false;
        }
        else
        {
            right_touch_click = true;
        }
    }
    public void MyStateEvent(int action, int controllerId)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }

        if (LOG.Log)
        {
            Debug.Log("action:" + action + " controllerId:" + controllerId);
        }
    }

    /// <summary>
    /// 为了NGG组改的，获取左分并方向
    /// </summary>
    public Vector3 GetDir()
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return Vector3.zero;
        }
        // Stick x goes to world X and stick y to world Z, with Y left at 0.
        return new Vector3(xAxis, 0, yAxis);
    }

    //--------------------------------------------------------
    //解决播放器响应触控按钮与手柄键不一致的问题。
    //手柄响应时提前停止播放器响应
    private void OnSkill(int pos, bool use = true)
    {
        // Forwards the slot index and flag to Item_Skill.SetPosNGG.
        Item_Skill.SetPosNGG(pos, use);    
    }

    /// <summary>
    /// 按键输入处理
    /// </summary>
    public void _OnClick(int keycode)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }
        if (LOG.Log)
        {
            Debug.Log("_OnClick keyCode:" + keycode);
        }
        // Each listed key code maps to a skill slot through OnSkill or to a UI or targeting
        // handler. Listed-but-empty cases and any other code do nothing.
        switch (keycode)
        {
            case 96:
                OnSkill(2, true);
                break;
            case 97:
                OnSkill(1, true);
                break;
            case 99:
                OnSkill(3, true);
                break;
            case 100:
                OnSkill(0, true);
                break;
            case 102:
                UILeft_new.OnClickNGG();
                break;
            case 104:
                //主角目标
                UnitySingleton<DataManager>.Instance.ChangeToNextTarget(true);

                break;
            case 103:
                //切换技能
                UIEffect.OnClickNGG();
                break;
            case 105:
                //跳过剧情
                UIBottomRight.OnClickNGG();
                break;
            case 19:
                OnSkill(4, true);
                break;
            case 20:
                OnSkill(6, true);
                break;
            case 21:
                OnSkill(5, true);
                break;
            case 4:
            case 22:
            case 106:
            case 107:
            case 108:
            case 198:
            default:
                break;
        }
    }
}
