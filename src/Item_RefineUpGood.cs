/*
 * Shows one refine booster item with its icon, the player's owned count and a tip text. Clicking
 * it stores its upgrade type in UIRefine.SelectUpType. SetData calls InitComponent to find the
 * child widgets before filling them.
 */
using System.Text;
using UnityEngine;

public class Item_RefineUpGood : MonoBehaviour
{
    Item_Good itemG;
    UILabel labNum;
    UILabel labTip;
    int UseType=0;

    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
        {
            bInit = true;
            return;
        }
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
    }
    public void SetData(GRecastUpG gd)
    {
        InitComponent();
        itemG.SetData(GoodsManager.Instance.GetGoods(gd.stuffID), 0L, false);
        uint myhave =  PlayerManager.Instance.MainPlayer.GetSameGoodsNum(gd.stuffID);
        labNum.text = myhave.ToString();
        labTip.text = DataManager.Instance.GetString(gd.FunTip);

        UseType = gd.UpType;
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void OnClick()
    {
        // A type of 0 or less leaves the current selection unchanged.
        if (UseType > 0)
        {
            UIRefine.SelectUpType = UseType;
        }
    }
}
