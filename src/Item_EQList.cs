/*
 * Shows one equipped item as a row of the equipment list: icon, name with upgrade level, a check
 * mark, and one extra part chosen by the mode stored through SetUIType: 1 shows the upgrade tip, 2
 * the inlay holes and stones, 3 the suit tip. SetUIType must come before SetData, because SetData
 * branches on the stored mode. SetData caches the child widgets on its first call. A click posts
 * the row's goods ID to UIEquipmentList.WantPutInGoodID, which that list reads in its FixedUpdate.
 * RefreshItem looks the item up again by the remembered ID and redraws the row.
 */
using UnityEngine;

public class Item_EQList : MonoBehaviour
{
    /// <summary>
    /// Number of inlay slots; it sets the size of both slot arrays and the children InayStone1 to
    /// InayStone6 that InitComponent looks up.
    /// </summary>
    private const int MaxInlayNum = 6;

    private bool bInit = false;
    //数据界面数据
    private UILabel labName;
    private UILabel labTip;
    private GameObject objUpTip;
    private Item_Good item;
    /// <summary>
    /// Zero means the row shows no goods. Hide resets it, and RefreshItem skips rows with zero.
    /// </summary>
    private uint curGoodID = 0;  //显示物品的服务器唯一ID
    private GameObject objCheck;

    //suit
    private UILabel labSuitTip;
    /// <summary>
    /// Display mode compared in SetData: 1 is upgrade, 2 is inlay, 3 is suit. Any other value shows
    /// none of those parts.
    /// </summary>
    int curShowUI = 0;

    //镶嵌UI
    private GameObject objInlay;
    /// <summary>
    /// Parallel to sprInlayT: index i is the i-th hole object, and sprInlayT[i] is its stone icon.
    /// </summary>
    private GameObject[] objInlayStones = new GameObject[MaxInlayNum];
    private UISprite[] sprInlayT = new UISprite[MaxInlayNum];
    /// <summary>
    /// Counts stones by testing each of the six inlay addon values for a value above zero. It then
    /// shows holeNum slots and puts the equip position's small stone icon into the first stonenNum
    /// of them. Example: 4 holes and 2 stones gives icons in slots 0 and 1, empty holes in 2 and 3,
    /// and hides 4 and 5.
    /// </summary>
    private void SetMyInlayShow(Goods gs, int EPos)
    {
        objInlay.SetActive(true);
        labTip.text = string.Empty;
        //现有孔
        int holeNum = gs.GetInlayHoleNum();
        //已镶嵌
        int stonenNum = 0;
        InlayEInfo stoneInfo = UnitySingleton<DataManager>.Instance.GetInlayStoneInfoByEquipPos(EPos);
        for(int i = 0; i < MaxInlayNum; i++)
        {
            // The loop index is 0-based, and the position passed to GetInalyGoodServerValueByPos
            // is 1-based, hence i + 1.
            if(gs.GetAddValue((EGOODS_ADDON_PRO)UnitySingleton<DataManager>.Instance.GetInalyGoodServerValueByPos(i + 1)) > 0)
            {
                stonenNum++;
            }
        }

        for (int i = 0; i < MaxInlayNum; i++)
        {
            if(holeNum <= i)
            {
                objInlayStones[i].SetActive(false);
            }
            else
            {
                objInlayStones[i].SetActive(true);
                // Disabling only the sprite keeps the hole visible as an empty slot.
                sprInlayT[i].enabled = i < stonenNum;
                if (i < stonenNum)
                {
                    sprInlayT[i].spriteName = stoneInfo.smallIcon;
                }
            }
        }
    }
    /// <summary>
    /// Reads the active suit page from UIEquipSuit.CurSuitUIType. It first checks the item against
    /// that page's requirements and, on failure, shows a requirement string and returns with the
    /// name unchanged. Otherwise it reads the suit ID and writes either a no-suit string or a suit
    /// name prefix plus a progress or requirement tip.
    /// </summary>
    private void SetSuitTip(Goods gs, GoodsData gd)
    {
        int surtuiType = UIEquipSuit.CurSuitUIType;

        int goodsQuality = gd.Quality;
        int goodsstarlv = gd.StarLv;
        labSuitTip.text = string.Empty;

        #region new Add

        // Thresholds: pages 1 and 2 need quality 5 and star 1. Page 3 needs quality 6, star 3 and
        // step 11. Page 4 needs quality 7, star 3 and step 11. Other page values skip this gate.
        switch (surtuiType)
        {
            case 1:
                if (goodsQuality < 5 || goodsstarlv < 1)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501750);
                    return;
                }
                break;
            case 2:
                if (goodsQuality < 5 || goodsstarlv < 1)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501751);
                    return;
                }
                break;
            case 3:
                if (goodsQuality < 6 || goodsstarlv < 3 || gd.StepLv < 11)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501771);
                    return;
                }
                break;
            case 4:
                if (goodsQuality < 7 || goodsstarlv < 3 || gd.StepLv < 11)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501777);
                    return;
                }
                break;
        }

        #endregion

        // A suit ID of zero means the item belongs to no suit.
        int suitID = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID);
        string strName = labName.text;
        if (suitID == 0)
        {
            labName.text = strName;

            #region new add

            switch (surtuiType)
            {
                case 1:
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501752);
                    break;
                case 2:
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501755);
                    break;
                case 3:
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501775);
                    break;
                case 4:
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501780);
                    break;
            }

            #endregion

        }
        else
        {
            // Adding the prefix is safe to repeat, because SetData rewrites labName before each
            // call of this method.
            labName.text = gd.GetSuitShowNameWithID(suitID) + strName;
            SuitInfo info = UnitySingleton<DataManager>.Instance.GetSuitInfoByID(suitID);
            // For an unknown suit ID the name keeps its prefix and the tip stays empty, since it
            // was cleared above.
            if (info == null)
                return;
            #region new add

            // Shows the count only when the suit belongs to the open page. The format receives the
            // main player's equipped pieces of this suit and MaxSuitCount.
            if (surtuiType == info.SuitType)
            {
                    int smeCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameSuitCount(suitID);
                    labSuitTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501754),
                       smeCount, info.MaxSuitCount);
            }

            // On page 1, a type-1 suit item with quality 5 and star 2 or more gets an extra line
            // appended below the count.
            if(surtuiType ==1)
            {
                if (info.SuitType == 1 && goodsQuality >= 5 && goodsstarlv >= 2)
                {
                    labSuitTip.text += "\n";
                    labSuitTip.text += UnitySingleton<DataManager>.Instance.GetString(501765);
                }
            }

            // On page 2 a type-1 suit replaces the text, because no count was written for it. A
            // type-2 suit that meets the 6/3/11 thresholds appends a line to its count.
            if (surtuiType == 2)
            {
                if (info.SuitType == 1)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501753);
                }

                if (info.SuitType == 2 && goodsQuality >= 6 && goodsstarlv >= 3 && gd.StepLv >= 11)
                {
                    labSuitTip.text += "\n";
                    labSuitTip.text += UnitySingleton<DataManager>.Instance.GetString(501772);
                }
                
            }

            // On page 3 these are plain assignments, so the later matching branch overwrites the
            // text rather than appending to it.
            if (surtuiType == 3)
            {
                if (info.SuitType < 2)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501775);
                }

                if (info.SuitType == 2 && goodsQuality >= 6 && goodsstarlv >= 3 && gd.StepLv >= 11)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501772);
                }
            }
            if (surtuiType == 4)
            {
                if (info.SuitType < 3)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501780);
                }

                // This page-4 check for a type-3 suit tests quality and step but not star level.
                if (info.SuitType == 3 && goodsQuality >= 7 && gd.StepLv >= 11)
                {
                    labSuitTip.text = UnitySingleton<DataManager>.Instance.GetString(501778);
                }
            }


            #endregion
        }
    }

    /// <summary>
    /// Child names are looked up literally, so renaming any of these children in the prefab breaks
    /// the row.
    /// </summary>
    void InitComponent()
    {
        if (bInit)//only init once
            return;
        bInit = true;

        objCheck = transform.FindChild("check").gameObject;
        item = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        objUpTip = transform.FindChild("_Label_ETip").gameObject;
        labTip = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labSuitTip = transform.FindChild("Lab_SuitTip").GetComponent<UILabel>();
        labName = transform.FindChild("Labe_Name").GetComponent<UILabel>();
 
        objInlay = transform.FindChild("Inlay").gameObject;
        for (int i = 0; i < MaxInlayNum; i++)
        {
            objInlayStones[i] = objInlay.transform.FindChild("InayStone" + (i + 1)).gameObject;
            sprInlayT[i] = objInlayStones[i].transform.FindChild("SprInlay").GetComponent<UISprite>();
        }
    }
    /// <summary>
    /// Takes effect only at the next SetData.
    /// </summary>
    public void SetUIType(int sType)
    {
        curShowUI = sType;
    }
    /// <summary>
    /// The null check covers rows that were hidden without SetData ever running InitComponent.
    /// </summary>
    public void SetCheck(bool iCheck)
    {
        if (objCheck != null)
            objCheck.SetActive(iCheck);
    }
    /// <summary>
    /// Shows the check only on the row whose goods ID equals id.
    /// </summary>
    public void SetCheck(uint id)
    {
        if (objCheck != null)
            objCheck.SetActive(curGoodID == id);
    }
    public uint GetGoodID()
    {
        return curGoodID;
    }

    //物品勾选和数据的显示基类，默认打开显示，背包界面依需求关闭此方法，自定义显示方法;
    public void SetData(Goods gs, uint curCheck)
    {
        InitComponent();
        if (gs == null)
            return;

        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (gd == null)
            return;

        item.SetData(gs, 0, false);
        curGoodID = gs.ID;
        labName.text = gd.GetName(true);
        int upLv = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        if (upLv > 0)
            labName.text += " +" + upLv.ToString();

        //强化界面 
        objUpTip.SetActive(curShowUI == 1);

        //镶嵌界面
        if (curShowUI == 2)
            SetMyInlayShow(gs, (int)gd.EquipPos);
        else
            objInlay.SetActive(false);

        //套装界面
        if (curShowUI == 3)
            SetSuitTip(gs, gd);
        else
            labSuitTip.text = string.Empty;        

        // Runs after the mode parts, so the check reflects curCheck for the new curGoodID.
        SetCheck(curCheck);

        labTip.text = string.Empty;
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        curGoodID = 0;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Only posts the ID. UIEquipmentList.FixedUpdate does the selection and passes it on to the
    /// open screen.
    /// </summary>
    void OnClick()//实现绑定Collider事件
    {
        UIEquipmentList.WantPutInGoodID = curGoodID;
    }
    //刷新当前选中物品数据
    public void RefreshItem(uint curCheckID)
    {
        // If the main player no longer has this ID, SetData gets null and returns, so the row
        // stays as it was.
        if (curGoodID > 0)
        {
            SetData(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID(curGoodID), curCheckID);
        }
    }
}
