/*
 * Shows one stage of a five-star upgrade: its attribute bonuses, the required item and the owned
 * count, and decides whether activation may be sent. Show looks up the stage by id and hides the
 * panel when the stage or its goods entry is missing. SendDL relies on the CSend flag set by the
 * last full Show: it sends the activation message, or else shows the missing-item tip for goodsID.
 */
using System;
using UnityEngine;

public class UIAwake5Star : MonoBehaviour
{

    bool bInit = false;
    UILabel lab_Add;
    Item_Good item_Good;
    UILabel lab_Need;
    UILabel lab_Name;
    bool CSend = false;
    int goodsID;


    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        lab_Add = transform.FindChild("PanelLog/Lab_Add").GetComponent<UILabel>();
        item_Good = transform.FindChild("Item_Reward").GetComponent<Item_Good>();
        lab_Need = transform.FindChild("Lab_Need").GetComponent<UILabel>();
        lab_Name = transform.FindChild("Lab_Name").GetComponent<UILabel>();
    }

    public void Show(int ID)
    {
        Init();
        OccFiveSSmallStage stage = DataManager.Instance.GetFiveSSmallStage(ID);
        if (stage == null)
        {
            Hide();
            return;
        }
        lab_Name.text = DataManager.Instance.GetString(stage.nameDes);
        //属性增加
        string strshowAdd = string.Empty;
        // Builds one "name＋value" line per property, joined with newlines and with no trailing
        // newline.
        for (int i = 0; i < stage.PropList.Count ; i++)
        {
            if (!string.IsNullOrEmpty(strshowAdd))
                strshowAdd += "\n";
            strshowAdd += string.Format("{0}＋{1}" , DataManager.Instance.GetAddtionProName(stage.PropList[i].proIndex) , stage.PropList[i].Value);
        }
        lab_Add.text = strshowAdd;
        GoodsData goods = GoodsManager.Instance.GetGoods( stage.goodsID );
        if( goods == null )
        {
            Hide();
            return;
        }
        item_Good.SetData( goods , 0);
        UInt32 cgoodsNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(stage.goodsID);
        // Count is red when fewer are owned than required and green otherwise; 3 owned of 5 needed
        // shows a red 3 and "/5".
        if( cgoodsNum < stage.goodsNum )
        {
            lab_Need.text = string.Format("{0} [ff0000]{1}[-]/{2}" , goods.GetName() ,cgoodsNum,stage.goodsNum);
            CSend = false;
        }
        else
        {
            lab_Need.text = string.Format("{0} [96ff00]{1}[-]/{2}", goods.GetName(), cgoodsNum, stage.goodsNum);
            CSend = true;
        }
        goodsID = stage.goodsID;
        gameObject.SetActive(true);
    }


    /// <summary>
    /// Sends no stage id; the request carries no data from this panel.
    /// </summary>
    public void SendDL()
    {
        if (CSend)
        {

            NetManager.Instance.SendMsg<MSGC2S_MISC_FIVEOCCSTAGE_ACTIVE>();  //发送协议
        }
        else
        {

            UIManager.Instance.ShowNoGoodTip(goodsID);  //物品不足
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


}
