/*
 * Drives one item slot. Init caches the child sprites and label on first use. SetData,
 * SetgoodEmpty and SetEqEmpty draw the slot, and ShowEquipBetter sets its arrow. OnClick branches
 * on GType, which is set through myGoodType, and writes its result into static fields of
 * UIShenShou, UISSEquipBag and UIShenShouQH. checkThis draws the selection frame, and only type 3
 * can ever show it.
 */
using UnityEngine;

public class Item_SSGoods : MonoBehaviour {
    private UISprite myIcon;
    private UISprite myQuality;
    private UISprite sprStar;
    private UISprite sprUp;
    private UISprite sprDown;
    private UILabel labNum;
    private UISprite check;
    private bool bInit;
    /// <summary>
    /// Set true by both empty methods; set false only when SetData finds goods data.
    /// </summary>
    public bool IsEmpty;
    /// <summary>
    /// 当前物品ID
    /// </summary>
    private uint MyGoodsID;
    /// <summary>
    /// Goods table index passed to GoodsManager.GetGoods; OnClick type 0 reads it back.
    /// </summary>
    private int GoodIndex;
    /// <summary>
    /// 当前物品等级
    /// </summary>
    private int thisGrade;
    /// <summary>
    /// 当前装备Pos
    /// </summary>
    private int thisPos;
    /// <summary>
    /// 当前物品在列表中的位置
    /// </summary>
    private int MyItemEquipPos;

    /// <summary>
    /// Selects the OnClick branch and whether checkThis may show the frame. OnClick handles values
    /// 0 to 5, and the field defaults to 0.
    /// </summary>
    private int GType;

    public void SetMyPos(int pos)
    {
        MyItemEquipPos = pos;
    }

    public void myGoodType(int gT) 
    {
        GType = gT;
    }

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        myIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        myQuality = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = transform.FindChild("Spr_star").GetComponent<UISprite>();
        sprUp = transform.FindChild("Spr_Up").GetComponent<UISprite>();
        sprDown = transform.FindChild("Spr_Down").GetComponent<UISprite>();
        labNum = transform.FindChild("Lab_num").GetComponent<UILabel>();
        check = transform.FindChild("light").GetComponent<UISprite>();
    }
    /// <summary>
    /// 空白的装备图标
    /// </summary>
    public void SetEqEmpty()
    {
        Init();
        MyGoodsID = 0;
        // Unlike SetgoodEmpty, the icon stays visible with a placeholder sprite.
        myIcon.spriteName = "jiahao_icon";
        myQuality.enabled = false;
        labNum.text = string.Empty;
        sprStar.enabled = false;
        sprUp.enabled = false;
        sprDown.enabled = false;
        check.enabled = false;
        IsEmpty = true;
    }
    
    public void SetgoodEmpty()
    {
        Init();
        MyGoodsID = 0;
        // Hides the icon entirely instead of showing a placeholder.
        myIcon.enabled = false;
        myQuality.enabled = false;
        labNum.text = string.Empty;
        sprStar.enabled = false;
        sprUp.enabled = false;
        sprDown.enabled = false;
        check.enabled = false;
        IsEmpty = true;
    }


    public void SetData(uint goodID, int goodIndex, int qhNum)
    {
        Init();
        MyGoodsID = goodID;
        GoodIndex = goodIndex;
        // If the goods lookup returns null, only the ID and index change; the slot keeps its
        // previous sprites and its IsEmpty value.
        if(UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex)!=null)
        {
        IsEmpty = false;

        // A level of 0 shows nothing; 3 shows "+3".
        labNum.text = qhNum != 0 ? "+" + qhNum : string.Empty;//强化数
        myIcon.enabled = true;
        myIcon.spriteName = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex).IconName;//物品ICON
        Helper.SetGoodQualityName(myQuality, UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex).Quality);//品质显示
        int star = UnitySingleton<GoodsManager>.Instance.GetGoods(goodIndex).StarLv;
        sprStar.enabled = true;
        // Star levels 1 to 3 pick a sprite and 0 hides it; any other value leaves the star shown
        // with its previous sprite.
        switch (star)
        {
            case 0:
                sprStar.enabled = false;
                break;
            case 1:
                sprStar.spriteName = "Icon_0206";//物品星级
                break;
            case 2:
                sprStar.spriteName = "Icon_0207";//物品星级
                break;
            case 3:
                sprStar.spriteName = "Icon_0208";//物品星级
                break;
        }
        
        sprStar.MakePixelPerfect();
        // Arrows are reset here, so callers must call ShowEquipBetter after SetData, as
        // Item_SSBagList does.
        sprUp.enabled = false;
        sprDown.enabled = false;
        // Reapplies the selection frame so a still-selected item stays marked after a refresh.
        checkThis();
        }
    }

    /// <summary>
    /// 显示物品比背包里强
    /// </summary>
    /// <param name="isUpOrDown">0:默认，1强，-1弱</param>
    public void ShowEquipBetter(int isUpOrDown)
    {
        Init();
        // 1 shows the up arrow, -1 the red down arrow, and 2 puts the level-too-low icon on the
        // down sprite. 0 hides both, and any other value leaves both unchanged.
        if (isUpOrDown == 1)
        {
            sprUp.enabled = true;
            sprDown.enabled = false;
            sprUp.spriteName = "arrow_small";//装备上移
            sprUp.MakePixelPerfect();
        }
        else if (isUpOrDown == -1)
        {
            sprUp.enabled = false;
            sprDown.enabled = true;
            sprDown.spriteName = "arrow_red";//装备下移
            sprDown.MakePixelPerfect();
        }
        else if (isUpOrDown == 0)
        {
            sprUp.enabled = false; 
            sprDown.enabled = false;
        }
        else if (isUpOrDown == 2)
        {
            sprUp.enabled = false;
            sprDown.enabled = true;
            sprDown.spriteName = "Icon_0204";//等级不足
            sprDown.MakePixelPerfect();
        }
    }
    /// <summary>
    /// 点击图标，打开背包里面相关物品界面
    /// </summary>
    public void OnClick() 
    {
        // An empty slot publishes its list position to UISSEquipBag.curPos before the
        // type-specific handling.
        if (MyGoodsID == 0) 
        {
            thisGrade = 0;
            UISSEquipBag.curPos = MyItemEquipPos;
        }
        // The refresh flag is set even for an empty slot; a filled slot publishes its equipped
        // record and returns without the final checkThis.
        if (GType == 1)
        {
            UISSEquipBag.bRefreshOnClickPos = true;
            SSEquipServer goodinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSUseEqInfoByID((int)MyGoodsID);
            if(MyGoodsID>0){
            UIShenShou.wantshowEQ = goodinfo;
            UIShenShou.CurGType = 1;
            UISSEquipBag.curPos = MyItemEquipPos;
            thisGrade = goodinfo.EquipGrade;
            return;
            }
        }
        //进阶选择
        if (GType == 2) 
        {
            // Type 2 either opens the bag by position when nothing is equipped or publishes the
            // equipped record, and always clears the arrow.
            SSEquipServer goodinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSUseEqInfoByID((int)MyGoodsID);
            if (goodinfo == null)
            {
                UIShenShou.showBagByPos = MyItemEquipPos;    
            }
            else 
            {
                UIShenShou.wantshowEQ = goodinfo;
            }
            UIShenShou.CurGType = 2;
            ShowEquipBetter(0);
        }
        //强化装备选择和培养时候的装备选择
        if (GType == 3)
        {
            // Type 3 toggles the ID in listQHCL: the first click adds it, a second click removes
            // it, and checkThis then shows or hides the frame to match.
            if (MyGoodsID > 0)
            {
                if (UIShenShouQH.listQHCL.Contains(MyGoodsID))
                {
                    UIShenShouQH.listQHCL.Remove(MyGoodsID);
                }
                else
                {
                    UIShenShouQH.listQHCL.Add(MyGoodsID);
                }
                UIShenShouQH.IsRefreshBase = true;
                UIShenShou.CurGType = 3;
                checkThis();
                return;
            }
        }
        if (GType == 0)
        {
            ShenShouServerInfo curSSInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSInfos(UISSInfo.CurSSid);
            if (MyGoodsID > 0)
            {
                #region 装备
                GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(GoodIndex);
                int eType = gd.EquipType;
                UIShenShou.CurGType = 0;
                // If the bag record is marked equipped, the record currently worn at this item's
                // EquipType is published instead of the bag record.
                SSEquipServer goodinfobag = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSEqBagInfos((int)MyGoodsID);    
                if (goodinfobag.IsEquip)
                {
                    SSEquipServer goodinfoOut = curSSInfo.GetEquipByPos(eType);
                    UIShenShou.wantshowEQ = goodinfoOut;
                }
                else 
                {
                    UIShenShou.wantshowEQ = goodinfobag;
                }
                #endregion
            }
        }

        // Type 5 publishes the equipped record for a filled slot and returns.
        if (GType == 5)
        {
            SSEquipServer goodinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSUseEqInfoByID((int)MyGoodsID);
            if (MyGoodsID > 0)
            {
                UIShenShou.wantshowEQ = goodinfo;
                UIShenShou.CurGType = 5;
                return;
            }
        }

        // Type 4 only skips the trailing checkThis; the empty-slot position write above still
        // happens.
        if (GType == 4) 
        {
            return;
        }
        checkThis();
    }

    public void checkThis()
    {
        // Before Init there are no sprites to update.
        if(!bInit)
        {
            return;
        }
        bool bShow = false;
        // Every type except 3 forces the frame off.
        if (GType == 3)
        {
            bShow = UIShenShouQH.listQHCL.Contains(MyGoodsID);
            if (bShow) 
            {
                check.spriteName = "frame_04_add";
                check.MakePixelPerfect();
            }
        }
        check.enabled = bShow;
    }
}
