/*
 * Builds a window that lists every configured deity demon, shows details for one of them, and
 * sends activate, upgrade and set-default requests to the server. Item_DeityDemon rows show level,
 * fight marker and red dot, and a clicked row writes its index into the static WantShowID.
 * Item_DeityPro rows show one property with its gain at the next level. UIDeityDemon reads the
 * static IDs in FixedUpdate, redraws, and clears each one back to 0, so outside code can ask for a
 * refresh just by setting one of them. CurShowSM, ErrorType and canUnLock hold the detail state
 * that the button handlers read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Item_DeityDemon : MonoBehaviour
{
    UISprite sprIcon;
    UISprite sprQuan;
    UILabel labName;
    UILabel labStar;

    GameObject objStar;

    GameObject objFight;

    public uint curShenMoIndex = 0;

    bool bInit;
    GameObject objRed;

    int NameIndex;

    /// <summary>
    /// Finds the child widgets by name; each public method calls this first, so a row works before
    /// SetData.
    /// </summary>
    void InitComponnet()
    {
        if (bInit) return;

        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("SprQuan").GetComponent<UISprite>();

        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();

        objStar = transform.FindChild("objstar").gameObject;

        labStar = transform.FindChild("Lab_Star").GetComponent<UILabel>();

        objRed = transform.FindChild("objRed").gameObject;

        objFight = transform.FindChild("ObjFight").gameObject;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(OneShenMo smInfo)
    {
        InitComponnet();
        gameObject.SetActive(true);

        NameIndex = smInfo.NameIndex;
        sprIcon.spriteName = smInfo.IconName;
        curShenMoIndex = smInfo.Index;

        Helper.SetGoodQualityName(sprQuan, smInfo.Quality);

        ShowLvData();
    }

    public void ShowLvData()
    {
        InitComponnet();

        // The local is the negation of ShenMoIsActive. As a result, the star and the "x" level
        // count show only for activated entries, and the name turns grey for locked ones.
        bool isActive = !PlayerManager.Instance.MainPlayer.ShenMoIsActive(curShenMoIndex);

        objStar.SetActive(!isActive);
        labStar.text = !isActive ? ("x" + PlayerManager.Instance.MainPlayer.GetShenMoLevel(curShenMoIndex).ToString()) : string.Empty;

        labName.text = DataManager.Instance.GetString(NameIndex);

        labName.color = !isActive ? Color.white : Color.grey;

        // The fight marker shows only on the entry the player has set as default.
        objFight.SetActive(curShenMoIndex == PlayerManager.Instance.MainPlayer.GetDefaultShenMo());

        CheckCanUpOrActive();
    }

    public void CheckCanUpOrActive()
    {
        InitComponnet();

        // An index of 0 means the row has no data yet, so the red dot keeps its previous state.
        if (curShenMoIndex == 0) return;

        bool isActive = PlayerManager.Instance.MainPlayer.ShenMoIsActive(curShenMoIndex);

        if (isActive)
        {
            int curLevel = PlayerManager.Instance.MainPlayer.GetShenMoLevel(curShenMoIndex);
            // The row for the current level holds the cost of the next upgrade. It is used the
            // same way in the detail view.
            ShenMoLevelInfo nextLevel = DataManager.Instance.GetShenMoLevelInfo(curShenMoIndex, curLevel);

            if (nextLevel == null || curLevel == DataManager.Instance.GetShenMoMaxLevel(curShenMoIndex))
            {
                objRed.SetActive(false);
            }
            else
            {
                // The red dot needs both currencies. For example, a cost of 500 gold and 20 lilian
                // with 600 gold and 10 lilian leaves it off.
                objRed.SetActive(GameCurrency.Gold >= nextLevel.NeedGold && GameCurrency.GetCurrency(EMoneyList.EML_LILIAN) >= nextLevel.NeedLilian);
            }
        }
        else
        {
            uint curFragment = PlayerManager.Instance.MainPlayer.GetShenMoFragment(curShenMoIndex);

            objRed.SetActive(curFragment >= DataManager.Instance.GetShenMoActiveNeedFragments(curShenMoIndex));
        }
    }

    void OnClick()
    {
        if (this.curShenMoIndex > 0)
        {
            // Only a request is stored here; UIDeityDemon.FixedUpdate opens the detail view and
            // resets the value to 0.
            UIDeityDemon.WantShowID = this.curShenMoIndex;
        }
    }
}

public class Item_DeityPro : MonoBehaviour
{
    UILabel labName;
    UILabel labChang;
    GameObject objUp;

    bool bInit = false;

    bool haveUp;

    int UpValue;

    void InitComponent()
    {
        if (bInit) return;

        bInit = true;

        labName =   transform.FindChild("LabName").GetComponent<UILabel>();
        labChang =  transform.FindChild("LabChange").GetComponent<UILabel>();
        objUp = transform.FindChild("sprUp").gameObject;

    }

    /// <summary>
    /// Displays a value as "name:current". The up arrow and the difference are prepared here but
    /// stay hidden until ShowUpInfo runs.
    /// </summary>
    public void SetData(int PIndex, int pCur, int pNext)
    {
        InitComponent();

        gameObject.SetActive(true);

        labName.text = DataManager.Instance.GetAddtionProName(PIndex) + ":" + pCur.ToString();
        labChang.text = "";
        UpValue = pNext - pCur;
        // A next value of 0 marks that there is no next level. For example, 120 to 150 gives
        // UpValue 30 and an arrow; 120 to 0 gives none.
        haveUp = UpValue > 0 && pNext > 0;
        objUp.SetActive(false);
    }

    /// <summary>
    /// Called after a confirmed upgrade, so the gain is shown briefly before the refresh rebuilds
    /// the rows.
    /// </summary>
    public void ShowUpInfo()
    {
        if (haveUp)
        {
            objUp.SetActive(true);
            labChang.text = UpValue.ToString();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}


public class UIDeityDemon : UIWindow
{
    /// <summary>
    /// Static request fields set from outside the window, for example by a clicked row. FixedUpdate
    /// acts on any that is nonzero and then clears it.
    /// </summary>
    public static uint WantShowID = 0u;

    public static uint defaultDeityID = 0u;

    public static uint changeInfoID = 0u;

    public static uint UpID = 0u;

    public static uint ActiveDeityID = 0u;


    //右边介绍
    UILabel labFP;
    UILabel labName;

    UILabel labSkillDesc;

    UISprite sprSKillIcon;

    UITexture texDeityDemon;
    
    GameObject objLock;

    GameObject objUpCost;

    UILabel labLilian;
    UILabel labGold;
    UISlider sliEx;
    UILabel labExp;

    UISprite sprStar;

    GameObject objUnLock;

    GameObject BtnFight;

    GameObject objNoGood;

    GameObject btnUnLock;

    UILabel labLockGoodName;

    UILabel labLockGoodFrom;

    bool bInit = false;

    //左边列表
    UIPanel panelList;
    UIGrid gridList;
    Transform tranCHeck;

    GameObject objUpRed;

    GameObject objActiveRed;

    List<OneShenMo> showList = new List<OneShenMo>();

    /// <summary>
    /// Five fixed property rows; ShowSMProperty hides those a level does not use.
    /// </summary>
    Item_DeityPro[] itemPros = new Item_DeityPro[5];

    ParticleSystem upEffect;

    ParticleSystem pyEffect;

    ParticleSystem jfEffect;

    /// <summary>
    /// Seconds the upgrade effect plays before the detail view is redrawn with the new level.
    /// </summary>
    float upRefreshTime = 1.5f;

    /// <summary>
    /// Cached results of the last check. RedTip only reads them and does not recheck.
    /// </summary>
    public static bool ActiveRed = false;
    public static bool UpRed = false;
    public static bool RedTip
    {
        get
        {
            return ActiveRed || UpRed ;
        }
    }

    bool bShowUpEffect;

    /// <summary>
    /// Name of the texture last requested. Only a loaded texture with this name is applied.
    /// </summary>
    string smIconName = string.Empty;

    public void ShowDHelp()
    {
        UIManager.Instance.ShowHelp(101202, 100242, NGUIText.Alignment.Left);
    }

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labFP = transform.FindChild("LabFP").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labSkillDesc = transform.FindChild("LabSkillDesc").GetComponent<UILabel>();
        sprSKillIcon = transform.FindChild("sprSkillIcon").GetComponent<UISprite>();

        texDeityDemon = transform.FindChild("TexShenMo").GetComponent<UITexture>();

        objUnLock = transform.FindChild("ObjUnLock").gameObject;
        objUpCost = transform.FindChild("ObjUpCost").gameObject;

        labLilian = objUpCost.transform.FindChild("LabLiLian").GetComponent<UILabel>();
        labGold = objUpCost.transform.FindChild("LabGold").GetComponent<UILabel>();
        sliEx = objUpCost.transform.FindChild("sliExp").GetComponent<UISlider>();
        labExp = sliEx.transform.FindChild("LabExp").GetComponent<UILabel>();

        sprStar = objUnLock.transform.FindChild("sprStar").GetComponent<UISprite>();

        BtnFight = objUnLock.transform.FindChild("Btn_Fight").gameObject;

        objUpRed = objUpCost.transform.FindChild("objRed").gameObject;

        objLock = transform.FindChild("ObjLock").gameObject;

        objNoGood = objLock.transform.FindChild("NoGood").gameObject;

        btnUnLock = objLock.transform.FindChild("Btn_UnLockMe").gameObject;

        labLockGoodName = objNoGood.transform.FindChild("LabGInfo").GetComponent<UILabel>();

        labLockGoodFrom = objNoGood.transform.FindChild("LabFrom").GetComponent<UILabel>();
        objActiveRed = btnUnLock.transform.FindChild("sprRed").gameObject;

        panelList = transform.FindChild("PanelList").GetComponent<UIPanel>();
        gridList = panelList.transform.FindChild("Grid").GetComponent<UIGrid>();
        tranCHeck =  panelList.transform.FindChild("Item_Check");

        pyEffect = transform.FindChild("peiyang_effect").GetComponent<ParticleSystem>();
        upEffect = transform.FindChild("shengxing_effect").GetComponent<ParticleSystem>();
        jfEffect = transform.FindChild("jiesuo").GetComponent<ParticleSystem>();

        // Binds the eight prefab rows Item_ListBase1 to Item_ListBase8. ShowShenMoList uses one
        // row per config, so it can only fill this many.
        for (int i = 1; i <= 8; ++i)
        {
            itemSList.Add(gridList.transform.FindChild("Item_ListBase" + i.ToString()).GetComponent<Item_DeityDemon>());
        }

        for (int i = 0; i < 5; i++)
        {
            itemPros[i] = transform.FindChild("ProList/Item_ProInfo" + (i + 1).ToString()).GetComponent<Item_DeityPro>();
        }

        objProAll = transform.FindChild("ObjAllProperty").gameObject;
        labProAllNum = objProAll.transform.FindChild("LabProAdd").GetComponent<UILabel>();
        labProAllName = objProAll.transform.FindChild("LabProName").GetComponent<UILabel>();
        labProFight = objProAll.transform.FindChild("LabProFight").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();

        InitComponent();
        SetData();
    }

    /// <summary>
    /// The requests are handled in a fixed order. A selection request is dropped while the upgrade
    /// effect plays, but it is still cleared.
    /// </summary>
    void FixedUpdate()
    {
        if (WantShowID > 0u)
        {
            if (WantShowID != CurShowSM && !bShowUpEffect)
            {
                ShowShenMoDetail(WantShowID);
            }

            WantShowID = 0u;
        }

        if (defaultDeityID > 0u)
        {
            RefreshDeityShwo(defaultDeityID);

            SetShenMoProTotal();

            defaultDeityID = 0u;
        }

        if (ActiveDeityID > 0u)
        {
            RefreshDeityShwo(ActiveDeityID);

            SetShenMoProTotal();

            ActiveDeityID = 0u;
            
            // The unlock effect plays only on an activation request, after the redraw.
            jfEffect.Play();
        }

        if (changeInfoID > 0u)
        {
            // Info changes for an entry that is not on screen are discarded without a redraw.
            if (changeInfoID == CurShowSM)
            {
                RefreshDeityShwo(changeInfoID);

                SetShenMoProTotal();

                pyEffect.Stop();
                pyEffect.Play();
            }

            changeInfoID = 0u;
        }

        if (UpID > 0u)
        {
            _UpShenMo();
            SetShenMoProTotal();
            UpID = 0u;
        }

        // When the countdown ends, the current entry is redrawn. This replaces the values that
        // _UpShenMo set for the effect with real ones.
        if (bShowUpEffect)
        {
            upRefreshTime -= Time.deltaTime;

            if (upRefreshTime <= 0.01f)
            {
                bShowUpEffect = false;

                uint id = CurShowSM;

                RefreshDeityShwo(id);
            }
        }
    }

    void RefreshDeityShwo(uint refreshID)
    {
        // Clearing CurShowSM gets past the same-id early return in ShowShenMoDetail(uint), so the
        // entry on screen is fully redrawn.
        CurShowSM = 0u;

        ShowShenMoDetail(refreshID);

        RefreshItemRed();

        RefreshAllItem();
    }

    void RefreshAllItem()
    {
        for (int i = 0; i < itemSList.Count; ++i)
        {
            itemSList[i].ShowLvData();
        }
    }

    void SetData()
    {
        CurShowSM = 0u;

        ShowShenMoList();

        uint defaultID = PlayerManager.Instance.MainPlayer.GetDefaultShenMo();

        // Without a default entry the first config is shown, so this needs at least one config.
        if (defaultID == 0u)
        {
            ShowShenMoDetail(showList[0]);
        }
        else
        {
            ShowShenMoDetail(defaultID);
        }

        SetShenMoProTotal();
    }

    void _UpShenMo()
    {
        // Upgrades of an entry that is not on screen do nothing here. The caller still recomputes
        // the total properties.
        if (UpID == CurShowSM)
        {
            for (int i = 0; i < 5; i++)
            {
                itemPros[i].ShowUpInfo();
            }

            bShowUpEffect = true;

            RefreshAllItem();

            sliEx.value = 0;
            upEffect.Stop();
            upEffect.Play();
            objUpRed.SetActive(false);
            // The progress bar is reset for the effect; the real values come back when the
            // countdown in FixedUpdate ends.
            labExp.text = "0/100";

            upRefreshTime = 1.5f;
        }
    }

    /// <summary>
    /// Set by ShowShenMoDetail: 0 can upgrade, 1 not enough gold, 2 not enough lilian, 3 at maximum
    /// level. Gold is checked first, so lacking both gives 1.
    /// </summary>
    int ErrorType = 0;
    public void TryToUp()
    {
        // Requests are blocked while the upgrade effect plays, so that the view on screen matches
        // the level the server upgrades.
        if (bShowUpEffect) return;

        if (ErrorType == 0)
        {
            //发送升级
            MSGC2S_GODRAGE_RANKUP mes = new MSGC2S_GODRAGE_RANKUP();
            mes.nGodRageID = CurShowSM;
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(mes));
        }
        else
        {
            switch (ErrorType)
            {
                case 1:
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(101602));
                    break;
                case 2:
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(101603));
                    break;
                case 3:
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100283));
                    break;
            }
        }

    }

    /// <summary>
    /// True only when the shown entry is locked and has enough fragments. Set in ShowShenMoDetail
    /// and reset when the entry changes.
    /// </summary>
    bool canUnLock;
    public void TryToAcitve()
    {
        if (canUnLock)
        {
            //发送激活魔神
            MSGC2S_GODRAGE_FRAGMENTCOMPOSE mes = new MSGC2S_GODRAGE_FRAGMENTCOMPOSE();
            mes.nGodRageIndex = CurShowSM;
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(mes));
        }
    }

    /// <summary>
    /// Sends the request without checking anything; the fight button is hidden for the entry that
    /// is already the default.
    /// </summary>
    public void TryToFight()
    {
        //设置为出战的神魔
        MSGC2S_GODRAGE_SETDEFAULT mes = new MSGC2S_GODRAGE_SETDEFAULT();
        mes.nGodRageID = CurShowSM;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(mes));
    }

    public static bool CheckDeityDemonRedPoint()
    {
        // Both checks run before the OR, so that both cached flags get updated.
        CheckHaveDeityDemonCanUp();
        CheckHaveDeityDemonCanActive();

        return (ActiveRed || UpRed);
    }
    /// <summary>
    /// 检测是否有可以激活的神魔
    /// </summary>
    public static bool CheckHaveDeityDemonCanActive()
    {
        ActiveRed = false;
        
        // Both flags stay false when the feature is unavailable or there is no player.
        if (!DataManager.Instance.FunctionCanUse(17, false)) return false;

        if (PlayerManager.Instance.MainPlayer == null) return false;

        for (int i = 0; i < DataManager.Instance.shenMoConfigs.Count; ++i)
        {
            uint SMIndex = DataManager.Instance.shenMoConfigs[i].Index;

            bool isActive = PlayerManager.Instance.MainPlayer.ShenMoIsActive(SMIndex);

            if (isActive) continue;

            uint curFragment = PlayerManager.Instance.MainPlayer.GetShenMoFragment(SMIndex);

            if (curFragment >= DataManager.Instance.shenMoConfigs[i].NeedFragments)
            {
                // Stops at the first locked entry that has enough fragments and sets the cached
                // flag.
                return ActiveRed = true;
            }
        }

        return false;
    }

    public static bool CheckHaveDeityDemonCanUp()
    {
        UpRed = false; 

        if (!DataManager.Instance.FunctionCanUse(17, false)) return false;

        if (PlayerManager.Instance.MainPlayer == null) return false;

        for (int i = 0; i < DataManager.Instance.shenMoConfigs.Count; ++i)
        {
            uint SMIndex = DataManager.Instance.shenMoConfigs[i].Index;

            bool isActive = PlayerManager.Instance.MainPlayer.ShenMoIsActive(SMIndex);

            if (!isActive) continue;

            OneShenMo smInfo = DataManager.Instance.shenMoConfigs[i];

            if (smInfo == null) continue;

            int curLevel = PlayerManager.Instance.MainPlayer.GetShenMoLevel(SMIndex);

            // Entries at or above MaxStarLv, or with no level row, can never light the upgrade
            // flag.
            if (curLevel >= smInfo.MaxStarLv) continue;

            ShenMoLevelInfo nextLevel = smInfo.GetShenMoLevelInfo(curLevel);

            if (nextLevel == null) continue;

            if (nextLevel != null && GameCurrency.Gold >= nextLevel.NeedGold && GameCurrency.GetCurrency(EMoneyList.EML_LILIAN) >= nextLevel.NeedLilian)
            {
                return UpRed = true;
            }
        }
        return false;
    }

    void SetShenMoProTotal()
    {
        if (PlayerManager.Instance.MainPlayer == null) return;

        // Adds up the properties of all owned entries, not only the one on screen.
        List<PropertyBase> allList = PlayerManager.Instance.MainPlayer.GetMyAllShenMoProperty();

        string proNameInfo = "";
        string proNum = "";

        float fCount = 0.0f;

        int type = Occupation.GetOccupationType(PlayerManager.Instance.MainPlayer.byOccupation);

        for (int i = 0; i < allList.Count; ++i)
        {
            // Names and values go into two labels with one line per property, so the columns line
            // up. For example, values 10 and 20 give "+10\n+20\n".
            proNameInfo += DataManager.Instance.GetAddtionProName(allList[i].Type) + "\n";
            proNum += "+" + allList[i].Value.ToString() + "\n";
            fCount += MySingleton<Helper>.Instance.GetFightPower(type, allList[i].Type, allList[i].Value, false);
        }

        // The fight power is summed as a float per occupation type and rounded up, so 41.2 shows
        // as 42.
        labProFight.text = DataManager.Instance.GetString(150000) + "+" + Mathf.CeilToInt(fCount).ToString();


        labProAllName.text = proNameInfo;
        labProAllNum.text = proNum;
    }

    GameObject objProAll;
    UILabel labProAllName;
    UILabel labProAllNum;
    UILabel labProFight;
    public void ShowMyProAll()
    {
        objProAll.SetActive(true);
    }
    public void CloseProAll()
    {
        objProAll.SetActive(false);
    }

    void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // Checking this against null skips the callback when the window was destroyed before the
        // load finished.
        if (this != null && request != null)
        {
            Texture tex = request.GetAsset<Texture>();

            // A load that finishes after the user switched entries has an old name and is
            // destroyed. For example, request A, then B: when A arrives, smIconName is already B.
            if (tex != null && tex.name == smIconName )
            {
                texDeityDemon.mainTexture = tex;

                texDeityDemon.enabled = true;
            }
            else if(tex != null && tex.name != smIconName)
            {
                Destroy(tex);
            }
        }
    }

    /// <summary>
    /// Index of the entry shown in the detail view; 0 means none, which forces the next
    /// ShowShenMoDetail call to redraw.
    /// </summary>
    uint CurShowSM = 0u;

    /// <summary>
    /// Fills the right-hand panel for one entry. Which controls show depends on whether it is
    /// activated: the upgrade cost and progress for an activated entry, the fragment requirement
    /// for a locked one. Sets ErrorType and canUnLock for the button handlers and finally moves the
    /// check marker to the entry's row.
    /// </summary>
    private void ShowShenMoDetail(OneShenMo smInfo)
    {
        if (smInfo == null) return;

        ErrorType = 0; 
        CurShowSM = smInfo.Index;

        SkillOne skillOone = DataManager.Instance.GetSkillByID(smInfo.SkillID);

        if (skillOone != null)
        {            
            sprSKillIcon.spriteName = skillOone.IconName;

            Skill_Lv skillLv = DataManager.Instance.GetSkillLVInfo(smInfo.SkillID, 1);

            if (skillLv != null)
            {
                // The level-1 skill text is filled from DescInfo, split on the full-width comma,
                // with each piece as one format argument.
                labSkillDesc.text = string.Format(DataManager.Instance.GetString(skillLv.LevelDesc), skillLv.DescInfo.Split('，'));
            }
        }

        labName.text = DataManager.Instance.GetString(smInfo.NameIndex);

        //检测上升和开启
        Player player = PlayerManager.Instance.MainPlayer;

        int curLvIndex = player.GetShenMoLevel(CurShowSM);

        ShenMoLevelInfo curLvInfo = smInfo.GetShenMoLevelInfo(curLvIndex);

        // The next level's row supplies the property gains. When it is missing, the rows show no
        // arrow.
        ShowSMProperty(curLvInfo, smInfo.GetShenMoLevelInfo(curLvIndex +1));

        float fightPower = curLvInfo.GetShenMoFightPower(Occupation.GetOccupationType(player.byOccupation));

        labFP.text = string.Format(DataManager.Instance.GetString(100063), Mathf.CeilToInt(fightPower));

        BtnFight.SetActive(player.GetDefaultShenMo() != CurShowSM);

        bool havaActive = player.ShenMoIsActive(CurShowSM);

        objUpCost.SetActive(havaActive);
        objLock.SetActive(!havaActive);
        objUnLock.SetActive(havaActive);

        // Locked entries use a separate texture. A load starts only when the name changes.
        string strTexInfo = !havaActive ? smInfo.NotActiveTextrueName : smInfo.TextrueName;

        if (!smIconName.Equals(strTexInfo))
        {
            smIconName = strTexInfo;
            App.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(smIconName, new LoadedHander(this.LoadedHander)));
        }

        if (havaActive)
        {
            bool isMax = curLvIndex >= smInfo.MaxStarLv;

            ErrorType = isMax ? 3 : 0;

            // The costs come from the current level's row. At maximum level they still drive the
            // colours, but the labels read "0".
            int cost = curLvInfo.NeedGold;
            int cost2 = curLvInfo.NeedLilian;

            labGold.text = !isMax ? cost.ToString() : "0";
            labLilian.text = !isMax ? cost2.ToString() : "0";

            if (GameCurrency.Gold < cost && ErrorType == 0)
            {
                ErrorType = 1;
            }

            if (GameCurrency.GetCurrency(EMoneyList.EML_LILIAN) < cost2 && ErrorType == 0)
            {
                ErrorType = 2;
            }

            labGold.color = GameCurrency.Gold < cost ? Color.red : Color.white;
            labLilian.color = GameCurrency.GetCurrency(EMoneyList.EML_LILIAN) < cost2 ? Color.red : Color.white;

            int curValue = player.GetShenMoZhuFu(CurShowSM);

            labExp.text = !isMax ? curValue.ToString() + "/" + smInfo.MaxBPoint.ToString() : "0/0";

            // The star sprite grows 35 units per level, so level 3 is 105 by 33.
            sprStar.SetDimensions(35 * curLvIndex, 33);

            // The blessing points fill the bar as a fraction of MaxBPoint; for example, 30 of 100
            // gives 0.3.
            float fExp = ((float)curValue / smInfo.MaxBPoint);

            sliEx.value = !isMax ? fExp : 0f;

            objUpRed.SetActive(ErrorType == 0);
        }
        else
        {
            //解锁的地方
            uint curFragment = player.GetShenMoFragment(CurShowSM);

            canUnLock = curFragment >= smInfo.NeedFragments;

            objActiveRed.SetActive(canUnLock);

            objNoGood.SetActive(!canUnLock);
            btnUnLock.SetActive(canUnLock);

            string needInfo = "";
            if (curFragment < smInfo.NeedFragments)
            {
                // The [ff0000]...[-] NGUI colour tags turn the count red while fragments are
                // short, as in 3/10.
                needInfo = DataManager.Instance.GetString(smInfo.FragmentName) + " [ff0000]" + curFragment.ToString() + "[-]/" + smInfo.NeedFragments;
            }
            else
            {
                needInfo = DataManager.Instance.GetString(smInfo.FragmentName) + " " + curFragment.ToString() + "/" + smInfo.NeedFragments;
            }
            labLockGoodName.text = string.Format(DataManager.Instance.GetString(101601), needInfo);

            labLockGoodFrom.text = DataManager.Instance.GetString(smInfo.GetWayDesc);
        }
        SetItemcheck(smInfo.Index, true);
    }

    void ShowShenMoDetail(uint smID)
    {
        // Returns early when the entry is already shown; RefreshDeityShwo clears CurShowSM to
        // force a redraw.
        if (CurShowSM == smID) return;

        ErrorType = 0;
        canUnLock = false;

        this.ShowShenMoDetail(DataManager.Instance.GetShenMoInfo(smID));
    }

    void ShowSMProperty(ShenMoLevelInfo curLevel, ShenMoLevelInfo nextLevel)
    {
        for (int i = 0; i < 5; i++)
        {
            // Rows past the level's property count are hidden. A missing next level passes 0, so
            // those rows show no gain.
            if (i < curLevel.proList.Count)
            {
                if (nextLevel != null)
                {
                    itemPros[i].SetData(
                    curLevel.proList[i].Type,
                    curLevel.proList[i].Value,
                    nextLevel.GetProValueByType(curLevel.proList[i].Type));
                }
                else
                {
                    itemPros[i].SetData(
                    curLevel.proList[i].Type,
                    curLevel.proList[i].Value,
                    0);
                }
            }
            else
            {
                itemPros[i].Hide();
            }
        }
    }
                
    List<Item_DeityDemon> itemSList = new List<Item_DeityDemon>();

    /// <summary>
    /// Clones the first row until there is one row per config, and numbers the clones after the
    /// existing rows.
    /// </summary>
    void CreateItem()
    {
        int CreateCount = DataManager.Instance.shenMoConfigs.Count - itemSList.Count;

        Transform tranItem = base.transform.FindChild("PanelList/Grid/Item_ListBase1");

        for (int i = 0; i < CreateCount; ++i)
        {
            Item_DeityDemon item = GameObject.Instantiate(tranItem.gameObject).GetComponent<Item_DeityDemon>();
            item.transform.parent = gridList.transform;
            itemSList.Add(item);
            item.transform.name = "Item_ListBase" + itemSList.Count.ToString();
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
        }
    }

    void ShowShenMoList()
    {
        showList = DataManager.Instance.shenMoConfigs;

        int count = showList.Count;

        int ShowCount = 0;

        Player player = PlayerManager.Instance.MainPlayer;

        curFightSM = (int)player.GetDefaultShenMo();

        // Fills one row per config in config order; rows past the config count are hidden next.
        for (int i = 0; i < count; ++i)
        {
            itemSList[i].SetData(showList[i]);
            ShowCount += 1;
        }

        SetItemcheck((uint)curFightSM, true);

        for (int i = ShowCount; i < itemSList.Count; ++i)
        {
            itemSList[i].Hide();
        }

        // 列表方法重排
        panelList.transform.localPosition = new Vector3(-453f, -27f, 0f);
        panelList.clipOffset = Vector2.zero;
        gridList.Reposition();

        player = null;
    }

    void RefreshItemRed()
    {
        for (int i = 0; i < itemSList.Count; ++i)
        {
            itemSList[i].CheckCanUpOrActive();
        }
    }

    /// <summary>
    /// Moves the single check marker under the first row whose index matches. When none matches,
    /// the marker stays where it was but is still made active.
    /// </summary>
    public void SetItemcheck(uint index, bool show)
    {
        tranCHeck.gameObject.SetActive(show);

        for (int i = 0; i < itemSList.Count; ++i)
        {
            if (itemSList[i].curShenMoIndex == index)
            {
                tranCHeck.parent = itemSList[i].transform;
                tranCHeck.localScale = Vector3.one;
                tranCHeck.localPosition = Vector3.zero;
                return;
            }
        }
    }

    int curFightSM = 0;

    /// <summary>
    /// Comparer that puts the fight entry first, then higher quality, then higher level. Ties go to
    /// the lower index, so with equal quality and level, index 2 sorts before index 5.
    /// </summary>
    int SortSM(OneShenMo smA, OneShenMo smB)
    {
        if (smA.Index == curFightSM && smB.Index != curFightSM) return -1;
        if (smB.Index == curFightSM && smA.Index != curFightSM) return 1;

        if (smA.Quality > smB.Quality)
        {
            return -1;
        }
        else
        {
            if (smA.Quality == smB.Quality)
            {
                int aLv = PlayerManager.Instance.MainPlayer.GetShenMoLevel(smA.Index);
                int bLv = PlayerManager.Instance.MainPlayer.GetShenMoLevel(smB.Index);

                if (aLv > bLv)
                {
                    return -1;
                }
                else if (aLv == bLv)
                {
                    return smA.Index >= smB.Index  ? 1 : -1;
                }
            }
        }

        return 1;
    }
}
