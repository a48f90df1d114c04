/*
 * Runs the fashion window, which lists fashions for the chosen slot type (clothes, weapon or head)
 * and previews a main-player clone wearing the current picks. It also shows extra-level progress,
 * buy and decompose controls, and red-dot hints. State lives in static fields: property setters
 * and SetUpdate raise dirty flags, and Update turns each flag into one redraw per frame. Show must
 * run InitComponent before anything that touches widgets, and it resets the selection so a new
 * session starts from the equipped look. The static methods at the end send buy, wear, undress,
 * rank-up and decompose requests to the server without changing local data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRoleFashion : UIWindow
{
    public static UIRoleFashion Instance = null;
    List<UILabel> labProp = new List<UILabel>();
    UISlider sliExtra = null;
    UILabel labExtraValue = null;
    UILabel labExtraLevel = null;
    List<Item_RoleFashion> itemList = new List<Item_RoleFashion>();
    UIMyWrapContent uiWrap = null;
    UIMyPanel uiPanel = null;
    SpringPanel springP = null;

    Transform tranCheck = null;
    GameObject objBuy = null;
    GameObject btnDecompos = null;
    GameObject objDecRed = null;
    GameObject objBuyBack = null;
    UIFashionActivating objActivating = null;
    UIExtraShow objExtraShow = null;
    FashionDecompos objDecompos = null;

    GameObject objRedClothes;
    GameObject objRedHead;
    GameObject objRedWeapon;

    bool bInit = false;
    FashionInfo CurFashion = null;
    Transform tranModelPos = null;
    Player pMainModel = null;

    #region function

    /// <summary>
    /// Looks up widgets by fixed hierarchy paths. bInit makes later calls return at once. It also
    /// wires the wrap callback and publishes Instance.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < 3; i++)
        {
            labProp.Add(transform.FindChild("labProp" + i).GetComponent<UILabel>());
        }
        sliExtra = transform.FindChild("Exp").GetComponent<UISlider>();
        labExtraValue = transform.FindChild("Exp/num").GetComponent<UILabel>();
        labExtraLevel = transform.FindChild("labLV").GetComponent<UILabel>();
        tranCheck = transform.FindChild("TogglesFastion/check");
        objBuy = transform.FindChild("btnBuy").gameObject;
        btnDecompos = transform.FindChild("btnDecompos").gameObject;
        objDecRed = transform.FindChild("btnDecompos/Red").gameObject;
        objBuyBack = transform.FindChild("btnBuyBack").gameObject;
        objActivating = transform.FindChild("objActivating").GetComponent<UIFashionActivating>();
        objExtraShow = transform.FindChild("UIExtraShow").GetComponent<UIExtraShow>();
        objDecompos = transform.FindChild("objDecompos").GetComponent<FashionDecompos>();
        tranModelPos = transform.FindChild("TranModel/ModelPos").transform;
        for (int i = 0; i < 5; i++)
        {
            itemList.Add(transform.FindChild("Panel_Fasion/Grid/item" + i).GetComponent<Item_RoleFashion>());
        }
        uiPanel = UIMyPanel.Create(transform.FindChild("Panel_Fasion").GetComponent<UIPanel>());
        springP = transform.FindChild("Panel_Fasion").GetComponent<SpringPanel>();
        uiWrap = Helper.TryGetComponent<UIMyWrapContent>(transform.FindChild("Panel_Fasion/Grid").gameObject);
        uiWrap.onInitializeItem = OnInitializeItem;
        Instance = this;

        objRedClothes = transform.FindChild("TogglesFastion/TClothes/Red").gameObject;
        objRedClothes.SetActive(false);
        objRedHead = transform.FindChild("TogglesFastion/THead/Red").gameObject;
        objRedHead.SetActive(false);
        objRedWeapon = transform.FindChild("TogglesFastion/TWeapon/Red").gameObject;
        objRedWeapon.SetActive(false);
    }

    static uint want_show_fashion_index = 0;
    static EFashionPos want_show_type = EFashionPos.None;
    static EFashionPos _CurShowType = EFashionPos.None;
    static uint _CurSelectFashionIndex = 0;
    public static uint last_weapon_index = 0;
    public static bool RefreshUI = false;



    /// <summary>
    /// Holds the preview pick for each slot position. It starts empty on each Show and is filled by
    /// clicks on items.
    /// </summary>
    public static Dictionary<EFashionPos, uint> CurSelectIndex = new Dictionary<EFashionPos, uint>();
    static List<uint> fashion_show_list = new List<uint>();

    /// <summary>
    /// Raises the list and scroll-reset flags only when the value really changes. Hide sets None,
    /// so the next Show's assignment always counts as a change.
    /// </summary>
    static EFashionPos CurShowType
    {
        get { return _CurShowType; }
        set
        {
            if (_CurShowType != value)
            {
                _CurShowType = value;
                up_show_list = true;
                need_reset_position = true;
            }
        }
    }

    /// <summary>
    /// Raises the info flag only when the value changes.
    /// </summary>
    static uint CurSelectFashionIndex
    {
        get { return _CurSelectFashionIndex; }
        set
        {
            if (_CurSelectFashionIndex != value)
            {
                _CurSelectFashionIndex = value;
                up_show_info = true;
            }
        }
    }

    /// <summary>
    /// ShowBuyInfo = 0 and SetUpdate raise every flag, but the work waits for Update. The selection
    /// is cleared here, so the first model build next frame sees no picks.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        SetWantShow();
        need_reset_position = true;
        up_model = true;
        ShowBuyInfo = 0;
        SetUpdate();
        CurSelectIndex.Clear();
    }

    /// <summary>
    /// Opens on Clothes unless a nonzero wanted index resolves to a fashion, in which case that
    /// fashion's own position is used.
    /// </summary>
    void SetWantShow()
    {
        want_show_type = EFashionPos.Clothes;
        if (want_show_fashion_index > 0)
        {
            CurFashion = DataManager.Instance.GetFashion(want_show_fashion_index);
            if (CurFashion != null)
            {
                want_show_type = (EFashionPos)CurFashion.EPos;
            }
        }
        CurSelectFashionIndex = want_show_fashion_index;
        CurShowType = want_show_type;
    }

    public override void Hide()
    {
        base.Hide();
        CurShowType = EFashionPos.None;
        CurSelectFashionIndex = 0;
    }

    /// <summary>
    /// Reads the data for the next extra level, because its NeedExp is the goal for the current
    /// exp. At the top level it falls back to the current level's data. If neither exists, it
    /// returns and leaves the labels untouched.
    /// </summary>
    void UpdateShowInfo()
    {
        if (PlayerManager.Instance.MainPlayer == null) { return; }

        int curLv = PlayerManager.Instance.MainPlayer.fashionData.ExtraLv;
        int curExp = PlayerManager.Instance.MainPlayer.fashionData.ExtraExp;
        FashionExtra info = DataManager.Instance.GetFashionExtra(curLv + 1);
        if (info == null)
        {
            info = DataManager.Instance.GetFashionExtra(curLv);
            if (info == null)
            {
                return;
            }
        }
        List<FashionProp> attList = PlayerManager.Instance.MainPlayer.GetAllFashionInfo();
        // Fills up to three property labels and blanks the rest.
        for (int i = 0; i < 3; i++)
        {
            if (i < attList.Count)
            {
                labProp[i].text = attList[i].GetString();
            }
            else
            {
                labProp[i].text = string.Empty;
            }

        }
        // The slider is updated only when NeedExp > 0, which avoids dividing by zero. For example,
        // 30 exp against 120 gives 0.25 and the label "30/120".
        if (info.NeedExp > 0)
        {
            sliExtra.value = (float)curExp / info.NeedExp;
        }
        labExtraValue.text = string.Format("{0}/{1}", curExp, info.NeedExp);
        labExtraLevel.text = string.Format(DataManager.Instance.GetString(160613), curLv);
    }

    /// <summary>
    /// The first call creates the clone with the current picks. Later calls first reapply the
    /// equipped fashions and then lay the preview picks over them (second argument false) before
    /// refreshing.
    /// </summary>
    void UpdateModel()
    {
        if (pMainModel == null)
        {
            Global.MainCreateType = CreateType.NormalUse;
            pMainModel = PlayerManager.Instance.CreatePlayerClone(777, PlayerManager.Instance.MainPlayer, RoleState.STATE_PEACE, ModelSpecialType.Type_UIRole, 0, false, false, CurSelectIndex);
        }
        else
        {
            pMainModel.SetFashionData(PlayerManager.Instance.MainPlayer.fashionData.fashion_equip);
            pMainModel.SetFashionData(CurSelectIndex, false);
            pMainModel.SetUpdateModel();

            uint weapon_index = 0;
            if (CurSelectIndex.ContainsKey(EFashionPos.Weapon))
            {
                weapon_index = CurSelectIndex[EFashionPos.Weapon];
            }
            // The weapon part is rebuilt only when the picked weapon index changes. 0 stands for
            // no weapon pick.
            if (last_weapon_index != weapon_index)
            {
                pMainModel.SetModelShowUpdate(EQUIP_POS.EPOS_WEAPON);
            }
            last_weapon_index = weapon_index;
        }
        OnModelCraeteEnd();
    }
    /// <summary>
    /// Puts the clone under the mount with unit scale and zero offset on every model update.
    /// </summary>
    void OnModelCraeteEnd()
    {
        pMainModel.transform.parent = tranModelPos;
        pMainModel.gameObject.SetActive(true);
        pMainModel.name = "UI_001";
        pMainModel.transform.localScale = Vector3.one;
        pMainModel.transform.localPosition = Vector3.zero;
        tranModelPos.localRotation = Quaternion.identity;
    }

    static int _ShowBuyInfo = 0;
    /// <summary>
    /// Every assignment raises the list and button flags, even when the value is unchanged. A value
    /// of 1 is buy mode.
    /// </summary>
    public static int ShowBuyInfo
    {
        get { return _ShowBuyInfo; }
        set
        {
            _ShowBuyInfo = value;
            up_show_list = true;
            up_btn_state = true;
        }
    }
    static int thisJump = 0;

    /// <summary>
    /// The wrap's minIndex is negative, so realIndex counts down (0, -1, -2 and so on) and Abs maps
    /// it to a list position. With 7 entries, realIndex -3 shows entry 3 and -7 hides the item.
    /// Callbacks with a wrapIndex outside itemList are ignored.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (wrapIndex >= 0 && wrapIndex < itemList.Count)
        {
            int index = Mathf.Abs(realIndex - thisJump);
            if (index > (fashion_show_list.Count - 1))
            {
                itemList[wrapIndex].Hide();
            }
            else
            {
                itemList[wrapIndex].SetData(fashion_show_list[index]);
            }
        }
    }
    /// <summary>
    /// Requests a model rebuild only when the position has no pick yet or gets a different index.
    /// Clicking the same item again changes nothing.
    /// </summary>
    void SetSelected(EFashionPos pos, uint index)
    {
        if (!CurSelectIndex.ContainsKey(pos))
        {
            up_model = true;
        }
        else
        {
            if (CurSelectIndex[pos] != index)
            {
                up_model = true;
            }
        }
        CurSelectIndex[pos] = index;
    }

    /// <summary>
    /// Index 0 is never selected. Any other index matches if it is picked at any position.
    /// </summary>
    public static bool IsSelected(uint index)
    {
        if (index == 0) { return false; }
        return CurSelectIndex.ContainsValue(index);
    }

    void UpdateBtnState()
    {
        // In buy mode the buy-back button replaces the buy button.
        objBuy.SetActive(ShowBuyInfo != 1);
        objBuyBack.SetActive(ShowBuyInfo == 1);
    }

    /// <summary>
    /// Rebuilds the list for the current slot type and the player's occupation. minIndex is set to
    /// -(count - 1) so the wrap can scroll through every entry.
    /// </summary>
    void UpdateList()
    {
        if (PlayerManager.Instance.MainPlayer != null)
        {
            fashion_show_list.Clear();
            fashion_show_list = new List<uint>(DataManager.Instance.GetFashionList(CurShowType, PlayerManager.Instance.MainPlayer.byOccupation));
            uiWrap.minIndex = -(fashion_show_list.Count - 1);
            // On a reset, items are stacked one itemSize apart before the wrap refresh. After the
            // refresh the panel scroll and grid offset go back to fixed values.
            if (need_reset_position)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    itemList[i].transform.localPosition = new Vector3(0, -uiWrap.itemSize * i);
                }
            }
            uiWrap.MyUpdate();
            if (need_reset_position)
            {
                uiPanel.ResetPosition();
                need_reset_position = false;
                uiWrap.transform.localPosition = new Vector3(10.6f, 160);
            }
            // Disables the spring panel so any spring motion does not move the list after the
            // update.
            springP.enabled = false;
        }

        // Moves the tab check mark 160 units for each step of the slot enum value: value 0 gives x
        // = -180 and value 2 gives x = 140.
        tranCheck.localPosition = new Vector3(-180 + 160 * (int)CurShowType, 0, 0);
    }

    void UpdateDec()
    {
        if (PlayerManager.Instance.MainPlayer != null && PlayerManager.Instance.MainPlayer.HaveFashionDecompos())
        {
            objDecRed.SetActive(true);
        }
        else
        {
            objDecRed.SetActive(false);
        }
    }
    #endregion

    #region UI

    /// <summary>
    /// Tab buttons go through CurShowType, so clicking the tab already open does not reload the
    /// list.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "TClothes":
                CurShowType = EFashionPos.Clothes;
                break;
            case "TWeapon":
                CurShowType = EFashionPos.Weapon;
                break;
            case "THead":
                CurShowType = EFashionPos.Head;
                break;
            case "btnBuy":
                ShowBuyInfo = 1;
                break;
            case "btnBuyBack":
                ShowBuyInfo = 0;
                break;
            case "btnExtra":
                objExtraShow.Show(PlayerManager.Instance.MainPlayer.fashionData.ExtraLv);
                break;
            case "btnDecompos":
                objDecompos.Show();
                break;
            case "ObjHelp":
                UIManager.Instance.ShowHelp(99756, 100242);
                break;
        }
    }

    /// <summary>
    /// Records the clicked fashion under its own slot position, then lets every visible item redraw
    /// its check mark.
    /// </summary>
    public void _OnClickItem(Item_RoleFashion item)
    {
        if (item != null)
        {
            FashionInfo info = DataManager.Instance.GetFashion(item.FashionIndex);
            if (info != null)
            {
                SetSelected((EFashionPos)info.EPos, info.Index);
                SetCheck();
            }
        }
    }

    void SetCheck()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetCheck();
        }
    }

    #endregion

    #region 红点
    static bool _up_red = false;
    /// <summary>
    /// Setting true also raises up_red_tip_this so the window redraws its dots. Setting false
    /// leaves that flag as it was.
    /// </summary>
    public static bool up_red_tip
    {
        get { return _up_red; }
        set
        {
            _up_red = value;
            if (value)
            {
                up_red_tip_this = value;
            }
        }
    }

    public static bool up_red_tip_this = false;
    public static bool canDecompos = false;
    static bool redClothes = false;
    static bool redWeapon = false;
    static bool redHed = false;
    /// <summary>
    /// True if any slot has a hint or any fashion can be decomposed.
    /// </summary>
    public static bool HaveRedTip
    {
        get { return redClothes || redWeapon || redHed || canDecompos; }
    }

    /// <summary>
    /// Runs only while up_red_tip is raised and clears it first. canDecompos starts false and
    /// becomes true if any of the three positions reports something to decompose.
    /// </summary>
    public static void UpdateRedTip()
    {
        if (up_red_tip)
        {
            up_red_tip = false;
            bool bDis = false;
            bool have = false;
            canDecompos = false;
            DataManager.Instance.GetFashionRedTip(EFashionPos.Clothes, out have, out bDis);
            redClothes = have;
            if (bDis)
            {
                canDecompos = true;
            }

            DataManager.Instance.GetFashionRedTip(EFashionPos.Weapon, out have, out bDis);
            redWeapon = have;
            if (bDis)
            {
                canDecompos = true;
            }

            DataManager.Instance.GetFashionRedTip(EFashionPos.Head, out have, out bDis);
            redHed = have;
            if (bDis)
            {
                canDecompos = true;
            }
        }
    }

    #endregion

    #region Update
    static bool up_show_list = false;
    static bool need_reset_position = false;
    static bool up_show_info = false;
    public static bool up_model = false;
    static bool up_btn_state = false;
    static bool up_decompos = false;
    /// <summary>
    /// Raises every redraw flag, including the activating sub-panel's flag and the red-tip
    /// recompute.
    /// </summary>
    public static void SetUpdate()
    {
        UIFashionActivating.up_activating_show = true;
        up_show_list = true;
        up_show_info = true;
        up_btn_state = true;
        up_decompos = true;
        up_red_tip = true;
    }

    /// <summary>
    /// Each flag is cleared both before and after its work, so a request raised during that work is
    /// dropped. The red-dot step only shows the cached flags and does not recompute them.
    /// </summary>
    void Update()
    {
        if (up_show_list)
        {
            up_show_list = false;
            UpdateList();
            up_show_list = false;
        }
        if (up_show_info)
        {
            up_show_info = false;
            UpdateShowInfo();
            up_show_info = false;
        }
        if (up_decompos)
        {
            up_decompos = false;
            UpdateDec();
            up_decompos = false;
        }
        if (up_model)
        {
            up_model = false;
            UpdateModel();
            up_model = false;
        }
        if (up_red_tip_this)
        {
            up_red_tip_this = false;
            objRedClothes.SetActive(redClothes);
            objRedHead.SetActive(redHed);
            objRedWeapon.SetActive(redWeapon);
        }
    }
    #endregion

    #region NetMessage
    static uint message_index = 0;
    /// <summary>
    /// Dialog callback: sends the buy request for the index that Buy stored, and only when OK is
    /// pressed.
    /// </summary>
    static void OnBuy(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            MSGC2S_NEWFASHION_BUY buy = new MSGC2S_NEWFASHION_BUY();
            buy.index = message_index;
            NetManager.Instance.SendMsg<MSGC2S_NEWFASHION_BUY>(buy);
        }
    }

    /// <summary>
    /// The index is stored before the dialog opens, because OnBuy reads it from the static field.
    /// If the fashion is not found, no dialog appears but the index is still stored.
    /// </summary>
    public static void Buy(uint index)
    {
        message_index = index;
        FashionInfo fa = DataManager.Instance.GetFashion(index);
        if (fa != null)
        {
            string content = string.Format(DataManager.Instance.GetString(160611), GoodsManager.Instance.GetGoodsName((uint)fa.GoodsIndex, true), fa.Price, GameCurrency.GetCurrencyName(fa.PriceType));
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, content, MessageDisposType.NULL, OnBuy, null);
        }
    }

    public static void Equip(uint index)
    {
        MSGC2S_NEWFASHION_WEAR msg = new MSGC2S_NEWFASHION_WEAR();
        msg.index = index;
        NetManager.Instance.SendMsg<MSGC2S_NEWFASHION_WEAR>(msg);
    }
    public static void UnEquip(uint index)
    {
        MSGC2S_NEWFASHION_UNDRESS msg = new MSGC2S_NEWFASHION_UNDRESS();
        msg.index = index;
        NetManager.Instance.SendMsg<MSGC2S_NEWFASHION_UNDRESS>(msg);
    }

    public static void Activating_StarUp(uint index)
    {
        MSGC2S_NEWFASHION_RANKUP msg = new MSGC2S_NEWFASHION_RANKUP();
        msg.index = index;
        NetManager.Instance.SendMsg<MSGC2S_NEWFASHION_RANKUP>(msg);
    }

    /// <summary>
    /// Copies the indices into an array with a count. An empty list sends num 0 and an empty array.
    /// </summary>
    public static void Decompose(List<uint> list)
    {
        MSGC2S_NEWFASHION_DECOMPOSE msg = new MSGC2S_NEWFASHION_DECOMPOSE();
        msg.num = list.Count;
        msg.fasions = new uint[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            msg.fasions[i] = list[i];
        }
        NetManager.Instance.SendMsg<MSGC2S_NEWFASHION_DECOMPOSE>(msg);
    }

    #endregion

    /// <summary>
    /// Passes the index to the activating sub-panel.
    /// </summary>
    public void ShowActivating(uint index)
    {
        objActivating.Show(index);
    }
}
