/*
 * Star-up panel: shows the player's stage and star, an exp bar toward the current entry's needExp,
 * four attributes for the current and the next star entry, eight star icons and a model, and sends
 * a star-up request. ShowUI runs Init once and then SetData. SetData looks up the current
 * StarInfos by SHStairs and SHStar, and the next entry by id + 1 capped at maxID; the two
 * attribute lookups read from those entries. Init also starts an asynchronous effect load.
 * FixedUpdate polls the static IsRefreshUI and IsShowEffect flags. The FJ button opens the child
 * decompose panel, whose static red-dot check also feeds this panel.
 */
using UnityEngine;

public class UISHshengjie : MonoBehaviour
{
    bool bInit = false;
    UISprite sprExp;
    UILabel labExp;
    UILabel labJieji;

    /// <summary>
    /// Lowercase child names (Lab_ms, Lab_hp...) hold current values and capitalised ones (Lab_Ms,
    /// Lab_Hp...) hold next-star values, paired by name.
    /// </summary>
    UILabel curFh;
    UILabel nextFh;
    UILabel curHp;
    UILabel nextHp;
    UILabel curDef;
    UILabel nextDef;
    UILabel curAtk;
    UILabel nextAtk;

    UISprite[] uisprites = new UISprite[8];

    Item_UIModelShow model;

    /// <summary>
    /// Current entry, filled by SetData and read by _SendMsg and GetOnSHProByID; nStarInfos holds
    /// the next entry for GetNextOnSHProByID.
    /// </summary>
    StarInfos starInfos = new StarInfos();
    StarInfos nStarInfos = new StarInfos();

    UISHfenjie uiFenJie;

    GameObject objRed1;
    GameObject objRed2;

    public static bool IsRefreshUI = false;
    /// <summary>
    /// Other code sets this flag to play the effect once on the next FixedUpdate.
    /// </summary>
    public static bool IsShowEffect = false;
    UnityEngine.ParticleSystem effect;

    void Init()
    {
        if( bInit )
        {
            return;
        }
        bInit = true;
        sprExp = transform.FindChild("Obj_Bar/Spr_bar").GetComponent<UISprite>();
        labExp = transform.FindChild("Obj_Bar/Lab_num").GetComponent<UILabel>();
        labJieji = transform.FindChild("Lab_jieji").GetComponent<UILabel>();

        curFh = transform.FindChild("Lab_ms").GetComponent<UILabel>();
        nextFh = transform.FindChild("Lab_Ms").GetComponent<UILabel>();
        curHp = transform.FindChild("Lab_hp").GetComponent<UILabel>();
        nextHp = transform.FindChild("Lab_Hp").GetComponent<UILabel>();
        curDef = transform.FindChild("Lab_def").GetComponent<UILabel>();
        nextDef = transform.FindChild("Lab_Def").GetComponent<UILabel>();
        curAtk = transform.FindChild("Lab_atk").GetComponent<UILabel>();
        nextAtk = transform.FindChild("Lab_Atk").GetComponent<UILabel>();

        for (int i = 0; i < 8; i++)
        {
            uisprites[i] = transform.FindChild("Stars/Spr_Star"+(i+1)).GetComponent<UISprite>();
        }

        model = transform.FindChild("Model/ModelPos").GetComponent<Item_UIModelShow>();

        uiFenJie = transform.FindChild("UISHfenjie").GetComponent<UISHfenjie>();

        objRed1 = transform.FindChild("Btn_FJ/Spr_Red").gameObject;
        objRed2 = transform.FindChild("Btn_SJ/Spr_Red").gameObject;
        // The load coroutine runs on the App singleton, not on this panel, so it does not depend
        // on this panel's active state. It calls back into LoadUIEffect.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100005), 1, LoadUIEffect));
    }
    void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        // Unity's overloaded == reports a destroyed component as null, and the callback may arrive
        // after this panel has been destroyed.
        if (this == null)
            return;
        if (request != null)
        {
            GameObject newEffect = request.GetAsset<GameObject>();
            if (newEffect != null)
            {
                // Any earlier instance is destroyed before the new one is made, so the panel keeps
                // only one effect.
                if (effect != null)
                {
                    Object.Destroy(effect.gameObject);
                    effect = null;
                }
                effect = GameObject.Instantiate<GameObject>(newEffect).GetComponent<UnityEngine.ParticleSystem>();
                if (effect != null)
                {
                    // The effect is parented under this panel at a fixed local offset and unit
                    // scale.
                    effect.transform.parent = transform;
                    effect.transform.localPosition = new Vector3(-55, -1f, -180);
                    effect.transform.localScale = Vector3.one;
                    effect.gameObject.SetActive(true);
                }
            }
        }
    }

    public static bool HaveRedTip = false;
    /// <summary>
    /// Sets HaveRedTip when the current entry's needExp is met and the entry is below maxID. This
    /// is the same rule SetData uses for objRed2, but it does its own lookup.
    /// </summary>
    public static void CheckSJRed()
    {
        HaveRedTip = false;

        StarInfos nNEXTinfo = UnitySingleton<DataManager>.Instance.GetStarInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStairs, UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStar);
        if (nNEXTinfo == null)
        {
            return;
        }
        // At or past maxID there is no further star to reach, so no red dot is shown.
        if (nNEXTinfo.id >= UnitySingleton<DataManager>.Instance.shConfig.starCf.maxID)
        {
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStarExp >= nNEXTinfo.needExp)
        {
            HaveRedTip = true;
        }
    }

    public void ShowUI()
    {
        Init();
        SetData();
        gameObject.SetActive(true);
    }

    void SetData()
    {
        starInfos = UnitySingleton<DataManager>.Instance.GetStarInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStairs, UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStar);
        // If there is no entry for the current stage and star, every widget keeps its previous
        // contents.
        if (starInfos == null)
        {
            return;
        }
        // Example: id 10 with maxID 10 gives nIndex 11, which is capped to 10, so at the top both
        // columns show the same entry.
        int nIndex = starInfos.id + 1;
        if (nIndex >= UnitySingleton<DataManager>.Instance.shConfig.starCf.maxID)
        {
            nIndex = UnitySingleton<DataManager>.Instance.shConfig.starCf.maxID;
        }

        nStarInfos = UnitySingleton<DataManager>.Instance.GetStarInfoByID(nIndex);
        if (nStarInfos == null)
        {
            return;
        }
        labJieji.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530950), starInfos.stairs);

        // Builds plain "exp/need" text, such as "350/500".
        labExp.text = string.Format(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStarExp + "/" + starInfos.needExp);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStarExp >= starInfos.needExp)
        {
            sprExp.fillAmount = 1;
        }
        else
        {
            // The float cast on needExp forces float division: 350/500 gives 0.7. When needExp is
            // 0, any exp of 0 or more takes the first branch.
            sprExp.fillAmount = (float)(UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStarExp / (float)starInfos.needExp) * 1;
        }

        // Type 6454 is stored in hundredths: 1250 becomes 12.5 and is shown as "12.5%".
        curFh.text = string.Format((GetOnSHProByID(6454) / 100f) * 1 + "%");
        curHp.text = GetOnSHProByID(6451).ToString();
        curDef.text = GetOnSHProByID(6453).ToString();
        curAtk.text = GetOnSHProByID(6452).ToString();
        nextFh.text = MyColor.GetColor(string.Format((GetNextOnSHProByID(6454) / 100f) * 1 + "%"), EMyColor.Green);
        nextHp.text = MyColor.GetColor(GetNextOnSHProByID(6451).ToString(), EMyColor.Green);
        nextDef.text = MyColor.GetColor(GetNextOnSHProByID(6453).ToString(), EMyColor.Green);
        nextAtk.text = MyColor.GetColor(GetNextOnSHProByID(6452).ToString(), EMyColor.Green);

        for (int i = 0; i < 8; i++)
        {
            // Stars 1 to SHStar are lit, so SHStar 3 lights the first three icons and dims the
            // other five.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStar >= i + 1)
            {
                uisprites[i].spriteName = "star_01";
                uisprites[i].MakePixelPerfect();
            }
            else
            {
                uisprites[i].spriteName = "star_00";
                uisprites[i].MakePixelPerfect();
            }
        }

        model.ShowModel(starInfos.modelID, starInfos.modelPosY, starInfos.modelScale, -100, 8, 0.0f, true);

        // HaveRedTip on the decompose panel is static and may be stale, so it is recomputed before
        // being read.
        UISHfenjie.CheckRed();
        objRed1.SetActive(UISHfenjie.HaveRedTip);
        // Same rule as CheckSJRed, applied to the entry SetData has already loaded.
        objRed2.SetActive((UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStarExp >= starInfos.needExp && starInfos.id < UnitySingleton<DataManager>.Instance.shConfig.starCf.maxID));
    }
    /// <summary>
    /// Returns the value of the first attribute row whose type matches, or 0 when no row matches;
    /// GetNextOnSHProByID does the same on the next entry.
    /// </summary>
    int GetOnSHProByID(int id)
    {
        for (int i = 0; i < starInfos.SHProInfo.Count; i++)
        {
            if (id == starInfos.SHProInfo[i].type)
            {
                return starInfos.SHProInfo[i].value;
            }
        }
        return 0;
    }

    int GetNextOnSHProByID(int id)
    {
        for (int i = 0; i < nStarInfos.SHProInfo.Count; i++)
        {
            if (id == nStarInfos.SHProInfo[i].type)
            {
                return nStarInfos.SHProInfo[i].value;
            }
        }
        return 0;
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_FJ":
                uiFenJie.Show();
                break;
            case "Btn_SJ":
                _SendMsg();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checks exp first and then the max star; the first check that fails shows its tip and nothing
    /// is sent. Both checks use the entry from the last SetData.
    /// </summary>
    void _SendMsg()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.SHStarExp < starInfos.needExp)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900223));
            return;
        }
        if (starInfos.id >= UnitySingleton<DataManager>.Instance.shConfig.starCf.maxID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900224));
            return;
        }
        MSGC2S_STIGMATA_STARUP msg = new MSGC2S_STIGMATA_STARUP();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_STIGMATA_STARUP>(msg);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    void FixedUpdate()
    {
        // Redraws without activating the panel, unlike ShowUI.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            SetData();
        }
        // The flag is cleared even when the effect has not loaded yet, so a play request made
        // before loading finishes is dropped.
        if (IsShowEffect)
        {
            if (effect != null)
            {
                effect.Play();
            }
            IsShowEffect = false;
        }
    }
}
