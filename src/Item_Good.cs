/*
 * Drives one reusable inventory-style cell that can show a goods template, an owned goods
 * instance, a pet or a moling, or an empty or locked slot, and routes clicks and horizontal drags
 * to the right tip window or page change. Every display path first calls InitCompent, which caches
 * the child sprites and labels once. The path then fills icon, quality frame, corner sprites and
 * the bottom-right label, and records identifiers in GID, GIndex and the moling fields. OnClick
 * and the tip methods later read those identifiers back. Cooldown display is optional and only
 * works after SetCDShow(true) has cached the CD sprite.
 */
using UnityEngine;
using System;

/// <summary>
/// item_good为通用格子脚本
/// </summary>
public class Item_Good : MonoBehaviour
{
    /// <summary>
    /// Optional callback fired by PageChange before the per-position page handling, so an owner can
    /// react to a swipe across this cell.
    /// </summary>
    _Event_PageChage EventPageChage = null;//页面变化时触发的事件
    /// <summary>
    /// When set, OnClick hands a non-empty cell to this callback instead of running the built-in
    /// switch on itemPosType.
    /// </summary>
    _Event_OnClick EventOnClick = null;
    UISprite sprIcon = null;
    UISprite sprQuan = null;
    UISprite sprTL = null;
    UISprite sprBL = null;
    UISprite sprBR = null;
    UILabel labBR = null;
    UILabel labTL = null;

    /// <summary>
    /// True after _ShowEmpty or ShowLock; OnClick ignores empty cells, so a cell only reacts once
    /// one of the SetData or ShowMyMolInfo paths has cleared this.
    /// </summary>
    bool isEmpty = true;
    bool bInit = false;

    public GoodsPosType itemPosType = GoodsPosType.OtherDefault;

    Goods goods = null;
    protected uint GID = 0;//当这个值不为0代表是个真的格子，否则只是个图标
    /// <summary>
    /// Corner flag code copied from GoodsData.GoodsFlagType; values 1 to 4 pick a corner sprite in
    /// SetData, and any other positive value shows the corner without changing its sprite or text.
    /// </summary>
    protected int flagType = 0;
    protected int GIndex = 0;
    protected ItemType curType = ItemType.Goods;
    protected bool force_bind = false;

    protected int myMolIndex = 0;//显示梦灵的话为梦灵index
    protected int myMolID = 0;//显示梦灵的话为梦灵id
    protected int myMolLevel = 0;//显示梦灵的话为梦灵等级

    /// <summary>
    /// Slot index handed to DataManager.SetEquipPos when an equipped item's tip is opened through
    /// ShowEquipGoods; stays -1 unless the three-argument Init is used.
    /// </summary>
    protected int equipPos = -1;

    protected GoodsData fuShiData = null;//伙伴赋石附加属性展示

    /// <summary>
    /// Extra context passed unchanged to every ShowGoodsTip call made by this cell.
    /// </summary>
    public object add_data = null;

    /// <summary>
    /// Horizontal drag distance accumulated between OnDragStart and the release in OnPress,
    /// compared against a threshold of 6 there.
    /// </summary>
    float DragX = 0f;
    bool IsDrag = false;
    /// <summary>
    /// When true, OnClick stores the lock type and package position for the unlock flow and returns
    /// before any other handling, even if CanClick is false.
    /// </summary>
    bool isLock = false;
    int thisPackagePos = 0;
    PackageTYPE lockType = PackageTYPE.PT_BAG;

    bool CanClick = true;//不可点击是做装备摆放动画时使用的
    bool canMove = true;
    public void InitEvent(_Event_PageChage _event1, _Event_OnClick _event2 = null)
    {
        EventPageChage = _event1;
        EventOnClick = _event2;
    }

    public void Init(GoodsPosType iType, bool bClick = true)
    {
        itemPosType = iType;
        CanClick = bClick;
    }

    public void Init(GoodsPosType iType, int EquipPos, bool bClick = true)
    {
        itemPosType = iType;
        equipPos = EquipPos;
        CanClick = bClick;
    }

    /// <summary>
    /// Looks up the child widgets once; the bInit guard matters because the "Lab_TR" child is
    /// renamed to "Lab_Flag" below, so a second lookup of "Lab_TR" would no longer find it. Every
    /// public display method calls this before touching the widgets.
    /// </summary>
    void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;

        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprTL = transform.FindChild("SprTL").GetComponent<UISprite>();
        sprBL = transform.FindChild("SprBL").GetComponent<UISprite>();
        sprBR = transform.FindChild("SprBR").GetComponent<UISprite>();
        labBR = transform.FindChild("Lab_BR").GetComponent<UILabel>();
        labBR.overflowMethod = UILabel.Overflow.ResizeFreely;
        // The same "Lab_TR" label is hidden here and then reused as the rotated corner flag label
        // labTL; SetData reactivates it only when a flag is shown.
        transform.FindChild("Lab_TR").GetComponent<UILabel>().gameObject.SetActive(false);
        labTL = transform.FindChild("Lab_TR").GetComponent<UILabel>();
        labTL.name = "Lab_Flag";
        labTL.fontSize = 14;
        labTL.overflowMethod = UILabel.Overflow.ResizeFreely;
        labTL.pivot = UIWidget.Pivot.Center;
        labTL.transform.localPosition = new Vector3(-30, 30, 0);
        labTL.transform.localRotation = Quaternion.Euler(0, 0, 45);

    }
    /// <summary>
    /// Public reset for the cell: also clears the lock state, which the internal _ShowEmpty does
    /// not, so ShowLock can reuse _ShowEmpty and stay locked.
    /// </summary>
    public void ShowEmpty(string iconbg = null)
    {
        InitCompent();
        isLock = false;
        _ShowEmpty(iconbg);
    }

    public string GetSprIconName()
    {
        if (sprIcon != null)
        {
            return sprIcon.spriteName;
        }
        return string.Empty;
    }
    /// <summary>
    /// Assumes InitCompent already ran, since it writes to the cached widgets. It shows the
    /// optional background sprite, hides every decoration, zeroes all identifiers so GetGoodsID and
    /// GetGoodRealID return 0, and marks the cell empty.
    /// </summary>
    void _ShowEmpty(string iconbg = null)
    {
        _CleanCDShow();

        if (!string.IsNullOrEmpty(iconbg))
        {
            sprIcon.enabled = true;
            sprIcon.spriteName = iconbg;
        }
        else
        {
            sprIcon.enabled = false;
        }
        SetIconColorGray(false);
        sprTL.enabled = false;
        sprQuan.enabled = false;
        sprBL.enabled = false;
        sprBR.enabled = false;
        labBR.text = string.Empty;
        labTL.text = string.Empty;
        isEmpty = true;
        GID = 0;
        myMolIndex = 0;
        myMolID = 0;
        myMolLevel = 0;
        GIndex = 0;
        goods = null;
        ShowGrey(false);
    }

    /// <summary>
    /// 返回goodindex使用阿
    /// </summary>
    /// <returns></returns>
    public int GetGoodsID()
    {
        // Moling cells keep GIndex at 0, so the moling index is returned instead; for example
        // GIndex 0 and myMolIndex 12 gives 12.
        if (GIndex <= 0 && myMolIndex > 0)
            return myMolIndex;
        return GIndex;
    }

    /// <summary>
    /// 返回真是的id
    /// </summary>
    /// <returns></returns>
    public uint GetGoodRealID()
    {
        return GID;
    }

    //返回精灵酱的经验
    public int GetGoodsGenieExp()
    {
        if (goods != null)
        {
            // Experience is scaled by stack size: an addon value of 50 on a stack of 3 gives 150.
            return goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) * goods.Amount;
        }
        return 0;
    }

    //返回精灵酱进化经验
    public int GetGoodsGenieEvoExp()
    {
        if (goods != null)
        {
            return goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_ESSE) * goods.Amount;
        }
        return 0;
    }

    //获取背包格子改变颜色
    public void SetIconColor(Color color)
    {
        // Color setters do nothing before InitCompent has run, because sprIcon is still null until
        // then.
        if (bInit)
        {
            sprIcon.color = color;
        }
    }

    public void SetIconColor(byte r,byte g,byte b,byte al)
    {
        if (bInit)
        {
            sprIcon.color = new Color32(r, g, b, al);
        }
    }

    public void SetIconColorGray(bool isGray)
    {
        if (bInit)
        {
            if (isGray)
            {
                // The "gray" state is actually a dark red tint; false restores white.
                sprIcon.color = new Color32(139, 61, 61, 255);
            }
            else
            {
                sprIcon.color = Color.white;
            }
        }
    }

    /// <summary>
    /// 设置物品
    /// </summary>
    /// <param name="gd"></param>物品数据
    /// <param name="otherGoods"></param>相关物品数据
    void SetData(GoodsData gd, Goods otherGoods,long num = 0,bool set_bind=false)
    {
        force_bind = set_bind;
        InitCompent();
        isLock = false;
        goods = otherGoods;
        if (gd == null && goods != null)
        {
            gd = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        }

        //可能出现物品不存在的情况
        if (gd == null)
        {
            return;
        }

        // Moling goods skip every step below and display at level 1 with id 0 through the moling
        // path.
        if (gd.Type == GOODS_TYPE.GT_MOLING) //梦灵的话使用九张特殊的显示
        {
            ShowMyMolInfo(gd.GoodIndex, 1, 0);
            gameObject.SetActive(true);
            return;
        }

        bool bBind = false;
        _CleanCDShow();
        int quality = 0;
        if (goods != null)
        {
            // With an owned instance any nonzero bind state counts as bound, while a bare template
            // needs exactly 1 or its ShowBind flag; force_bind overrides both.
            bBind = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0;
            GID = goods.ID;
            // Cooldown is only refreshed for owned instances and only when SetCDShow(true) was
            // called earlier.
            if (needShowCD)
            {
                SetCDTime();
            }

            // Instance quality wins; a 0 result falls back to the template quality just below.
            quality = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_QUALITY);
        }
        else
        {
            bBind = gd.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) == 1;
            GID = 0;
            if (gd.ShowBind)
            {
                bBind = true;
            }
        }
        //强制绑定显示为绑定
        if (force_bind)
        {
            bBind = true;
        }
        sprBL.enabled = bBind;
        if (quality == 0)
        {
            quality = gd.Quality;
        }

        curType = ItemType.Goods;
        isEmpty = false;
        sprIcon.enabled = true;
        sprIcon.spriteName = gd.IconName;
        // GIndex holds the template index even for owned goods, which ShowNGoods uses only when
        // GID is 0.
        GIndex = gd.GoodIndex;
        Helper.SetGoodQualityName(sprQuan, quality);
        sprIcon.color = Color.white;
        flagType = gd.GoodsFlagType;
        //装备单独处理
        if (gd.Type == GOODS_TYPE.GT_EQUIPMENT || gd.Type == GOODS_TYPE.GT_ORNAMENT || gd.Type == GOODS_TYPE.GT_FUSHI)
        {
            // Equipment, ornaments and fushi use stars in the top-left corner instead of the flag
            // label, so the flag label is hidden for them.
            labTL.gameObject.SetActive(false);
            _ShowMyEquip(gd, otherGoods);
        }
        else
        {
            sprTL.enabled = flagType > 0;
            labTL.gameObject.SetActive(flagType > 0);
            switch (flagType)
            {
                case 1://紫
                    sprTL.spriteName = "lanwei_biaoqian02";
                    labTL.text = UnitySingleton<DataManager>.Instance.GetString(900001);
                    break;
                case 2://绿
                    sprTL.spriteName = "lanwei_biaoqian01";
                    labTL.text = UnitySingleton<DataManager>.Instance.GetString(900002);
                    break;
                case 3://黄
                    sprTL.spriteName = "lanwei_biaoqian03";
                    labTL.text = UnitySingleton<DataManager>.Instance.GetString(900003);
                    break;
                case 4:
                    sprTL.spriteName = "suipian_icon";
                    labTL.text = string.Empty;
                    break;
                default:
                    break;
            }
            sprTL.MakePixelPerfect();
            sprBR.enabled = false;
        }

        // The bottom-right label shows one of three things: an elder level (see SetElderLvShow),
        // an ornament step level through format string 101422, or the stack count from SetNumShow.
        if (gd.ElderLevel > 0)
        {
            SetElderLvShow(gd.ElderLevel);
        }
        else
        if (gd.Type == GOODS_TYPE.GT_ORNAMENT)
            labBR.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), gd.StepLv);
        else
            SetNumShow(num);
        gameObject.SetActive(true);
    }

    //只有格子用 显示梦灵信息
    public void ShowMyMolInfo(MyMolServerInfo mmsi)
    {
        InitCompent();
        if (mmsi == null)
            return;
        myMolID = mmsi.molID;
        myMolLevel = mmsi.MolLevel;
        labBR.text = "Lv." + mmsi.MolLevel.ToString();
        // Moves the level label to the upper right of the cell; non-moling paths do not move it
        // back.
        labBR.transform.localPosition = new Vector3(40, 30);
        _ShowMyMolInfo(UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(mmsi.MolIndex));
    }

    public void ShowMyMolInfo(int mIndex, int mLevel, int mID)
    {
        InitCompent();

        myMolID = mID;
        myMolLevel = mLevel;
        labBR.text = "Lv." + mLevel.ToString();
        labBR.transform.localPosition = new Vector3(40, 30);
        _ShowMyMolInfo(UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(mIndex));
    }
    /// <summary>
    /// Shared tail of both ShowMyMolInfo overloads. It marks the cell as a moling so OnClick opens
    /// a moling tip where that applies. It uses the table entry's own Index for myMolIndex, and
    /// that is what GetGoodsID returns for this cell.
    /// </summary>
    void _ShowMyMolInfo(MolDInfo mol)
    {
        sprTL.enabled = false;
        sprBL.enabled = false;
        sprBR.enabled = false;
        isEmpty = false;
        curType = ItemType.Moling;
        labTL.text = string.Empty;
        myMolIndex = mol.Index;
        sprIcon.enabled = true;
        sprIcon.spriteName = mol.IconName;
        Helper.SetGoodQualityName(sprQuan, mol.Quality);
    }

    //显示梦灵提示--装备界面的梦灵卡槽上面的梦灵
    public void ShowMolingTip(GoodsPosType gptype)
    {
        UnitySingleton<UIManager>.Instance.ShowMolingGood(myMolIndex, myMolLevel, myMolID, gptype);
    }

    //设置赋石伙伴需要的物品信息
    public void SetYsFuShiGoodsData(GoodsData gd)
    {
        fuShiData = gd;
    }

    //显示伙伴赋石物品
    public void ShowYsFuShi(GoodsPosType gptype)
    {
        UnitySingleton<UIManager>.Instance.ShowFuShiGood(fuShiData,gptype);
    }

    /// <summary>
    /// Equipment decorations: the star count goes in the top-left corner and a bottom-right marker
    /// shows status. Icon_0204 appears when the main player's occupation does not match a nonzero
    /// OccLimit, or when the owned item is no longer effective. An arrow appears when an owned,
    /// unequipped item is better than what is worn.
    /// </summary>
    void _ShowMyEquip(GoodsData gd, Goods gs)
    {
        SetTLStar(gd.StarLv);

        bool bPut = true;
        int eLv = 0;
        if (gs != null)
        {
            eLv = gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
        }

        // In CheckInfo positions the occupation test is skipped, so another player's gear is not
        // flagged as unusable for the viewer.
        if (itemPosType != GoodsPosType.CheckInfo)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation != gd.OccLimit && gd.OccLimit != 0)
                bPut = false;
        }

        //职业不符合或者装备时间到了,直接显示
        if (!bPut || (gs != null && !gs.GoodsIsEffective))
        {
            sprBR.enabled = true;
            sprBR.spriteName = "Icon_0204";
            sprBR.MakePixelPerfect();
        }
        else
        {
            //装备时间到了就不显示箭头了
            sprBR.enabled = false;
            //判断是否更好
            if (gs != null && !UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID))
            {
                bool bbt = UnitySingleton<PlayerManager>.Instance.MainPlayer.BetterGoods(gs);
                if (bbt)
                {
                    sprBR.enabled = true;
                    sprBR.spriteName = "arrow_small";
                    sprBR.MakePixelPerfect();
                }
            }
        }
    }

    /// <summary>
    /// Stars 1 to 3 pick a sprite; 0 or less hides the corner, and values above 3 show the corner
    /// with whatever sprite it already had.
    /// </summary>
    void SetTLStar(int star)
    {
        sprTL.enabled = star > 0;
        switch (star)
        {
            case 1:
                sprTL.spriteName = "Icon_0206";
                break;
            case 2:
                sprTL.spriteName = "Icon_0207";
                break;
            case 3:
                sprTL.spriteName = "Icon_0208";
                break;
            default:
                break;
        }
        if (star > 0)
            sprTL.MakePixelPerfect();
    }
    public void SetData(GoodsData good, long num = 0, bool set_bind = false)
    {
        SetData(good, null, num, set_bind);
    }
    public void SetData(Goods good, long num = 0,bool set_bind = false)
    {
        SetData(null, good, num, set_bind);
    }

    #region   设置item的显示数量

    /// <summary>
    /// 设置显示数量
    /// </summary>
    /// <param name="num"></param>
    public void SetNumShow(long num,bool shownom1 = false)
    {
        if (num < 2 && !shownom1)
        {
            labBR.text = string.Empty;
        }
        else if (num >= 10000)
        {
            labBR.text = Helper.GetNumShowString((ulong)num);
        }
        else
        {
            labBR.text = num.ToString();
        }
    }

    //设置所有种激啊隐藏显示
    public void SetElderLvShow(int lv)
    {
        string str = string.Empty;
        switch (lv-1)
        {
            case 31:
                str = UnitySingleton<DataManager>.Instance.GetString(532011);
                break;
            case 32:
                str = UnitySingleton<DataManager>.Instance.GetString(532012);
                break;
            case 33:
                str = UnitySingleton<DataManager>.Instance.GetString(532013);
                break;
            default:
                str = string.Format("Lv.{0}",lv-1);
                break;
        }

        str =  MyColor.GetColor(str,EMyColor.Green);
        labBR.text = str; //需要绿色阿
    }

    public void SetNumString(string str)
    {
        labBR.text = str;
    }
    /// <summary>
    /// 设置数量显示、并返回可用数量
    /// </summary>
    /// <param name="num"></param>
    public int SetNumShow(int need, int total)
    {
        string str = total + "/" + need;
        if (need > total)
        {
            str = MyColor.GetColor(str, EMyColor.Red);
            labBR.text = str;
        }
        labBR.text = str;
        if (need > 0 && total > 0)
            return total / need;
        return 0;
    }
    #endregion
    
    /// <summary>
    /// Looks up the optional "Grey" child on every call; cells without that child simply ignore the
    /// request.
    /// </summary>
    public void ShowGrey(bool bShow)
    {
        Transform obj = transform.FindChild("Grey");
        if (obj == null)
            return;
        obj.gameObject.SetActive(bShow);
        obj = null;
    }
    /// <summary>
    /// Opens a goods tip from the best source available. A real id with no cached instance fetches
    /// the instance from the main player. A cached instance is shown directly. Otherwise the
    /// template for GIndex is shown, with its ShowBind set from force_bind.
    /// </summary>
    public void ShowNGoods()
    {
        if (GID != 0 && goods == null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(GID), itemPosType, add_data);
        }
        else if (goods != null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(goods, itemPosType, add_data);
        }
        else if (GID == 0 && GIndex != 0)
        {
            GoodsData GD = UnitySingleton<GoodsManager>.Instance.GetGoods(GIndex);
            GD.ShowBind = force_bind;
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(GD, itemPosType, add_data);//这种居然是显示其他物品信息
        }
    }
    //对于装备的显示
    public void ShowEquipGoods()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(GID))
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID(GID), itemPosType, add_data);
            UnitySingleton<DataManager>.Instance.SetEquipPos(equipPos);
        }
        else
        {
            ShowNGoods();
        }
    }

    void _ShowItem(int amont)
    {
        sprBL.enabled = false;
    }
    public void ShowEquipBetter(bool bSHow)
    {
        sprBR.enabled = bSHow;
        if (bSHow)
        {
            sprBR.spriteName = "arrow_small";
            sprBR.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 强烈注意！在给设置伙伴信息时必须先调用此方法，或者保证上次调用了此方法，因为数据是缓存的，添加新数据时先删除
    /// </summary>
    /// <param name="pData"></param>
    public void SetData(OnePetInfo pData)
    {
        InitCompent();
        curType = ItemType.Pet;

        isEmpty = false;
        sprIcon.enabled = true;
        sprIcon.spriteName = pData.baseinfo.IconName;
        Helper.SetPetQualityName(sprQuan, pData.baseinfo.BaseQuality);
        sprBL.enabled = false;

        labBR.text = "LV.1";
        sprTL.enabled = false;
        GIndex = (int)pData.baseinfo.petIndex;
        GID = 0;
    }

    /// <summary>
    /// 强烈注意！在给设置伙伴信息时必须先调用此方法，或者保证上次调用了此方法，因为数据是缓存的，添加新数据时先删除
    /// </summary>
    /// <param name="pData"></param>
    public void SetData(PetData pData,bool bShowStar)
    {
        curType = ItemType.Pet;
        InitCompent();
        isEmpty = false;
        sprIcon.enabled = true;
        sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pData.Index).baseinfo.IconName;
        Helper.SetPetQualityName(sprQuan, pData.Quality);
        sprBL.enabled = bShowStar;
        if (bShowStar)
        {
            sprBL.spriteName = "star_01";
        }
        labBR.text = "LV." + pData.level;
        sprTL.enabled = false;
        GIndex = 0;

        GID = pData.ID;
    }

    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }
    public void OnDrag(Vector2 detail)
    {
        if (canMove)
        {
            DragX += detail.x;
        }
    }
    /// <summary>
    /// NGUI calls this on press and release; only a release that ends a drag is handled. The
    /// accumulated DragX decides the direction: drags of 4 and then 5 total 9, which is above 6 and
    /// pages up, while totals between -6 and 6 do nothing. DragX is reset either way.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            if (DragX > 6)
            {
                PageChange(true);
            }
            if (DragX < -6)
            {
                PageChange(false);
            }
            DragX = 0;
        }
    }
    /// <summary>
    /// Fires the callback first and then updates the screen tied to this cell's position type; the
    /// static PageType fields use 1 for up and 2 for down.
    /// </summary>
    void PageChange(bool bPageUp)
    {
        if (EventPageChage != null)
            EventPageChage(bPageUp);
        switch (itemPosType)
        {
            case GoodsPosType.Packet:
            case GoodsPosType.Packet_Decompose:
            case GoodsPosType.Packet_Depot:
            case GoodsPosType.Auction:
            case GoodsPosType.DrawingCompose:
                UI_Package.PageType = bPageUp ? 1 : 2;
                break;
            case GoodsPosType.ChatShow:
                UIChat.UpdateGoodsPage(bPageUp);
                break;
            case GoodsPosType.Decompose:
                UIDecompose.changePage(bPageUp);
                break;
            case GoodsPosType.ThousandTower:
                UISaoDangThousand.PageType = bPageUp ? 1 : 2;
                break;
            case GoodsPosType.Depot:
                UIDepot.changePage(bPageUp);
                break;
            case GoodsPosType.UIGenieUpDecompose:
                UIGenieDecompose.pageType = bPageUp ? 1 : 2;
                break;
        }
    }

    /// <summary>
    /// Shows the lock sprite and remembers which package and position this cell unlocks, for
    /// OnClick to hand over. isLock stays true until ShowEmpty or a SetData path that clears it.
    /// </summary>
    public void ShowLock(int pos, PackageTYPE type)
    {
        InitCompent();
        isLock = true;
        lockType = type;
        thisPackagePos = pos;
        _CleanCDShow();
        _ShowEmpty("Icon_0143");
    }

    #region CD时间显示

    /// <summary>
    /// Cooldown state is only active after SetCDShow(true), because sprCD is not looked up before
    /// then and _CleanCDShow returns early while needShowCD is false.
    /// </summary>
    bool needShowCD = false;
    public bool bCD;
    float useTime = 0;
    float CDTime = 0;
    UISprite sprCD;
    public void SetCDShow(bool bShow)
    {
        needShowCD = bShow;
        if (bShow)
            sprCD = transform.FindChild("SprCD").GetComponent<UISprite>();
    }
    /// <summary>
    /// Asks the main player for the remaining cooldown of the cached instance; a positive value
    /// starts the countdown, otherwise the overlay is cleared.
    /// </summary>
    public void SetCDTime()
    {
        int flytime = 0;
        flytime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoodsCD(goods);

        if (flytime > 0)
        {
            SetCoolDownTime(flytime);
        }
        else
            _CleanCDShow();
    }
    void _CleanCDShow()
    {
        if (!needShowCD)
            return;
        sprCD.fillAmount = 0;
        bCD = false;
        CDTime = 0;
        useTime = 0;
    }
    /// <summary>
    /// The total comes from the goods definition and the remaining time from the player. A
    /// remaining time of 0.1 or less does not start the countdown.
    /// </summary>
    void SetCoolDownTime(float CDT)
    {
        CDTime = goods.GoodsCDTime;
        useTime = CDT;
        if (useTime > 0.1f)
            bCD = true;
        else
            bCD = false;
    }

    /// <summary>
    /// Decrements by Time.deltaTime, so it assumes one call per frame from the owner while the cell
    /// is visible. The fill is remaining over total: 5 of 10 seconds gives 0.5. Near zero it clears
    /// the overlay and tells the player to drop the stored cooldown.
    /// </summary>
    public void UpCD()
    {
        if (!bCD || goods == null)
            return;
        sprCD.fillAmount = useTime / CDTime;
        useTime -= Time.deltaTime;
        if (useTime <= 0.01f)
        {
            sprCD.fillAmount = 0;
            bCD = false;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.DeleteGoodsCD(goods);

        }
    }
    #endregion

    //统一只有它左键按下
    public void OnClick()
    {
        if (isLock)
        {
            UI_Package.wantlockType = lockType;
            UI_Package.WantUnlockEnd = thisPackagePos;
            return;
        }
        if (!CanClick)
            return;
        if (!isEmpty)
        {
            if (EventOnClick != null)
                EventOnClick(this);
            else
                switch (itemPosType)
                {
                    case GoodsPosType.Packet:
                    case GoodsPosType.Packet_Decompose:
                    case GoodsPosType.ThousandTower:
                    case GoodsPosType.WorldBoss:
                    case GoodsPosType.Packet_Depot:
                    case GoodsPosType.DrawingCompose_:
                    case GoodsPosType.UIPeiShiPackage:
                    case GoodsPosType.UIPeiShiEquUI:
                    case GoodsPosType.UIRoom:
                        ShowNGoods();
                        break;
                    case GoodsPosType.Stone:
                        break;
                    case GoodsPosType.EquipUI:
                        ShowEquipGoods();
                        break;
                    case GoodsPosType.UIMoling:
                        ShowMolingTip(GoodsPosType.UIMoling);
                        break;
                    case GoodsPosType.UIMolOneKey:
                        UIMolDecompose.SetMolingNotDecompose(myMolID);
                        // In one-key moling decomposition, a click removes the moling from the
                        // selection and empties this cell.
                        ShowEmpty();
                        break;
                    case GoodsPosType.ChatShow:
                        break;
                    case GoodsPosType.Auction:
                        ShowEquipGoods();
                        break;
                    case GoodsPosType.DrawingCompose:
                        // Drawing composition needs an owned instance; a template-only cell
                        // ignores the click.
                        if (goods == null)
                        {
                            return;
                        }
                        UIDrawingCompose.putGoods = goods;
                        UIDrawingCompose.bRefreshPut = true;
                        ShowEquipGoods();
                        break;
                    case GoodsPosType.Inlay:
                    case GoodsPosType.CheckInfo:
                    case GoodsPosType.Decompose:
                    case GoodsPosType.Depot:
                    case GoodsPosType.DuanZao:
                    case GoodsPosType.Forging:
                    case GoodsPosType.UIShenYiInlay:
                    case GoodsPosType.OtherDefault:
                        if (curType == ItemType.Moling)
                        {
                            ShowMolingTip(GoodsPosType.UIMolingDefault);
                        }
                        else
                        {
                            ShowEquipGoods();
                        }
                        break;
                    case GoodsPosType.UIShengWuFenJie:
                        if (GID > 0)
                            Item_swGoods.goodID = GID;
                        break;
                    case GoodsPosType.UIYsSkillBB:
                        //打伙伴界面的赋石效果
                    case GoodsPosType.UIYsSkillBBLittle:
                        //伙伴小界面的赋石属性展示
                    case GoodsPosType.UIYsSkillBBPlayer:
                        //玩家自己的赋石属性展示
                        ShowYsFuShi(itemPosType);
                        break;
                    default:
                        break;
                }
        }
    }

}
