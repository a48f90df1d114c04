/*
 * Shows the safe-lock state and the buttons that fit it, using the player's SafeFlag and
 * SafeQuestion values. ShowUI sets the label texts and button visibility from those two values,
 * and _Onclick sends button names to the set, change and clear sub-panels, to the lock message, or
 * to the unlock window. Locking also raises the static IsRefreshUI flag, and FixedUpdate then
 * redraws the panel.
 */
using UnityEngine;

public class UISafeLock : MonoBehaviour {
    bool bInit = false;
    UILabel labState;
    UILabel labSet;
    UILabel labLock;

    GameObject btnSet;
    GameObject btnChange;
    GameObject btnClear;
    GameObject btnLock;
    GameObject btnUnLock;

    UILockSet uiLockSet;
    UILockClear uiLockClear;
    UILockChange uiLockChange;

    int lockType = 0;
    int questionID = 0;
    public static bool IsRefreshUI = false;

    void Init()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;
        labState = transform.FindChild("Lab_state").GetComponent<UILabel>();
        labSet = transform.FindChild("lab_set").GetComponent<UILabel>();
        labLock = transform.FindChild("lab_lock").GetComponent<UILabel>();

        btnSet = transform.FindChild("Btn_Set").gameObject;
        btnChange = transform.FindChild("Btn_change").gameObject;
        btnClear = transform.FindChild("Btn_Clear").gameObject;
        btnLock = transform.FindChild("Btn_Lock").gameObject;
        btnUnLock = transform.FindChild("Btn_UnLock").gameObject;

        uiLockSet = transform.FindChild("UILockSet").GetComponent<UILockSet>();
        uiLockClear= transform.FindChild("UILockClear").GetComponent<UILockClear>();
        uiLockChange = transform.FindChild("UILockChange").GetComponent<UILockChange>();
    }
    public void ShowUI()
    {
        Init();
        // SafeFlag 0 is treated as unlocked; a SafeQuestion above 0 is treated as a question
        // already set.
        lockType = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag");
        questionID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeQuestion");
        labState.text = UnitySingleton<DataManager>.Instance.GetString(199931);
        if(lockType == 0)
        {
            labLock.text = UnitySingleton<DataManager>.Instance.GetString(199935);
            if(questionID > 0)
            {
                labSet.text = UnitySingleton<DataManager>.Instance.GetString(199932);
            }
            else
            {
                labSet.text = UnitySingleton<DataManager>.Instance.GetString(199934);
            }
        }
        else
        {
            labSet.text = UnitySingleton<DataManager>.Instance.GetString(199932);
            labLock.text = UnitySingleton<DataManager>.Instance.GetString(199933);
        }
        // With nothing set (0, 0), only Set shows. With a question set and flag 0, Change, Clear
        // and Lock show. With a question set and flag 1, Change, Clear and UnLock show.
        btnSet.SetActive(lockType == 0 && questionID == 0);
        btnChange.SetActive(questionID > 0);
        btnClear.SetActive(questionID > 0);
        btnLock.SetActive(lockType == 0 && questionID > 0);
        btnUnLock.SetActive(lockType == 1 && questionID > 0);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called with the clicked button's name, which must match the child names looked up in Init;
    /// other names are ignored.
    /// </summary>
    public void _Onclick(string name)
    {
        switch (name)
        {
            case "Btn_Set":
                uiLockSet.ShowUI();
                break;
            case "Btn_change":
                uiLockChange.ShowUI();
                break;
            case "Btn_Clear":
                uiLockClear.ShowUI();
                break;
            case "Btn_Lock":
                _SendLockMsg();
                // Makes the next FixedUpdate rerun ShowUI, which re-reads SafeFlag and
                // SafeQuestion as they stand at that moment.
                IsRefreshUI = true;
                break;
            case "Btn_UnLock":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                break;
        }
    }

    void _SendLockMsg()
    {
        MSGC2S_MISC_SAFE_LOCK msg = new MSGC2S_MISC_SAFE_LOCK();
        msg.nType = (uint)(MSGENUMMISC.MSG_MISC_SAFE_LOCK_LOCK);
        // Sent through SendNoCRC rather than Send.
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// FixedUpdate runs only while the panel is active, so a refresh requested while hidden waits
    /// until the panel is shown.
    /// </summary>
    private void FixedUpdate()
    {
        if(IsRefreshUI)
        {
            IsRefreshUI = false;
            ShowUI();
        }
    }
}
