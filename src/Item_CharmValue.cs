/*
 * Shows one goods entry in a charm-value list. Show finds the child widgets once and fills the
 * icon from the goods ID. It then shows the player's held count in green or red and formats a
 * description whose template depends on the type. CheckMe toggles the selected marker by comparing
 * an ID with this entry's. ClickBG stores this entry's goods ID in UICharmValue's static fields:
 * the Bad fields for type 1 and the Good fields for any other type.
 */
using UnityEngine;

 public class Item_CharmValue : MonoBehaviour
 {
     bool bInit;
     Item_Good goods;
     GameObject Check;
     UILabel lab_Des;
     UILabel lab_Num;
     GameObject UpBg;

     int GoodIndex;
     int Type;

     /// <summary>
     /// Looks up the children by name, and runs only once. Before the first Show, bInit is false,
     /// so CheckMe does nothing.
     /// </summary>
     void Init()
     {
         if (this.bInit) { return; }
         this.bInit = true;
         this.goods = base.transform.FindChild("Item_Good").GetComponent<Item_Good>();
         this.Check = base.transform.FindChild("Check").gameObject;
         this.lab_Des = base.transform.FindChild("Lab_Des").GetComponent<UILabel>();
         this.lab_Num = base.transform.FindChild("Lab_Num").GetComponent<UILabel>();
         this.UpBg = base.transform.FindChild("UpBg").gameObject;
     }

    public void Show( ChValueDataInfoGood info, int  type)
    {
        this.Init();
        this.GoodIndex = info.GoodsID;
        this.Type = type;
        this.goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(this.GoodIndex));
        this.CheckMe(this.GoodIndex);
        this.ShowNum();
        
        if( type == 1)
        {
            // Type 1 shows the absolute value, so a ValueChange of -5 displays as 5. Other types
            // show it signed.
            this.lab_Des.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532554), UnitySingleton<DataManager>.Instance.GetString(info.GoodsDesID), Mathf.Abs( info.ValueChange) );
        }
        else
        {
            this.lab_Des.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532555), UnitySingleton<DataManager>.Instance.GetString(info.GoodsDesID), info.ValueChange );
        }
        base.gameObject.SetActive(true);
    }

    void ShowNum()
    {
        this.lab_Num.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(this.GoodIndex).ToString();
        // The count is read again to pick the colour. Zero or less is red, so 0 shows as red "0"
        // and 3 as green "3".
        this.lab_Num.text = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(this.GoodIndex) > 0 )? MyColor.GetColor(this.lab_Num.text, EMyColor.Green) : MyColor.GetColor(this.lab_Num.text, EMyColor.Red);

    }
    public void ClickBG()
    {
        // Hides this entry's up background. It then records the goods ID and raises the matching
        // flag on UICharmValue.
        this.UpBg.SetActive(false);
        if( this.Type == 1 )
        {
            UICharmValue.NowBadUpGoodsID = this.GoodIndex;
            UICharmValue.bBadChick = true;
        }
        else
        {
            UICharmValue.NowGoodUpGoodsID = this.GoodIndex;
            UICharmValue.bGoodChick = true;
        }
    }

    public void CheckMe(int cID)
    {
        if (this.bInit)
        {
            // Check and UpBg stay opposite: a matching ID shows Check and hides UpBg.
            this.Check.SetActive((cID == this.GoodIndex));
            this.UpBg.SetActive(!(cID == this.GoodIndex));
        }
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }
}
