/*
 * Runs the Mol compose panel. It has a scrolling list of tag buttons built from DataManager on
 * first use, and a detail area with the currency cost, up to two required items, the result and
 * its properties. A make action sends a compose request. InitComponent caches widgets and builds
 * the tags. Show resets the detail area and then either selects a given id or scrolls the list to
 * its top. Button clicks parse ids from the clicked object's name and call SetMakeDetailinfo,
 * which redraws only when the id changes. The static bMakeSuccess, polled in FixedUpdate, forces a
 * redraw of the current recipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMolMake : MonoBehaviour {



    private bool bInit = false;
    private List<Item_MolMakeTag> molTags = new List<Item_MolMakeTag>();

    /// <summary>
    /// Polled by FixedUpdate. Any positive value forces a redraw of the current recipe, and exactly
    /// 1 also plays the compose effect. It is reset to 0 once handled.
    /// </summary>
    public static int bMakeSuccess = 0;

    //显示上左侧
    private UITable uiTable;
    private UIPanel uiPanel;
    private SpringPanel spanel;

    private Transform firstCheck;
    private Transform secondCheck;

    private Item_MolMake itemCurrency;
    private Item_MolMake itemResult;
    /// <summary>
    /// Slots for the two required items. Indexes 0 and 1 match needMoling entries 0 and 1.
    /// </summary>
    private Item_MolMake[] itemMolings = new Item_MolMake[2];

    private int NeedLevel = 0;
    private int curMakeID = 0;

    private UILabel labProInfo;
    private UILabel labSuccess;
    private UILabel labMakeLevel;
    private ParticleSystem parMakeEffect;

    /// <summary>
    /// Clones the template "Btn_O_" once per tag and stacks the clones 80 units apart downward (tag
    /// 0 at y=-80, tag 1 at y=-160). It then destroys the template, so it can run only once;
    /// InitComponent's bInit guard keeps it to one call.
    /// </summary>
    private void SetMakeTag()
    {
         // 添加合成系统类
        var molTageList = UnitySingleton<DataManager>.Instance.GetMolMakeTagList();
        Transform firstMakeButton = uiTable.transform.FindChild("Btn_O_");
        for (int i = 0; i < molTageList.Count; i ++)
        {
            var makeB = Instantiate(firstMakeButton);
            var makeC = makeB.GetComponent<Item_MolMakeTag>();
            makeC.SetData(molTageList[i]);
            makeB.parent = uiTable.transform;
            makeB.localScale = Vector3.one;
            makeB.gameObject.SetActive(true);
            makeB.localPosition = new Vector3(0, -80*(i+1), 0);
            molTags.Add(makeC);
        }
        Destroy(firstMakeButton.gameObject);
    }

    /// <summary>
    /// Asks each tag in turn to accept the id. The first that does gives its index and type, and
    /// the index sets the scroll target y = 234 + index*80 (index 2 gives 394). If none accepts,
    /// both stay 0, so the list scrolls to y=234 and every tag plays the tween for type 0.
    /// </summary>
    private void SetMolMakeTageSelect(int mmID)
    {
        int targetPos = 0;
        int targetType = 0;
        for (int i = 0; i < molTags.Count; i++)
        {
            if (molTags[i].SetCheck(mmID, firstCheck, secondCheck)){
                targetPos = i;
                targetType = molTags[i].GetTagType();
                break;
            }
        }
        int pos = 234+targetPos * 80;
        SetMakeDetailinfo(mmID);
        for (int i = 0; i < molTags.Count; i++)
        {
            molTags[i].PlayTweenByType(targetType);
        }
        spanel.target = new Vector3(502, pos);
        spanel.enabled = true;
        SetUITabelPosition();
    }

    //点击左边合成第一个按钮
    public void ClickMakeO(GameObject obj)
    {
        // The name after "Btn_O_" must split into exactly two parts, type then id, e.g.
        // "Btn_O_3_1005" gives type 3 and id 1005. Other shapes are ignored. int.Parse throws on a
        // non-numeric id, while a type that fails to parse becomes 0.
        string[] keyPars = obj.name.Replace("Btn_O_", string.Empty).Split('_');
        if (keyPars.Length != 2)
        {
            return;
        }
        int mmID = int.Parse(keyPars[1]);
        int type = 0;
        int.TryParse(keyPars[0], out type);
        SetMakeDetailinfo(mmID);
        // The first-level check mark is moved onto the clicked button, and the second-level mark
        // is hidden since no sub-option is picked yet.
        firstCheck.parent = obj.transform;
        firstCheck.localPosition = Vector3.zero;
        firstCheck.gameObject.SetActive(true);
        for (int i = 0; i < molTags.Count; i++)
        {
            molTags[i].PlayTweenByType(type);
        }

        secondCheck.gameObject.SetActive(false);

        // The scroll target comes from the tag type, not the button's position: type 1 gives y=234
        // and type 3 gives y=394.
        spanel.target = new Vector3(502, 234 + (type-1) * 80);
        spanel.enabled = true;

        SetUITabelPosition();
    }
    //点击左边合成第二个按钮
    public void ClickMakeT(GameObject obj)
    {
        // Same name format with the prefix "Btn_T_". Only the id part is used, and no scrolling or
        // tweening happens.
        string[] keyPars = obj.name.Replace("Btn_T_", string.Empty).Split('_');
        if (keyPars.Length != 2)
        {
            return;
        }
        int mmID = int.Parse(keyPars[1]);
        SetMakeDetailinfo(mmID);
        secondCheck.parent = obj.transform;
        secondCheck.localPosition = Vector3.zero;
        secondCheck.localScale = Vector3.one;
        secondCheck.gameObject.SetActive(true);
        // The first-level mark moves two levels up from the clicked button, so both marks show at
        // once.
        firstCheck.parent = obj.transform.parent.parent;
        firstCheck.localPosition = Vector3.zero;
    }

    // 根据当前已有的魔灵列表弹出左侧一堆合成方式[魔灵id]
    public void Show(int wantShowID)
    {
        // Shows the empty detail area and zeroes curMakeID before any selection, so
        // SetMakeDetailinfo redraws wantShowID even when it equals the previous id.
        InitComponent();
        ShowEmptyUI();
        curMakeID = 0;
        uiTable.repositionNow = true;
        SetUITabelPosition();
        // A positive id preselects its recipe. 0 or less hides both marks and scrolls to the top.
        if (wantShowID > 0)
        {
            SetMolMakeTageSelect(wantShowID);
        }
        else
        {
            firstCheck.gameObject.SetActive(false);
            secondCheck.gameObject.SetActive(false);
            spanel.target = new Vector3(502, 234);
            spanel.enabled = true;
        }
        gameObject.SetActive(true);
    }
    public void SetUITabelPosition()
    {
        // Pins the table to a fixed local offset. It is called after each scroll change and on
        // Show.
        uiTable.transform.localPosition = new Vector3(1, 15);
    }

    /// <summary>
    /// Disables the spring before restoring the panel's position and clip offset so it does not
    /// pull the panel back. The next Show then starts from the top with tweens reset to type 0.
    /// </summary>
    public void Hide()
    {
        curMakeID = 0;
        for (int i = 0; i < molTags.Count; i++)
        {
            molTags[i].PlayTweenByType(0);
        }
        spanel.enabled = false;
        uiPanel.transform.localPosition = new Vector3(502, 234);
        uiPanel.clipOffset = Vector2.zero;
        gameObject.SetActive(false);
    }

    public void ShowMolHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(99758, 100242, NGUIText.Alignment.Left);
    }

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        firstCheck = transform.FindChild("TranCheckO");
        secondCheck = transform.FindChild("TranCheckT");
        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        uiTable = uiPanel.transform.FindChild("Table").GetComponent<UITable>();
        itemCurrency = transform.FindChild("Item_MolCurrency").GetComponent<Item_MolMake>();
        itemResult = transform.FindChild("Item_MolResult").GetComponent<Item_MolMake>();
        itemMolings[0] = transform.FindChild("Item_Mol_1").GetComponent<Item_MolMake>();
        itemMolings[1] = transform.FindChild("Item_Mol_2").GetComponent<Item_MolMake>();
        labProInfo = transform.FindChild("LabPro").GetComponent<UILabel>();
        spanel = transform.FindChild("Panel").GetComponent<SpringPanel>();
        labSuccess = transform.FindChild("LabSuccess").GetComponent<UILabel>();
        labMakeLevel = transform.FindChild("LabNeedLevel").GetComponent<UILabel>();
        parMakeEffect = transform.FindChild("Fx_HeCheng").GetComponent<ParticleSystem>();
        SetMakeTag();
    }

    public void TryToMake()
    {
        // Composing is refused with a system tip in three server scene types. Otherwise the
        // request goes out only when a recipe is selected and the currency and both item slots
        // report enough.
        ServerSceneType curtype = SceneManager.CurServerSceneType;
        if (curtype == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || curtype == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND || curtype == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
            return;
        }
        if (curMakeID == 0)
        {
            return;
        }
        if (!itemCurrency.GetIsEnough())
        {
            return;
        }
        for (int i = 0; i < 2; i++)
        {
            if (!itemMolings[i].GetIsEnough())
            {
                return;
            }
        }
        MSGC2S_MOLING_COMPOSE req = new MSGC2S_MOLING_COMPOSE();
        req.listid = curMakeID ; 
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req)); 
    }

    /// <summary>
    /// Locks every slot and clears the three text labels. It calls InitComponent so it also works
    /// before the first Show.
    /// </summary>
    private void ShowEmptyUI()
    {
        InitComponent();
        itemCurrency.ShowLock();
        itemMolings[0].ShowLock();
        itemMolings[1].ShowLock();
        itemResult.ShowLock();
        labProInfo.text = string.Empty;
        labSuccess.text = string.Empty;
        labMakeLevel.text=string.Empty;
    }

    /// <summary>
    /// Redraws the detail area for a recipe id and skips the work when the id equals curMakeID;
    /// callers that need a refresh zero curMakeID first. An id of 0 shows the empty UI. An id
    /// missing from config also shows the empty UI but stays stored in curMakeID.
    /// </summary>
    private void SetMakeDetailinfo(int makeID)
    {
        if (makeID == curMakeID)
        {
            return;
        }
        curMakeID = makeID;
        if (curMakeID == 0)
        {
            ShowEmptyUI();
            return;
        }
        MolMakeInfo molMakeInfo = UnitySingleton<DataManager>.Instance.GetMolMakeInfoByID(makeID);
        if (molMakeInfo == null)
        {
            ShowEmptyUI();
            return;
        }
        NeedLevel = molMakeInfo.NeedLevel;
        // Only the first currency entry is shown.
        if (molMakeInfo.needCurrency.Count > 0)
        {
            itemCurrency.SetCurrencyShow(molMakeInfo.needCurrency[0]);
        }
        else
        {
            itemCurrency.ShowLock();
        }
        List<MyMolServerInfo> useMol = new List<MyMolServerInfo>();
        // For each of the two slots, shows the instance GetMyMolMaxForIndex returns at its level,
        // or level 1 with id 0 when the player has none. Only instances that exist go into useMol
        // for the exp total. Slots beyond needMoling's count are locked.
        for (int i = 0; i<2; i++)
        {
            if (i<molMakeInfo.needMoling.Count)
            {
                MyMolServerInfo tempInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyMolMaxForIndex(molMakeInfo.needMoling[i].MolIndex);
                if (tempInfo == null)
                {
                    itemMolings[i].SetMolingShow(molMakeInfo.needMoling[i].MolIndex, 1, 0, true);
                }
                else 
                {
                    itemMolings[i].SetMolingShow(molMakeInfo.needMoling[i].MolIndex, tempInfo.MolLevel, tempInfo.molID, true);
                    useMol.Add(tempInfo);
                }
            }
            else 
            {
                itemMolings[i].ShowLock();
            }
        }

        labSuccess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501701), molMakeInfo.Ratio);
        // Picks one of two string templates depending on whether the player's level reaches
        // NeedLevel.
        if (NeedLevel <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)
        {
            labMakeLevel.text= string.Format(UnitySingleton<DataManager>.Instance.GetString(100171), Helper.GetGameLevelCNShow(NeedLevel));
        }
        else 
        {
            labMakeLevel.text= string.Format(UnitySingleton<DataManager>.Instance.GetString(503128), Helper.GetGameLevelCNShow(NeedLevel));
        }
        // Sums the exp each owned required item yields at its level. The result's preview level
        // comes from that total, e.g. items worth 300 and 500 pass 800 to GetMolLevelByExp.
        uint allSacrificeExp = 0;
            

        if (useMol.Count > 0)
        {
            for (int i = 0; i < useMol.Count; i++)
            {
                allSacrificeExp += (uint)UnitySingleton<DataManager>.Instance.GetMyMolFJExpByIndexLv(useMol[i].MolIndex, useMol[i].MolLevel);
            }
        }

        int curlevel = UnitySingleton<DataManager>.Instance.GetMolLevelByExp(molMakeInfo.ResultTarget, allSacrificeExp);
        itemResult.SetMolingShow(molMakeInfo.ResultTarget, curlevel, 0, false);

        MolDInfo makeCinfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(molMakeInfo.ResultTarget);
        // A missing result config or level entry returns early and leaves labProInfo with its
        // previous text.
        if (makeCinfo == null)
        {
            return;
        }
        MolLevelInfo molLvInfo = makeCinfo.GetLevelInfo(curlevel);
        if (molLvInfo == null)
        {
            return;
        }
        string proStr = string.Empty;
        for (int i = 0; i < molLvInfo.propList.Count; i++)
        {
            if (!string.IsNullOrEmpty(proStr))
            {
                proStr += "\n";
            }
            proStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(molLvInfo.propList[i].Type, molLvInfo.propList[i].Value);
        }
        labProInfo.text = proStr;
   }

    /// <summary>
    /// Does nothing until initialized, since parMakeEffect is only cached by InitComponent.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit)
        {
            return;
        }
        if (bMakeSuccess > 0)
        {
            if (bMakeSuccess == 1)
            {
                parMakeEffect.Play();
            }
            bMakeSuccess = 0;
            // curMakeID is copied and zeroed first, because SetMakeDetailinfo returns early when
            // given the id it already holds.
            int temp = curMakeID;
            curMakeID = 0;
            SetMakeDetailinfo(temp);
        }
    }

}
