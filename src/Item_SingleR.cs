/*
 * Shows one single-recharge reward tier keyed by a gem amount. SetData stores and displays the
 * amount, fills five reward slots and sets the buttons from the remaining claim count. showBtn can
 * be called again later with a new count, but it does nothing until SetData has cached the
 * widgets. _SendMsg asks the server for the reward identified by the stored gem amount.
 */
using UnityEngine;

public class Item_SingleR : MonoBehaviour
{
    bool bInit;
    GameObject objRecharge;
    GameObject objGet;
    UILabel myLab;
    int myGem;
    int remainCount;
    Item_Good[] items = new Item_Good[5];
    public int GetMyGem()
    {
        return myGem;
    }
    void Init()
    {
        if (bInit) return;
        bInit = true;

        objRecharge = transform.FindChild("Btn_Recharge").gameObject;
        objGet = transform.FindChild("Btn_GetReward").gameObject;
        myLab = transform.FindChild("labLimit").GetComponent<UILabel>();

        for (int i = 0; i < 5; i++)
        {
            items[i] = transform.FindChild("ItemRW_" + (i + 1)).GetComponent<Item_Good>();
        }
    }
    public void SetData(SingleRechargeInfo srInfo)
    {
        Init();

        this.gameObject.SetActive(true);
        myGem = srInfo.gem;
        showBtn(srInfo.remaincount);
        myLab.text = myGem.ToString();
        for (int i = 0; i < 5; i++)
        {
            if (srInfo.goods[i].nGoodsIndex == 0)
            {
                items[i].ShowEmpty(null);
            }
            else
            {
                items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(srInfo.goods[i].nGoodsIndex), srInfo.goods[i].nGoodsNum, false);
            }
        }
    }
    public void showBtn(int ReCout)
    {
        if (!bInit) return;
        remainCount = ReCout;
        // Zero remaining claims shows the recharge button and a positive count shows the claim
        // button; a negative count hides both.
        objRecharge.SetActive(remainCount == 0);
        objGet.SetActive(remainCount > 0);
    }
    public void _SendMsg()
    {
        MSGC2S_MC_RECHARGEGIVE_GETREWARD msg = new MSGC2S_MC_RECHARGEGIVE_GETREWARD();
        msg.gem = myGem;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
