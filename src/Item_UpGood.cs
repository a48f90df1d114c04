/*
 * Displays one material slot with its icon, owned count and a selection state. ShowInfo fills the
 * slot and highlights it only if it matches its own id. Clicking writes the id and two flags into
 * static UIMedal fields.
 */
using UnityEngine;

public class Item_UpGood : MonoBehaviour
{
    bool bInit = false;
    private Item_Good goods;
    private GameObject Check;
    private UILabel labNum;
    private GameObject UpBg;

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        goods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        Check = transform.FindChild("Check").gameObject;
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        UpBg = transform.FindChild("UpBg").gameObject;
    }

    int GoodIndex = 0;
    public void ClickBG()
    {
        UpBg.SetActive(false);
        // GoodIndex holds the goods id given to ShowInfo, not a list position.
        UIMedal.NowUpGoodsID = GoodIndex;
        UIMedal.bGoodName = true;
        UIMedal.bChick = true;
    }

    public void CheckMe(int cID)
    {
        if (bInit)
        {
            Check.SetActive(cID == GoodIndex);
            // Check and UpBg are always opposite: the selected slot shows Check and hides UpBg.
            UpBg.SetActive(!(cID == GoodIndex));
        }
    }

    public void ShowInfo(int GoodsID)
    {
        Init();
        gameObject.SetActive(true);
        GoodIndex = GoodsID;
        goods.SetData(GoodsManager.Instance.GetGoods(GoodsID), 0, false);

        CheckMe(GoodsID);
        labNum.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(GoodsID).ToString();
        // The count is coloured red when the player owns 0 and green when 1 or more.
        labNum.text = (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(GoodsID) <= 0) ? MyColor.GetColor(labNum.text, EMyColor.Red) : MyColor.GetColor(labNum.text, EMyColor.Green);
    }
}
