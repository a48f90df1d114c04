/*
 * Registers this light with DataManager on Awake, enables it, and gives it hard shadows only when
 * ShadowQuality is 2.
 */
using UnityEngine;

public class ShadowLightControl : MonoBehaviour
{
	
	void Awake()
    {
        UnitySingleton<DataManager>.Instance.shadowLightC = this;

		GetComponent<Light> ().enabled = true;
        CheckShadowShow();
	}

    public void CheckShadowShow()
    {
        GetComponent<Light>().shadows = LocalSetting.SysSetting.ShadowQuality == 2 ? LightShadows.Hard : LightShadows.None;
    }
}
