/*
 * Loading screen. Awake caches its children and primes the dynamic font once per run. It then
 * either shows the standard panel with a tip, a random background and a fill bar, or, when the
 * previous server scene was the arena type, hides that panel and loads an arena loading prefab
 * asynchronously. FixedUpdate moves the bar on its own, whatever the real progress, and the
 * background comes from a coroutine that loads its asset bundle and then unloads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILoading : MonoBehaviour
{
    private UISlider sliProcess;
    private UILabel labTip;
    private UITexture uiTexture;
    private GameObject objLoading;
    private GameObject uiArenaLoading;
    private GameObject UIKfBattleFLoading;
    private bool bInit;
    private bool ValueAdd;

    /// <summary>
    /// Counts the loading screens created in this run; being static, it carries over between
    /// instances.
    /// </summary>
    private static int startNum;
    static UILoading()
    {
        startNum = 0;
    }

    void Awake()
    {
        InitCompent();
        // Every screen after the first clears the texture set on the prefab before the background
        // coroutine assigns one.
        if (startNum > 0)
        {
            uiTexture.mainTexture = null;
        }
        startNum++;

        // Global.FontFixed makes the font priming run once per run rather than on every screen.
        if (!Global.FontFixed)
        {
            Global.FontFixed = true;
            FixDynamicFontBug();
        }

        if (SceneManager.preServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA)
        {
            objLoading.SetActive(true);

            if (uiArenaLoading != null)
            {
                Destroy(uiArenaLoading);
            }
            SetTip();
            SetBackground();
            SetProgress(0.0f);    
        }
        else
        {
            objLoading.SetActive(false);
            // The load runs on the App singleton, so when it finishes, ShowArenaLoading checks
            // whether this screen still exists.
            UnitySingleton<App>.Instance.StartCoroutine(
                AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.UI, "arenaloading"), "arenaloading",
                    typeof(GameObject), ShowArenaLoading));
        }
    }

    void ShowArenaLoading(AssetBundleLoadAssetOperation request)
    {
        // Unity's overloaded equality makes this true once the screen has been destroyed, so
        // nothing gets parented to a dead object.
        if (this == null)
        {
            return;
        }
        if (request != null)
        {
            GameObject prefab = request.GetAsset<GameObject>();
            if (prefab != null)
            {
                uiArenaLoading = Instantiate(prefab);
                if (uiArenaLoading != null)
                {
                    uiArenaLoading.transform.parent = this.transform;
                    uiArenaLoading.transform.localScale = Vector3.one;
                    uiArenaLoading.transform.localPosition = Vector3.zero;
                    uiArenaLoading.GetComponent<UIArenaLoading>().Show();
                }
            }
        }
    }
	
    public void FixDynamicFontBug()
    {
        var sb = new System.Text.StringBuilder(65000);
        int total = 0;
        foreach (var val in UnitySingleton<DataManager>.Instance.LanguageData.Values)
        {
            total += val.Length;
            // Text is collected until the running length passes 75000. The entry that crosses the
            // cap is not appended, and the loop stops there.
            if (total > 75000)
            {
                break;
            }
            sb.Append(val);
        }
		
        // The label's font settings are applied before Prepare, so the characters are requested
        // for labTip's font.
        labTip.UpdateNGUIText();
        NGUIText.Prepare(sb.ToString());
    }
	
    void InitCompent()
    {
        if (bInit)
            return;

        bInit = true;
        sliProcess = transform.FindChild("Loading/slider").GetComponent<UISlider>();
        labTip = transform.FindChild("Loading/Lab_Tip").GetComponent<UILabel>();
        uiTexture = transform.FindChild("Loading/bg").GetComponent<UITexture>();
        objLoading = transform.FindChild("Loading").gameObject;
        ValueAdd = true;
    }

    void FixedUpdate()
    {
        // The bar grows 0.006 per physics step, about 165 steps from 0 to the 0.99 snap, and then
        // stays at 1.
        if (ValueAdd)
        {
            sliProcess.value += 0.006f;
            if (sliProcess.value >= 0.99f)
            {
                sliProcess.value = 1.0f;
                ValueAdd = false;
            }
        }
    }

    void SetTip()
    {
        string currentTip = UnitySingleton<DataManager>.Instance.GetLoadingTips();
        // An empty tip from the data table falls back to the tip in app config.
        if (currentTip == string.Empty)
        {
            currentTip = DataManager.AppConfig._LoadingTips.Str;
        }
        labTip.text = currentTip;
    }

    void SetBackground()
    {
        // With no configured backgrounds, a default asset name is used. Otherwise one is picked at
        // random, since Random.Range with ints excludes the upper bound.
        if (OtherSetting.LoadingBG.Count <= 0)
        {
            StartCoroutine(TakeBgGround("loading_bg00"));
        }
        else
        {
            int id = Random.Range(0, OtherSetting.LoadingBG.Count);
            StartCoroutine(TakeBgGround(OtherSetting.LoadingBG[id]));
        }
    }

    IEnumerator TakeBgGround(string assetName)
    {
        string assetBundleName = Helper.GetAssetBundleName(AssetType.Texture, assetName);
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(Texture));
        if (request == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Load Error: " + assetName);
            }
            yield break;
        }
        yield return StartCoroutine(request);

        // The texture stays hidden for a frame while the new one is assigned and is turned back on
        // a frame later.
        uiTexture.enabled = false;
        yield return new WaitForEndOfFrame();
        Texture texture = request.GetAsset<Texture>();
        uiTexture.mainTexture = texture;
        yield return new WaitForEndOfFrame();
        uiTexture.enabled = true;
        texture = null;
        // The bundle is released only after the texture has been assigned.
        AssetBundleManager.UnloadAssetBundle(assetName);
    }

    void SetProgress(float sliValue)
    {
        InitCompent();
        // Values within 0.01 of either end snap to it, so 0.995 becomes 1 and 0.005 becomes 0.
        if (sliValue >= 0.99f)
        {
            sliValue = 1.0f;
        }
        if (sliValue <= 0.01f)
        {
            sliValue = 0;
        }
        sliProcess.value = sliValue;
    }
}
