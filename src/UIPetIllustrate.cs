/*
 * Runs the pet illustration window. Five category buttons each list the pets of one type in a
 * scrolling grid, using a pool of Item_PetIllustrate rows cloned from a template child. Rows and
 * other code reach this window through static fields that FixedUpdate polls. RefrshIllustrate
 * rebuilds the current list. WantShowFragMentPetIndex opens a detail popup for one pet with its
 * fragment progress, labels and a 3D model loaded asynchronously from the PoolManager. The static
 * CheckPetCanMake fills canMekeList, which SetPetMakeTip reads to show red tips on the category
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetIllustrate : MonoBehaviour
{
    /// <summary>
    /// Set true to rebuild the shown list on the next fixed step.
    /// </summary>
    public static bool RefrshIllustrate = false;
    /// <summary>
    /// Pet index to open in the detail popup; 0 means no request. Item_PetIllustrate.ShowFrag sets
    /// it.
    /// </summary>
    public static uint WantShowFragMentPetIndex = 0;
    private UnityEngine.Transform tranCheck = null;
    private UIPanel uiPanel = null;
    private UIGrid uiGrid = null;
    private List<Item_PetIllustrate> illustreateList = new List<Item_PetIllustrate>();
    private UnityEngine.GameObject objNotFind = null;
    private bool bInit = false;
    private UnityEngine.Transform tranModel = null;
    private UILabel labFragProcess = null;
    private UILabel labPetIName = null;
    private UILabel labPetAttType = null;
    private UILabel labPetFType = null;
    private UILabel labPetFP = null;
    private UnityEngine.GameObject objModel = null;
    private UnityEngine.GameObject objPetFragMentShow = null;
    /// <summary>
    /// Category numbers, 1 to 5, that have a makeable pet; shared static state written by
    /// CheckPetCanMake.
    /// </summary>
    public static List<int> canMekeList = new List<int>();
    /// <summary>
    /// Red-tip objects for the five category buttons, in the order of categories 1 to 5.
    /// </summary>
    private UnityEngine.GameObject[] objTip = new UnityEngine.GameObject[5];
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        tranCheck = this.transform.FindChild("sprCheck");
        uiPanel = this.transform.FindChild("Panel_PetIllustrate").GetComponent<UIPanel>();
        uiGrid = uiPanel.transform.FindChild("Grid").GetComponent<UIGrid>();
        objNotFind = this.transform.FindChild("LabDesc").gameObject;
        objTip[0] = this.transform.FindChild("Toggle/Btn_PetNomal/sprRedTip").gameObject;
        objTip[1] = this.transform.FindChild("Toggle/Btn_Special/sprRedTip").gameObject;
        objTip[2] = this.transform.FindChild("Toggle/Btn_LowRare/sprRedTip").gameObject;
        objTip[3] = this.transform.FindChild("Toggle/Btn_HighRare/sprRedTip").gameObject;
        objTip[4] = this.transform.FindChild("Toggle/Btn_Myth/sprRedTip").gameObject;
        objPetFragMentShow = transform.FindChild("UIShowPetInfo").gameObject;
        tranModel = objPetFragMentShow.transform.FindChild("ModelPos/ModelPos");
        labFragProcess = objPetFragMentShow.transform.FindChild("LabProcess").GetComponent<UILabel>();
        labPetIName = objPetFragMentShow.transform.FindChild("LabName").GetComponent<UILabel>();
        labPetAttType = objPetFragMentShow.transform.FindChild("LabAttType").GetComponent<UILabel>();
        labPetFType = objPetFragMentShow.transform.FindChild("Lab_PetType").GetComponent<UILabel>();
        labPetFP = objPetFragMentShow.transform.FindChild("LabFP").GetComponent<UILabel>();
    }
    /// <summary>
    /// The highlight moves 170 units per category, starting at x = -410 for category 1. Category 3
    /// therefore sits at -410 + 2 * 170 = -70.
    /// </summary>
    void SetBtnPos()
    {
        tranCheck.localPosition = new UnityEngine.Vector3(-410 + (curShowType-1) * 170, 282, 0);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        // Resetting curShowType to 0 first makes ShowIllustrate(1) rebuild even if category 1 was
        // shown last time.
        curShowType = 0;
        ShowIllustrate(1);
        SetPetMakeTip();
    }
    public void Hide()
    {
        curShowType = 0;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Static and usable without an open window. It returns false when there is no main player and
    /// leaves canMekeList unchanged.
    /// </summary>
    public static bool CheckPetCanMake()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return false;
        }
        canMekeList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetCanMakeTypeList();
        return canMekeList.Count > 0;

    }
    public void SetPetMakeTip()
    {
        // objTip is only filled by InitComponent, so this does nothing before the window is first
        // shown. It reads canMekeList as CheckPetCanMake last left it and does not refresh it.
        if(!bInit)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            objTip[i].SetActive(canMekeList.Contains(i + 1));
        }
    }
    
    /// <summary>
    /// Grows the row pool to needCount by cloning the template child. Rows are never removed, so
    /// the pool keeps its largest size and the caller hides any extra rows.
    /// </summary>
    private void CreateItem(int needCount)
    {
        int hadCount = illustreateList.Count;
        if (hadCount < needCount)
        {
            GameObject obj = transform.FindChild("Item_PetIllustrate").gameObject;
            for (int i = 0; i < needCount - hadCount;i++ )
            {
                Item_PetIllustrate illustrate = UnityEngine.Object.Instantiate(obj).GetComponent<Item_PetIllustrate>();
                illustreateList.Add(illustrate);
                // Names follow pool order, so the fourth row becomes Item_Illustrate_3.
                illustrate.transform.name = "Item_Illustrate_" + (illustreateList.Count - 1).ToString();
                // Rows are parented under the grid with unit scale and zero position;
                // UIGrid.Reposition lays them out afterwards.
                illustrate.transform.parent = uiGrid.transform;
                illustrate.transform.localScale = Vector3.one;
                illustrate.transform.localPosition = Vector3.zero;
            }
        }
    }
    private void _SetIllustrateData()
    {
        // Reads curShowType, so ShowIllustrate must set the new category before calling this.
        List<OnePetInfo> petinfo = UnitySingleton<DataManager>.Instance.GetPetInfoByType(curShowType);
        SetBtnPos();
        CreateItem(petinfo.Count);
        objNotFind.SetActive(petinfo.Count == 0);
        // Rows past the pet count are hidden. With 7 rows and 4 pets, rows 4 to 6 are hidden.
        for (int i = 0; i < illustreateList.Count; i++ )
        {
            if ( i > petinfo.Count - 1 )
            {
                illustreateList[i].Hide();
            }
            else
            {
                // Each row gets the player's fragment count for its pet, cast to int.
                illustreateList[i].SetData(petinfo[i], (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetFragment(petinfo[i].baseinfo.petIndex));
            }

        }
        // Clears the scroll offset and panel position so a new list starts unscrolled, then lays
        // the grid out again.
        uiPanel.clipOffset = Vector2.zero;
        uiPanel.transform.localPosition = Vector3.zero;
        uiGrid.Reposition();
    }
    private void ShowIllustrate(int showType)
    {
        // Choosing the category already shown does nothing. RefrshIllustrate avoids this check by
        // calling _SetIllustrateData directly.
        if(showType == curShowType)
        {
            return;
        }
        curShowType = showType;
        _SetIllustrateData();
    }
    void ShowFragmentPet(uint petIndex)
    {
        OnePetInfo pi = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(petIndex);
        if(pi == null)
        {
            return;
        }
        uint haveFragmentCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetFragment(petIndex);
        string colorStr = string.Empty;
        // Example: 12 of 30 fragments shows the owned count in red using NGUI colour markup,
        // "[ff0000]12[-]/30"; 30 or more shows it plain.
        if(haveFragmentCount >= pi.baseinfo.NeedFragments)
        {
            colorStr = haveFragmentCount.ToString() + "/" + pi.baseinfo.NeedFragments.ToString();
        }else
        {
            colorStr = "[ff0000]" + haveFragmentCount.ToString() + "[-]/" + pi.baseinfo.NeedFragments.ToString();
        }
        // Pets with NeedFragments of 0 or less show a fixed text instead of progress.
        if(pi.baseinfo.NeedFragments > 0)
        {
            labFragProcess.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100608), pi.baseinfo.NeedFragments, colorStr);
        }else
        {
            labFragProcess.text = UnitySingleton<DataManager>.Instance.GetString(100627);
        }
        labPetIName.text = UnitySingleton<DataManager>.Instance.GetString(pi.baseinfo.NameIndex);
        labPetAttType.text = UnitySingleton<DataManager>.Instance.GetString(pi.baseinfo.AttTypeDesc);
        labPetFType.text = UnitySingleton<DataManager>.Instance.GetString(pi.baseinfo.PetTypeDesc);
        labPetFP.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100610), 
            pi.GetFightPower(pi.baseinfo.AttType, 1, pi.baseinfo.BaseStar, pi.baseinfo.BaseQuality));
        // The old model goes back to its pool before strCurPetModelName changes, because
        // ClearModel uses that name to pick the pool. The new name is then what OnModelLoadEnd
        // checks against.
        ClearModel();
        strCurPetModelName = UnitySingleton<DataManager>.Instance.GetModelName(pi.baseinfo.ModelID);
        // Scale and height are stored for SetModel, which runs only when the asynchronous load
        // completes.
        fScale = pi.baseinfo.PetFcubage;
        posY = pi.baseinfo.PetHighOffset;
        UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(strCurPetModelName, AssetType.Model, OnModelLoadEnd, true);
        objPetFragMentShow.SetActive(true);
   }
    public void CloseFragmentShow()
    {
        objPetFragMentShow.SetActive(false);
    }
    string strCurPetModelName = string.Empty;
    float fScale = 1.0f;
    float posY;
    /// <summary>
    /// Pool callback. It drops the result when the pool is null or when this component has been
    /// destroyed, because Unity's overloaded == treats a destroyed object as null. It also drops it
    /// when the pool name no longer matches the last requested model, as happens when another pet
    /// was opened meanwhile.
    /// </summary>
    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("创建模型错误：" + strCurPetModelName);
            }
            return;
        }
        if (this == null)
        {
            return;
        }
        if (strCurPetModelName != modelPool.name)
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("当前显示的模型过时了");
            }
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }
    /// <summary>
    /// A model with no remembered name is destroyed instead of being returned to a pool.
    /// </summary>
    void ClearModel()
    {
        if (objModel != null)
        {
            if (string.IsNullOrEmpty(strCurPetModelName))
            {
                GameObject.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(strCurPetModelName, objModel);
            }
            objModel = null;
        }
    }

    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        // The model is placed under the anchor at the stored height and scale and turned 180
        // degrees about Y, and the anchor's own rotation is reset.
        objModel.transform.parent = tranModel;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;
        objModel.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
        tranModel.transform.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget szSc = objModel.AddComponent<SZUIRenderQueueToWidget>();
        szSc.renderoffset = 8;
        szSc.CHangeWIthNew();
    }

    /// <summary>
    /// Polls the static requests once per fixed step and clears each after handling it, so a flag
    /// set several times between steps causes one refresh.
    /// </summary>
    void FixedUpdate()
    {
        if(RefrshIllustrate)
        {
           _SetIllustrateData();
            RefrshIllustrate = false;
        }
        if(WantShowFragMentPetIndex > 0)
        {
            ShowFragmentPet(WantShowFragMentPetIndex);
            WantShowFragMentPetIndex = 0;
        }
    }

    int curShowType = 0;
    /// <summary>
    /// The buttons map to curShowType 1 to 5 in the same order as objTip and the numbers in
    /// canMekeList.
    /// </summary>
    public void _OnClick(string BtnName)
    {
        switch (BtnName)
        {
            case "Btn_PetNomal":
                ShowIllustrate(1);
                break;
            case "Btn_Special":
               ShowIllustrate(2);
                break;
            case "Btn_LowRare":
                ShowIllustrate(3);
                break;
            case "Btn_HighRare":
                ShowIllustrate(4);
                break;
            case "Btn_Myth":
                ShowIllustrate(5);
                break;
        }
    }
}
