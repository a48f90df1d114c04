/*
 * Drives a ride-look panel and the list entries, soul-feeding entries, property rows and model
 * preview it is built from. UIRideFashion.Show reads the look list and the player's current look,
 * draws the selected look's name, model and property differences, then fills six pooled list slots
 * that the wrap content recycles while scrolling. Later changes arrive through two static IDs that
 * FixedUpdate polls and clears. Item_UIModelShow loads models asynchronously from the pool and
 * drops a result whose name no longer matches the one last requested. Item_RideJP works out one
 * blocking reason per soul item, and TryToUse sends a feed message or a tip based on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_RideIllusion : MonoBehaviour
{
    /// <summary>
    /// Look ID this entry shows; zero marks an empty or hidden entry, and refreshMe does nothing
    /// while it is zero.
    /// </summary>
    uint mRideIllsuionID;
    UILabel labName;
    UILabel labState;
    GameObject objCheck;
    GameObject objRed;


    bool bInit = false;
    /// <summary>
    /// Looks up child widgets once by fixed child names; every public entry point calls it first,
    /// so any of them may be called before the others.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
        objCheck = transform.FindChild("check").gameObject;
        objRed = transform.FindChild("sprRed").gameObject;
    }

    public void Hide()
    {
        // Clearing the ID makes later refreshMe calls return early, so a hidden entry keeps its
        // labels and markers unchanged.
        mRideIllsuionID = 0;
        gameObject.SetActive(false);
    }

    public void SetCheckState(uint crID)
    {
        InitComponent();
        // The check marker shows only on the entry whose ID equals the selected ID passed in by
        // the caller.
        objCheck.SetActive(mRideIllsuionID == crID);
    }

    public void SetData(RideIllsionInfo rsi,int curUseID,uint crID)
    {
        InitComponent();
        labName.text = UnitySingleton<DataManager>.Instance.GetString(rsi.NameIndex);
        mRideIllsuionID = rsi.FashionID;
        // The name label comes from the passed record, but state and marker are rebuilt in
        // refreshMe from the stored ID and current player data.
        refreshMe(curUseID, (int)crID);
    }

    /// <summary>
    /// Sets the state text and the red marker, then the check marker. An unknown ID returns before
    /// SetCheckState, so the check marker then keeps its old state.
    /// </summary>
    public void refreshMe(int curUseID,int crID)
    {
        if (mRideIllsuionID == 0)
        {
            return;
        }
        bool isAlready = UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(mRideIllsuionID);
        RideIllsionInfo tRS = UnitySingleton<DataManager>.Instance.GetRideIllusionInfOnly(mRideIllsuionID);
        if (tRS == null)
        {
            return;
        }

        if (isAlready)
        {
            // The red marker is cleared first, so it stays off unless the level record has UpExp
            // above zero and the player holds enough upgrade material.
            objRed.SetActive(false);
            if (curUseID == mRideIllsuionID)
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);
            }
            else
            {
                labState.text = UnitySingleton<DataManager>.Instance.GetString(501402);
            }
            uint CurLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(mRideIllsuionID);
            RideIllusionLevelInfo TheInfo = tRS.GetIllusionLevelInfoByLevel(CurLv);
            if (TheInfo != null)
            {
                if (TheInfo.UpExp > 0)
                {
                    uint number = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(TheInfo.Stuffid); 
                    // Example: StuffCount 5 with 5 in the bag lights the marker; 4 leaves it off.
                    objRed.SetActive(number >= TheInfo.StuffCount);
                }
            }
        }
        else
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(501403);
            if (tRS != null)
            {
                // Unlock type 2 is checked against a goods count; any other type is checked
                // against the level of the prerequisite look UnLockPreID.
                if (tRS.UnLockType == 2)
                {
                    uint number = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tRS.UnLockGoodsID);
                    objRed.SetActive(number >= tRS.UnLockGoodsNum);
                }
                else
                {
                    uint preLV = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(tRS.UnLockPreID);
                    objRed.SetActive(preLV >= tRS.UnLockPreLv);
                }
            }
        }
        SetCheckState((uint)crID);
    }

    void OnClick()
    {
        // Only a non-zero ID is published, so clicking an empty entry changes nothing.
        if (mRideIllsuionID > 0)
        {
            UIRideIllusion.wantShowFID = mRideIllsuionID;
        }
    }
}

public class Item_RideJP : MonoBehaviour
{
    Item_Good itemG;
    UILabel labPro;
    UILabel labNum;
    int showType = 0;//1是坐骑，2是精灵
    UISlider barNum;

    bool bInit = false;

    uint mySoulID = 0;
    /// <summary>
    /// When several checks fail, the last one reached wins: the material check runs first, then use
    /// count, then rank or evolution.
    /// </summary>
    int errorType = 0;//0可用 1使用次数已满 2材料不足 3等阶不足
    string strErrorTip = string.Empty;

    int goodIndex = 0;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        barNum = transform.FindChild("ProgressNum").GetComponent<UISlider>();
        labPro = transform.FindChild("LabProA").GetComponent<UILabel>();
        labNum = transform.FindChild("LabUseNum").GetComponent<UILabel>();
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetData(RideGenieSoul rs, int sTYpe)
    {
        InitComponent();
        // A soul record with no material ID has nothing to feed, so its entry is hidden and its
        // previous state is left as it was.
        if (rs.Stuffid <= 0)
        {
            Hide();
            return;
        }
        showType = sTYpe;

        // Error state is reset on every call so a refresh can clear an earlier block once the
        // player meets the needs.
        errorType = 0;
        strErrorTip = string.Empty;

        mySoulID = rs.SoulID;
        uint tGoodsNum=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rs.Stuffid);
        goodIndex = rs.Stuffid;
        itemG.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rs.Stuffid), 0L, false);
        // The entry shows the needed count against the count held.
        itemG.SetNumShow(rs.StuffCount, (int)tGoodsNum);

        if (tGoodsNum < rs.StuffCount)
        {
            // Shortage uses a fixed tip in TryToUse, so strErrorTip is not set here.
            errorType = 2;
        }

        // Show type 1 reads the ride use count; any other type reads the pet count.
        int CurUseNum = showType == 1 ? UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideSoulNum(rs.SoulID) : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieSoulNum(rs.SoulID);

        labNum.text = string.Format("{0}/{1}", CurUseNum, rs.MaxUseNum);
        // The bar shows the used share, e.g. 3 uses of 10 gives 0.3.
        barNum.value = CurUseNum / (float)rs.MaxUseNum;
        if (CurUseNum >= rs.MaxUseNum)
        {
            // Example: with materials short and uses at maximum, errorType moves from 2 to 1 here
            // and the use-limit tip is stored.
            errorType = 1;
            strErrorTip = UnitySingleton<DataManager>.Instance.GetString(501413);
        }

        if (showType == 1)
        {
            // A NeedRideRank of zero means no rank gate; when the gate fails, the property label
            // shows the requirement instead of bonuses.
            if (rs.NeedRideRank > 0 && rs.NeedRideRank > UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideRank())
            {
                labPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501420), rs.NeedRideRank);
                strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501421), rs.NeedRideRank);
                errorType = 3;
                
            }
            else
            {
                _setPropertyInfo(rs.proList, CurUseNum);
            }
        }
        else
        {
            // A NeedGenieEvoID of zero means no evolution gate; otherwise the named evolution must
            // be unlocked.
            if (rs.NeedGenieEvoID > 0 && !UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoIsUnlock(rs.NeedGenieEvoID))
            {
                string tEvoName=UnitySingleton<DataManager>.Instance.GetGenieEvoName(rs.NeedGenieEvoID);
                labPro.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501530), tEvoName);
                strErrorTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501531), tEvoName);
                errorType = 3;
            }
            else
            {
                _setPropertyInfo(rs.proList, CurUseNum);
            }
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Bonuses are per use multiplied by uses so far, so Value 20 after 3 uses shows 60; entries
    /// are joined with a trailing space.
    /// </summary>
    void _setPropertyInfo(List<PropertyBase> proList,int CurUseNum)
    {
        string tStr = string.Empty;
        for(int i=0;i<proList.Count;i++)
        {
            tStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(proList[i].Type, proList[i].Value * CurUseNum) + " ";
        }
        labPro.text = tStr;
    }

	public void RefreshByID(uint uID)
    {
        // Refresh requests for other soul IDs are ignored, so a caller can broadcast one ID to
        // every entry.
        if (uID != mySoulID)
        {
            return;
        }
        RideGenieSoul tSoul;
        // The record is read again from the ride or pet table, matching the type stored by the
        // last SetData.
        if (showType == 1)
        {
            tSoul = UnitySingleton<DataManager>.Instance.GetRideSoulBySoulID(uID);
        }
        else
        {
            tSoul = UnitySingleton<DataManager>.Instance.GetGenieSoulBySoulID(uID);
        }
        if (tSoul == null)
        {
            return;
        }
        // SetData hides the entry again if the reloaded record has no material.
        SetData(tSoul, showType);
    }

    public void TryToUse()
    {
        // Only state 0 sends a request; the others show a tip. A show type other than 1 or 2 sends
        // nothing.
        switch(errorType)
        {
            case 0:
                if (showType == 1)
                {
                    MSGC2S_RIDES_FEED_SOUL msg = new MSGC2S_RIDES_FEED_SOUL();
                    msg.nSoulID = mySoulID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }else if(showType==2)
                {
                    MSGC2S_PET_FEED_SOUL msg = new MSGC2S_PET_FEED_SOUL();
                    msg.nSoulID = mySoulID;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501422));
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strErrorTip);
                break;
        }
    } 
}

public class Item_RideProInfo : MonoBehaviour
{
    UILabel labName;
    UILabel labCurValue;
    UILabel labAddValue;
    GameObject objSpr;

    bool bInit = false;

    void InitComoponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labCurValue = transform.FindChild("Label_Cur").GetComponent<UILabel>();
        labAddValue = transform.FindChild("Label_Add").GetComponent<UILabel>();
        objSpr = transform.FindChild("Sprite").gameObject;
    }

    /// <summary>
    /// The extra value is shown only when positive, with a leading plus; zero or a negative
    /// difference clears the label and hides the sprite.
    /// </summary>
    public void SetData(int proIndex,int curV,int AddV = 0)
    {
        InitComoponent();
        gameObject.SetActive(true);
        labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex);
        labCurValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV, 0);
        objSpr.SetActive(AddV>0);
        labAddValue.text = AddV <= 0 ? string.Empty : "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, AddV, 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

public class Item_UIModelShow : MonoBehaviour
{
    GameObject objModel;
    int CurModelID;

    string curModleName = string.Empty;

    /// <summary>
    /// Layout values from the last ShowModel call; SetModel reuses them when the model ID did not
    /// change.
    /// </summary>
    float posY, posZ, myRotate;
    float fScale = 1;
    bool bTryGetIdle;
    int RenderQO;

    public void ShowModel(int mID, float pY, float fS, float pZ = 100,int renderQ=8,float rotate=135, bool NeedTryGet = true)
    {
        fScale = fS;
        posY = pY;
        RenderQO = renderQ;
        posZ = pZ;
        myRotate = rotate;
        bTryGetIdle = NeedTryGet;
        // A changed ID returns the old model to its pool before the ID and name change, so
        // BackPool gets the old name; a load request follows. The same ID only reapplies layout to
        // the loaded model.
        if (CurModelID != mID)
        {
            ClearModel();
            CurModelID = mID;
            curModleName = UnitySingleton<DataManager>.Instance.GetModelName(CurModelID);
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curModleName, AssetType.Model, OnModelLoadEnd, true);
        }
        else if (objModel != null)
        {
            SetModel();
        }
    }

    /// <summary>
    /// Pool callback for the load started in ShowModel; it can arrive after the panel or the
    /// requested model has changed.
    /// </summary>
    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError)
                UnityEngine.Debug.LogError("创建模型错误：" + curModleName);
            return;
        }
        // A destroyed Unity object compares equal to null, so this stops work on a closed panel.
        if (this == null)
        {
            //已经关闭了界面
            return;
        }

        // A quick second ShowModel changes curModleName, so a late result for the earlier name is
        // dropped and not attached.
        if (curModleName != modelPool.name)
        {
            //模型过时了
            if (LOG.LogError)
                UnityEngine.Debug.LogError("当前显示的模型过时了");
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }

    void ClearModel()
    {
        if (objModel != null)
        {
            // With no model name there is no pool key, so the object is destroyed outright.
            if (string.IsNullOrEmpty(curModleName))
            {
                DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curModleName, objModel);
            }
            objModel = null;
        }
    }

    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        // The model is placed under this transform; this transform carries the depth and turn
        // while the model's own rotation is reset.
        objModel.transform.parent = transform;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;

        transform.localPosition = new Vector3(0, 0, posZ);
        transform.localRotation = Quaternion.Euler(0, myRotate, 0);   
        objModel.transform.localRotation = Quaternion.identity;//因为动作的朝向不同，特设
        // A render-queue component is added to the model on each SetModel call, with the stored
        // offset applied.
        SZUIRenderQueueToWidget sz = objModel.AddComponent<SZUIRenderQueueToWidget>();
        sz.renderoffset = RenderQO;
        sz.CHangeWIthNew();
        if(bTryGetIdle)
            Helper.TryGetComponent<UIAnimator>(objModel);
    }
}

public class UIRideFashion : MonoBehaviour {

    /// <summary>
    /// Number of pooled list slots; also the count above which the list scrolls.
    /// </summary>
    const int MaxItemNum = 6;
    /// <summary>
    /// Four property rows, matching the MaxItemNum-2 loop in _ShowProperty.
    /// </summary>
    Item_RideProInfo[] itemPro = new Item_RideProInfo[4];

    List<RideIllsionInfo> showList = new List<RideIllsionInfo>();

    Item_RideFashion[] items = new Item_RideFashion[MaxItemNum];

    UILabel labName;
    UILabel labGetTip;
    UILabel labStage;
    /// <summary>
    /// Look ID whose details are on screen; zero forces _ShowRideIllsuionData to redraw.
    /// </summary>
    uint CurShowRID = 0;
    uint curPlayerRank=0;
    uint curPlayerUseRID = 0;
    /// <summary>
    /// The player's raw use ID; curPlayerUseRID may be replaced by the rank when this is 1000 or
    /// more.
    /// </summary>
    uint curPlayerUseTrueRID = 0;
    GameObject objChangeModel;

    Item_UIModelShow itemModel;
    
    bool bInit;

    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;
    int curMoveNum = 0;

    public static uint refreshID = 0;//需要刷新的坐骑顶部数据
    public static uint wantShowFID = 0;//需要显示的时装
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labGetTip = transform.FindChild("Label_GetTip").GetComponent<UILabel>();
        labStage = transform.FindChild("Label_Stage").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++)
        {
            itemPro[i] = transform.FindChild("Pro/Item_RideIllusion"+(i+1)).GetComponent<Item_RideProInfo>();
        }

        itemModel = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        panelView = transform.FindChild("Panel_Illusion").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap is initialised and given its callback before any list data is set.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        objChangeModel = transform.FindChild("Btn_ChangeModel").gameObject;

        for (int i = 0; i < MaxItemNum;i++)
        {
            items[i] = panelView.transform.FindChild("Item_RI_" + (i + 1).ToString()).GetComponent<Item_RideFashion>();
        }
    }

    public void Show()
    {
        // Resetting the shown ID makes the call below redraw even if the same look was shown
        // before.
        CurShowRID = 0;
        InitComponent();
        showList = UnitySingleton<DataManager>.Instance.GetRildeFashionList();
        
        curPlayerUseRID = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
        curPlayerUseTrueRID = curPlayerUseRID;
        curPlayerRank = (uint)UnitySingleton<DataManager>.Instance.GetCurRideRankByLevel((int)UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideLevel);
        // A use ID of 1000 or more is replaced with the current rank, so the list lookup matches
        // on Rank.
        if (curPlayerUseRID >= 1000)
        {
            curPlayerUseRID = curPlayerRank;
        }
        int listPos = 0;
        if (showList.Count > 0)
        {
            int fromBeginNum = MaxItemNum;
            _ShowRideIllsuionData(curPlayerUseRID);

            int b = FindIllusionInListPos(curPlayerUseRID);
            if (showList.Count > MaxItemNum && b > 0)
            {
                // This picks a start index that puts the in-use look in the last visible slot. b
                // is 1-based. For example, b = 8 and fromBeginNum = 6 give listPos 2, so slots
                // show entries 2..7. Results at or below zero clamp to the top of the list.
                listPos = b - fromBeginNum <= 0 ? 0 : b - fromBeginNum;
            }            
            ShowUIListData(listPos);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Skips work when the ID is already shown. The change button appears only for a look other
    /// than the real one in use whose ID is at most the player's ride rank.
    /// </summary>
    void _ShowRideIllsuionData(uint rideIllID)
    {
        if (CurShowRID == rideIllID)
            return;
        CurShowRID = rideIllID;
        objChangeModel.SetActive(curPlayerUseTrueRID != CurShowRID && CurShowRID <= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRideRank());
        RideIllsionInfo tFashion = UnitySingleton<DataManager>.Instance.GetRideModelInfo(CurShowRID);
        if (tFashion == null)
            return;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(tFashion.NameIndex);
        itemModel.ShowModel(tFashion.ModelID, tFashion.ModelPosY, tFashion.ModelScale);
        labStage.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), tFashion.GetRank);
        labGetTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501400), tFashion.GetRank,tFashion.GetLv);

        _ShowProperty(tFashion);
    }

    /// <summary>
    /// Base values come from the entry for the current rank; the extra value is the shown look's
    /// value minus that, e.g. 130 against 100 shows +30.
    /// </summary>
    void _ShowProperty(RideIllsionInfo rss)
    {
        RideIllsionInfo tFashion = UnitySingleton<DataManager>.Instance.GetRideModelInfo(curPlayerRank);
        if (tFashion == null)
            return;
        for (int i = 0; i < MaxItemNum-2; i++)
        {
            if (i < tFashion.proList.Count)
            {
                int proIndex = tFashion.proList[i].Type;
                if (rss == null)
                {
                    itemPro[i].SetData(proIndex, tFashion.proList[i].Value, 0);
                }
                else
                {
                    itemPro[i].SetData(proIndex, tFashion.proList[i].Value, rss.getProValueByIndex(proIndex) - tFashion.getProValueByIndex(proIndex));
                }
            }
            else
            {
                itemPro[i].Hide();
            }
        }
    }

    public void ChangeModelMsg()
    {
        // Asking for the look already in use only shows a tip; nothing is sent.
        if (CurShowRID == curPlayerUseTrueRID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501534));
            return;
        }
        MSGC2S_RIDES_CHANGE_MODEL msg = new MSGC2S_RIDES_CHANGE_MODEL();
        msg.nModelID = (int)CurShowRID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        CurShowRID = 0;
        curPlayerRank = 0;
        curPlayerUseRID = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Matches on Rank, not on the look ID, and returns a 1-based position or -1 when absent.
    /// </summary>
    int FindIllusionInListPos(uint iID)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].Rank == iID)
            {
                return i + 1;
            }
        }
        return -1;
    }
    void CheckAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheckState(CurShowRID);
        }
    }

    void ItemRefreshAll()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].refreshMe((int)curPlayerUseTrueRID, (int)curPlayerRank, (int)CurShowRID);
        }
    }

    /// <summary>
    /// Sets the wrap index range so realIndex minus the offset runs from -(Count-1) to 0. Example:
    /// 10 entries at offset 2 give minIndex -7 and maxIndex 2.
    /// </summary>
    void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos;
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                // Slots past the end of the list are left unfilled in the scrolling case.
                if (i + showItemPos < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], (int)curPlayerRank, (int)curPlayerUseTrueRID, CurShowRID);
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], (int)curPlayerRank, (int)curPlayerUseTrueRID, CurShowRID);
                }
            }
            panelView.ResetPosition();
        }
        // The panel is put back at its fixed start point with no clip offset, and the spring is
        // turned off so a pending spring move does not shift it back.
        uiPanel.transform.localPosition = new Vector3(-349f, 170, 0f);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With six or fewer entries every entry already has a slot, so wrap callbacks are ignored.
        if (showList.Count < (MaxItemNum + 1)||!bInit)//只有出现滚动的时候才需要刷新
            return;
        if (go.name.StartsWith("Item_RI_"))
        {
            int ID = 0;
            // The slot number comes from the object name, so "Item_RI_3" maps to items[2].
            int.TryParse(go.name.Replace("Item_RI_", string.Empty), out ID);
            // Example: offset 2 and realIndex -3 give dataPos -5, so showList[5] fills the slot; a
            // positive dataPos lies past the top and the slot is hidden.
            int dataPos = realIndex - curMoveNum;
            if (dataPos > 0)
            {
                items[ID - 1].gameObject.SetActive(false);
            }
            else
            {
                //数据列表前进了
                int CurDataPos = Mathf.Abs(dataPos);
                if (showList.Count > CurDataPos)
                {
                    items[ID - 1].SetData(showList[CurDataPos], (int)curPlayerRank, (int)curPlayerUseTrueRID, CurShowRID);
                }
            }
        }
    }

    void FixedUpdate()
    {
        // A requested look is drawn and the check markers moved to it, then the request is cleared
        // so it runs once.
        if (wantShowFID > 0)
        {
            _ShowRideIllsuionData(wantShowFID);
            CheckAllItem();
            wantShowFID = 0;
        }

        if (refreshID > 0)
        {
            // The shown ID is cleared so the redraw below always runs; curPlayerRank keeps its
            // value from Show.
            CurShowRID = 0;
            curPlayerUseRID = UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
            curPlayerUseTrueRID = curPlayerUseRID;
            if (curPlayerUseRID >= 1000)
            {
                curPlayerUseRID = curPlayerRank;
            }
            
            _ShowRideIllsuionData(refreshID);
            ItemRefreshAll();
            refreshID = 0;
        }
    }
}
