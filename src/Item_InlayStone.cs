/*
 * One hole slot of the equipment inlay window, showing either its stone and the stone's properties
 * or a no-stone tip, and whether the hole is locked. SetData decides the lock from the hole's open
 * type and the equipment's step and star levels or a VIP count, and remembers a tip for the lock.
 * A click on a locked slot only shows that tip; otherwise it writes the slot's position and stone
 * template index into UIInlay's static fields and raises UIInlay.bShowOperaList, so UIInlay opens
 * the operation list on its next FixedUpdate.
 */
using System.Text;
using UnityEngine;

public class Item_InlayStone : MonoBehaviour
{
    GameObject objNoStone;
    GameObject objLock;
    UISprite sprIcon;
    UISprite sprQuan;
    UILabel labInlayTip;
    UILabel labInlayPro;

    /// <summary>
    /// Tip shown when a locked slot is clicked; only open type 1 gives it text, so the other lock
    /// kinds show an empty tip.
    /// </summary>
    string strLock = string.Empty;
    bool isLock = false;
    /// <summary>
    /// Template index (GoodIndex) of the inlaid stone, 0 when the hole is empty or the template
    /// lookup fails; UIInlayOpera treats a non-zero value as replace or upgrade mode.
    /// </summary>
    int CurGoodIndex = 0;
    int ItemPos = 0;

    bool bInit = false;


    void Initcomponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objNoStone = transform.FindChild("ObjNoStone").gameObject;
        objLock = transform.FindChild("ObjLock").gameObject;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        labInlayTip = transform.FindChild("Label_InlayInfo").GetComponent<UILabel>();
        labInlayPro = transform.FindChild("Label_InlayProInfo").GetComponent<UILabel>();
    }

    /// <summary>
    /// Clears the slot completely, hiding both the lock and no-stone markers, for when no equipment
    /// is selected.
    /// </summary>
    public void ShowEmpty()
    {
        Initcomponent();
        objNoStone.SetActive(false);
        objLock.SetActive(false);
        sprIcon.enabled = false;
        sprQuan.enabled = false;
        labInlayTip.text = labInlayPro.text = string.Empty;
        CurGoodIndex = 0;
    }

    /// <param name="stepLv">装备的阶级，低于该阶级，块未被激活</param>
    /// <param name="EquipPos">装备类型</param>
    /// <param name="goodID">镶嵌物品</param>
    public void SetData(InlayHoleInfo holeInfo, int stepLv, int EquipPos, int goodID, int starLv)
    {
        Initcomponent();
        isLock = false;
        CurGoodIndex = 0;
        strLock = string.Empty;
        ItemPos = holeInfo.Pos;
        // Open type 1 locks by the equipment step: Value 5 with stepLv 3 locks and formats the tip
        // with 5, while stepLv 5 leaves it open.
        if (holeInfo.openType == 1 && holeInfo.Value > stepLv)
        {
            isLock = true;
            strLock = string.Format(UnitySingleton<DataManager>.Instance.GetString(501118), holeInfo.Value);            
        }
        else if (holeInfo.openType == 2 && MyVip.GetVipCountByIndex(102) <= 0)
        {
            strLock = string.Empty;
            isLock = true;
        }
        else if (holeInfo.openType == 3 && holeInfo.StepLv > stepLv)
        {
            strLock = string.Empty;
            isLock = true;
        }
        else if (holeInfo.openType == 3 && holeInfo.Value > starLv)
        {
            strLock = string.Empty;
            isLock = true;
        }

        objLock.SetActive(isLock);

        // The stone is drawn whether or not the hole is locked; the lock overlay is set
        // independently.
        objNoStone.SetActive(goodID == 0);
        sprQuan.enabled = goodID > 0;
        sprIcon.enabled = goodID > 0;
        if (goodID == 0)
        {
            labInlayPro.text = string.Empty;
            labInlayTip.text = UnitySingleton<DataManager>.Instance.GetInlayNoStoneTip(EquipPos);
        }
        else
        {
            GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodID);
            if (goods == null)
            {
                return;
            }
            CurGoodIndex = goods.GoodIndex;
            sprIcon.spriteName = goods.IconName;            
            Helper.SetGoodQualityName(sprQuan, goods.Quality);
            labInlayTip.text = goods.GetName(true);
            string addStr = string.Empty;
            for (int i = 0; i < goods.addInfo.Count; i++)
            {
                // Lists only addition types 2350 to 2400 inclusive, one per line, with the same
                // filter as the operation-list rows.
                if (goods.addInfo[i].Type < 2350 || goods.addInfo[i].Type > 2400)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(addStr))
                {
                    addStr += "\n";
                }
                addStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(goods.addInfo[i].Type, goods.addInfo[i].Value);
            }
            labInlayPro.text = addStr;
        }
    }

    void OnClick()
    {
        if (isLock)
        {            
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strLock);
            return;
        }
        // Written only when a stone is present; UIInlay resets curShowGoodIndex to 0 after each
        // opening, so an empty hole arrives as 0 and the list opens in inlay mode.
        if (CurGoodIndex > 0)
        {
            UIInlay.curShowGoodIndex = CurGoodIndex;
        }
        UIInlay.OperaPos = ItemPos;
        UIInlay.bShowOperaList = true;
    }
}
