/*
 * Runs a HUD overlay window. It plays timed effects and tip labels, toggles the path-finding and
 * auto-fight indicators, and shows the red-packet button. ShowEffect records position and lifetime
 * and starts an asynchronous load, whose callback SetQuestEffect instantiates the prefab under the
 * effect parent. FixedUpdate counts down both lifetimes, replays a queued level-up effect once
 * loading ends, runs the move cooldown, and acts on a static move request from OnClickNGG.
 */
using UnityEngine;

public class UIEffect : UIWindow
{
    private bool bInit = false;
    UILabel label = null;
    GameObject objEffect = null;
    GameObject objFindWay = null;
    GameObject objAutoFight = null;
    UILabel labAutoFightExp; 
    Transform eParent = null;
    HUDText sysBase = null;
    UISprite spr = null;
    GameObject move_Btn;
    UILabel lab_Num;
    GameObject vipIcon;
    //特效
    private int eID;
    private Vector3 sPos;
    private float delayTime_effect;
    private float delayTime_lab;

    /// <summary>
    /// Set while an effect asset load is pending; SetQuestEffect clears it.
    /// </summary>
    private bool bLoading;
    /// <summary>
    /// Static target name for the move button: the button shows only when this is non-empty, and
    /// ClearData resets it.
    /// </summary>
    public static string OrgName = string.Empty;
    private bool bMoveCool;
    /// <summary>
    /// Move cooldown in whole seconds, counted down in FixedUpdate; while bMoveCool is set, Move
    /// does not transfer again.
    /// </summary>
    private float moveCool = 2f;
    private float oneSeconds = 1f;
    private bool bShowLvUp;

    private bool bShowEffect = false;
    private bool bShowLab   = false;

    //拾取红包按钮
    GameObject objGetHongBao;
    private void Init()
    {
        if (bInit)
            return;

        bInit = true;

        label = base.transform.FindChild("Label_Tip").GetComponent<UILabel>();
        sysBase = base.transform.FindChild("sysBase").GetComponent<HUDText>();
        spr = base.transform.FindChild("Sprite").GetComponent<UISprite>();
        objFindWay = base.transform.FindChild("SprFindWay").gameObject;
        objAutoFight = base.transform.FindChild("SprAutoFight").gameObject;
        labAutoFightExp = objAutoFight.transform.FindChild("Lab_AutoExp").GetComponent<UILabel>();
        eParent = base.transform.FindChild("effect");
        move_Btn = objFindWay.transform.FindChild("Move_Btn").gameObject;
        lab_Num = move_Btn.transform.FindChild("Lab_Num").GetComponent<UILabel>();
        vipIcon = move_Btn.transform.FindChild("Bg_Vip").gameObject;

        objGetHongBao = base.transform.FindChild("Btn_WantOneHongBao").gameObject;

    }

    public  override void InitUI()
    {
        Init();

        Show();

        base.InitUI();
    }

    public  override void Show()
    {
        Init();

        label.text = string.Empty;
        if (UnitySingleton<DataManager>.Instance.bHaveOneHongBao)
        {
            ShowBtnHongBao(true);
        }

        base.Show();
    }

    public void ShowBtnHongBao(bool bShow)
    {
        Init();
        // Once the claimed count reaches OtherSetting.MaxHongBao, the button stays hidden whatever
        // bShow is. The DataManager flag is also cleared, so Show no longer requests the button.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("getredpacketcount") >= OtherSetting.MaxHongBao)
        {
            //已经领取全部的红包了
            objGetHongBao.SetActive(false);
            UnitySingleton<DataManager>.Instance.bHaveOneHongBao = false;
        }
        else
        {
            objGetHongBao.SetActive(bShow);
        }
    }

    void GetOneHongBao()
    {

    }

    public  override void Hide()
    {
        Init();

        //destory child
        for (int i = 0; i < eParent.childCount; i++)
        {
            // Destroy is deferred by Unity, so the children stay in place and the loop index
            // remains valid.
            Destroy(eParent.GetChild(i).gameObject, 0.1f);
        }
        base.Hide();
    }

    public void ShowEffect(int effectID, Vector3 pos, float dTime, int addType = 0, object addData = null)
    {
        // While effect 194 is loading, a request for 464 is queued in bShowLvUp, and FixedUpdate
        // replays it once loading ends.
        if (eID == 194 && effectID == 464)
        {
            if (bLoading)
            {
                bShowLvUp = true;
                return;
            }
        }

        // eID holds the effect shown or loading and is zeroed on expiry, so a repeat of the
        // current effect is ignored until then.
        if (eID == effectID)
            return;

        Show();

        sPos = pos;
        delayTime_effect = dTime;

        // If a load is still pending, this request only overwrites sPos and delayTime_effect,
        // which the pending load then uses; its effectID is dropped.
        DestroyEffect();
        if (!bLoading)
        {
            eID = effectID;
            LoadEffect(addType, addData);
        }
    }

    public void ShowLabel(int stringID, Vector3 pos, float dTime)
    {
        Show();
        label.text = UnitySingleton<DataManager>.Instance.GetString(stringID);
        label.transform.localPosition = pos;
        delayTime_lab = dTime;
        // The scale tween is rewound and re-enabled so every call replays it; FixedUpdate clears
        // the text after dTime.
        label.transform.GetComponent<TweenScale>().ResetToBeginning();
        label.transform.GetComponent<TweenScale>().enabled = true;
        bShowLab = true; 
    }

    public void ShowFindWay(bool bshow)
    {
        // While a script is running, showing is refused but hiding still goes through.
        if(bshow && MyScriptController.startScript)
        {
            return;
        }
        // Unity's overloaded equality makes this true once the component is destroyed, so late
        // calls do nothing.
        if(this == null)
        {
            return;
        }
        Show();
        // Auto-fight stays on only if it already was and path-finding is being hidden, so the two
        // indicators are never shown together.
        objAutoFight.SetActive(!bshow && objAutoFight.activeSelf);
        objFindWay.SetActive(bshow);
        // When VIP entry 101 has a count above zero, the count text is empty and the VIP icon
        // shows; otherwise the owned count of the transfer goods is shown.
        lab_Num.text = MyVip.GetVipCountByIndex(101) > 0 ? string.Empty : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();
        vipIcon.SetActive((MyVip.GetVipCountByIndex(101) > 0));
        if(bshow)
        {
            ShowMoveTo();
        }
    }

    void ShowMoveTo()
    {
        switch(SceneManager.CurServerSceneType)
        {
            case ServerSceneType.EMPTY:
            case ServerSceneType.REGIONAI_TYPE_FAMILY:   //公会场景
            case ServerSceneType.REGIONAI_TYPE_UNCHARTED:   //仙境大作战
                 if(!string.IsNullOrEmpty(OrgName))
                 {
                     move_Btn.SetActive(true);
                 }
                 else
                 {
                     move_Btn.SetActive(false);
                 }
                break;
            default:
                move_Btn.SetActive(false);
                break;


        }
    }


    public void ShowAutoFight(bool bshow)
    {
        if(bshow)
        {
            if(MyScriptController.startScript || SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOADING)
            {
                return;
            }
        }
        Show();
        objFindWay.SetActive(false);
        objAutoFight.SetActive (bshow);
    }

    public void SetAutoFightExp(ulong exp, bool bShow)
    {
        if (bInit)
        {
            labAutoFightExp.gameObject.SetActive(bShow && exp != 0);
            // The label is hidden when bShow is false or exp is zero; the text is still updated
            // either way.
            labAutoFightExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500120),Helper.GetNumShowString(exp, Helper.eMyNumFormat.Minus));
        }
    }

    public void ShowQuestNormalTip(string str)
    {
        sysBase.Add(str, EMyColor.White, 0, ShowHUDType.CENTER2, 20, spr);
    }

    //特效
    public void LoadEffect(int addType, object addData)
    {
        bLoading = true;
        add_type = addType;
        add_data = addData;
        // The coroutine runs on the App singleton rather than this window, so it keeps going if
        // this object is deactivated.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(eID), new LoadedHander(SetQuestEffect)));
    }
    private int add_type;
    private object add_data;
    private void SetQuestEffect(AssetBundleLoadAssetOperation request)
    {
        GameObject temp = request.GetAsset<GameObject>();

        // A null asset still clears bLoading below, so a failed load does not block later effects.
        if (temp != null)
        {
            objEffect = Instantiate<GameObject>(temp);
            objEffect.transform.parent = eParent;
            objEffect.transform.localPosition = sPos;
            objEffect.transform.localScale = Vector3.one;
            objEffect.SetActive(true);
            bShowEffect = true;
        }
        bLoading = false;
        add_type = 0;
        add_data = null;
    }
    
    void FixedUpdate()
    {
        if (bShowEffect)
        {
            // Inside FixedUpdate, Unity returns the fixed step for Time.deltaTime, so dTime 3 at a
            // 0.02 step expires after about 150 steps.
            delayTime_effect -= Time.deltaTime;

            if (delayTime_effect < 0)
            {
                eID = 0;
                DestroyEffect();
                bShowEffect = false;
            }
        }

        if (bShowLab)
        {
            delayTime_lab -= Time.deltaTime;

            if (delayTime_lab < 0)
            {
                label.text = string.Empty;
                bShowLab = false;
            }

        }

        if (bShowLvUp)
        {
            if (!bLoading)
            {
                ShowEffect(464, new Vector3(0, 270f, 0), 3f);
                bShowLvUp = false;
            }
        }
        if(bMoveCool)
        {
            // oneSeconds removes one from moveCool each second; once moveCool reaches zero after
            // about two seconds, it resets to 2 and Move may transfer again.
            oneSeconds -= Time.fixedDeltaTime;
            if (oneSeconds <= 0.01f)
            {
                oneSeconds = 1f;
                moveCool--;
            }
            if (moveCool <= 0.01f)
            {
                moveCool = 2f;
                bMoveCool = false;
            }
        }
        UpdateNGG();
    }

    public void DestroyEffect()
    {
        if (objEffect != null)
        {
            Destroy(objEffect);
        }
    }

    public static void ClearData()
    {
        OrgName = string.Empty;
    }

    public void Move()
    {
        // A nonzero CarriageID blocks the move and shows message 150410 instead.
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID != 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150410, MessageDisposType.NULL, null);
            return;
        }
        if(!string.IsNullOrEmpty(OrgName))
        {
            PosItem info = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(OrgName);
            // When the target map has type 101 and the current map does not, a confirmation to
            // enter it is shown instead of moving. Otherwise a quest transfer starts if the
            // cooldown is off.
            if(UnitySingleton<SceneManager>.Instance.GetMapType((int)info.mapid) == 101 && UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) != 101)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.tragetquest.SetTargetMap(info.mapid);
                string strChange = string.Format(UnitySingleton<DataManager>.Instance.GetString(150368), UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)info.mapid)));
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, strChange, MessageDisposType.EnterRoom, null);
            }
            else
            {
                if (!bMoveCool)
                {
                    TransferManager.Transfer_Quest(OrgName);
                    bMoveCool = true;
                }
            }

        }
    }
    /// <summary>
    /// A static flag lets OnClickNGG, which has no instance, ask the live window to move; UpdateNGG
    /// consumes it on the next FixedUpdate.
    /// </summary>
    private static bool _update_NGG = false;
    public static void OnClickNGG()
    {
        _update_NGG = true;
    }

    private void UpdateNGG()
    {
        if (_update_NGG)
        {
            _update_NGG = false;
            if (move_Btn != null)
            {
                // When the move button is hidden, the request is dropped rather than kept.
                if (move_Btn.gameObject.activeSelf)
                {
                    Move();
                }
            }
        }
    }
}
