/*
 * Shows one goods entry: an icon slot with a count of 0, the goods name coloured by its quality,
 * and the amount in its own label.
 */
using UnityEngine;

public class Item_RollSG : MonoBehaviour 
{

    bool bInit = false;
    Item_Good myGood;
    UILabel labName;
    UILabel labNum;
    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        myGood = transform.FindChild("MyGoods").GetComponent<Item_Good>();
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
    }

    public void SetData(RollServerGoods info)
    {
        Init();
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info.nGoodsIndex);
        // The amount is shown by labNum, not through the goods slot.
        myGood.SetData(gd, 0, false);

        // The goods' Quality value is cast straight to EMyColor to pick the name colour.
        labName.text = MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(gd.TextName), (EMyColor)gd.Quality);

        labNum.text = info.nGoodsCount.ToString();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
