/*
 * Shows the logo, and once the static bStart flag is raised waits 1.5 s, then switches the app to
 * the version-check state, whose listener opens the data check window. That window sets bDestory,
 * which makes Update destroy this logo window.
 */
using UnityEngine;
using System.Collections;

public class UIStart : UIWindow
{
    public static bool bStart = false;
    public static bool bDestory = false;
    void Update()
    {
        if (bStart)
        {
            Wait();
            bStart = false;
        }

        if (bDestory)
        {
            bDestory = false;
            DestroyImmediate(gameObject);
        }
    }

    void Wait()
    {
        App.Instance.StartCoroutine(_Wait());
    }

    IEnumerator _Wait()
    {
        yield return new WaitForSeconds(1.5f);
        OnLogoEnd();
    }

    public void OnLogoEnd()
    {
        AppState.AddListener(OnCheckVersion, EAppState._01_CheckVersion);
        AppState.SetState(EAppState._01_CheckVersion);
    }

    void OnCheckVersion(params object[] info)
    {
        UIManager.Instance.Open(UI_ID_NAME.UICheckData);
    }

    void Awake()
    {
        transform.FindChild("Logo").gameObject.SetActive(true);
    }
}
