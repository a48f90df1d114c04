/*
 * One row of the stone operation list, configured in one of three modes and acting on click
 * according to that mode. SetData prepares a row for inlaying a specific owned stone (type 0), for
 * the stone shop entry (type 1) or for upgrading (type 2), and SetStoneUpInfo prepares an upgrade
 * row from an upgrade record. OnClick uses the mode and the equipment id, hole position and stone
 * id stored by the last setup call. The row never calls its panels directly: after an inlay it
 * raises UIInlayOpera.bCloseMe, and for an upgrade it fills UIInlayUp's static data and raises
 * UIInlay.bShowInlayUp, so the owning windows react in their FixedUpdate.
 */
using System.Text;
using UnityEngine;

public class Item_InlayOpera : MonoBehaviour
{
    UILabel labTip;
    UILabel labDesc;

    /// <summary>
    /// Mode chosen by the last SetData or SetStoneUpInfo call; OnClick branches on it, and any
    /// other value makes a click do nothing.
    /// </summary>
    int curType = 0;
    UILabel labAddPro;
    GameObject objUp;
    UISprite sprIcon;
    UISprite sprQuan;
    /// <summary>
    /// Instance id of the offered stone (Goods.ID), sent as the stone id of the inlay message; it
    /// keeps its previous value when a type 0 setup returns early.
    /// </summary>
    int CurGoodIndex = 0;
    int CurInlayGID = 0;

    InlayUpInfo iui;
    int CurPos = 0;
    bool bInit = false;
    
    /// <summary>
    /// Looks up the child widgets once, guarded by bInit, so every public entry point can call it
    /// first regardless of order.
    /// </summary>
    void InitComopnent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
        labDesc = transform.FindChild("LabDesc").GetComponent<UILabel>();
        labAddPro = transform.FindChild("LabProAdd").GetComponent<UILabel>();
        objUp = transform.FindChild("objUp").gameObject;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <param name="type">0:可镶嵌/替换 1：镶嵌石商城中 2：可升级</param>
    public void SetData(int type, int pos, int EGID, Goods gs = null)
    {
        InitComopnent();

        curType = type;
        CurInlayGID = EGID;
        CurPos = pos;

        if (type == 0)
        {
            labTip.text = labDesc.text = string.Empty;
            objUp.SetActive(false);

            // With no stone or no template the method returns before the row is activated, leaving
            // the labels cleared but the icon from an earlier setup.
            if (gs == null)
            {
                return;
            }
            GoodsData goodsdata = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
            if (goodsdata == null)
            {
                return;
            }
            CurGoodIndex = (int)gs.ID;
            sprIcon.spriteName = goodsdata.IconName;
            Helper.SetGoodQualityName(sprQuan, goodsdata.Quality);
            string addStr = string.Empty;
            for (int i = 0; i < goodsdata.addInfo.Count; i++)
            {
                // Only addition types from 2350 to 2400 inclusive are listed, one per line; a
                // stone with none of them shows an empty property label.
                if (goodsdata.addInfo[i].Type < 2350 || goodsdata.addInfo[i].Type > 2400)
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(addStr))
                {
                    addStr+="\n";                    
                }
                addStr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(goodsdata.addInfo[i].Type, goodsdata.addInfo[i].Value);
            }
            labAddPro.text = addStr;
        }
        else
        {
            labAddPro.text = string.Empty;

            // Type 2 shows the upgrade marker; type 1 hides it and also sets the shop icon for the
            // equipment position when configuration exists for it.
            objUp.SetActive(type == 2);
            if (curType == 1)
            {
                InlayEInfo inlayInfo = UnitySingleton<DataManager>.Instance.GetInlayStoneInfoByEquipPos(CurPos);
                if (inlayInfo != null)
                {
                    sprIcon.spriteName = inlayInfo.MallIcon;
                }
                
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(501113);
                labDesc.text = string.Empty;
            }
            else
            {                
                labTip.text = UnitySingleton<DataManager>.Instance.GetString(501114);                
            }
        }

        gameObject.SetActive(true);
    }

    public void SetStoneUpInfo(int pos, int EGID, InlayUpInfo iu)
    {
        InitComopnent();

        curType = 2;
        CurInlayGID = EGID;
        CurPos = pos;
        iui = iu;

        labAddPro.text = string.Empty;

        objUp.SetActive(true);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(501114);
        // An UpDesc of zero or less means no description text.
        labDesc.text = iui.UpDesc <= 0 ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(iui.UpDesc);
        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(iui.Sourse);
        // If the source stone template is missing, the method returns before activating the row,
        // so it stays in whatever active state it had.
        if (goods == null)
        {
            return;
        }
        gameObject.SetActive(true);
        sprIcon.spriteName = goods.IconName;
        Helper.SetGoodQualityName(sprQuan, goods.Quality);
    }

    void OnClick()
	{       
        if (curType == 0)
        {
            MSGC2S_INLAYSTONE msg = new MSGC2S_INLAYSTONE();

            msg.nEquipID = (uint)CurInlayGID;
            msg.nHolePos = (byte)CurPos;
            msg.nStoneID = (uint)CurGoodIndex;
            // The panel is closed at once through the static flag, without waiting for a server
            // reply.
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            UIInlayOpera.bCloseMe = true;                        
        }
        else if(curType == 1)
        {
            // Records that the equipment window should reopen in its inlay view, then opens the
            // mall.
            UIManager.SetUIReOpenData(UI_ID_NAME.UIEquipment, UI_ID_NAME.UIMall, EquipUIType.Inlay);
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMall);
        }
        else if (curType == 2)
        {
            // Hands the upgrade record, equipment id and hole to UIInlayUp's statics before
            // raising the flag, so UIInlay.FixedUpdate finds the data when it calls
            // UIInlayUp.Show.
            UIInlayUp.SetShowData(iui, (uint)CurInlayGID, CurPos);
            UIInlay.bShowInlayUp = true;
        }
	}
}
