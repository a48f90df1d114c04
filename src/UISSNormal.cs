/*
 * Shows a simple tip for a beast item: name and description from its GoodsData, and an item icon
 * built from the record's equip id, base index and strengthen level.
 */
using UnityEngine;

public class UISSNormal : MonoBehaviour 
{
    private bool bInit=false;
    private UILabel iName;
    private Item_SSGoods curgood;
    private UILabel iDesc;
    private SSEquipServer SSeq;
    private GoodsData myData = new GoodsData();

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        iName = this.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        iDesc = this.transform.FindChild("Lab_Desc").GetComponent<UILabel>();
        curgood = this.transform.FindChild("Item_eq").GetComponent<Item_SSGoods>();
        curgood.myGoodType((int)GoodsPosType.SSDefault);
    }

    public void SetData(SSEquipServer mySSeq)
    {
        Init();
        SSeq = mySSeq;
        myData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)mySSeq.baseIndex);
        // Name and description are localized through text ids stored in the goods data.
        iName.text = UnitySingleton<DataManager>.Instance.GetString(myData.TextName);
        iDesc.text = UnitySingleton<DataManager>.Instance.GetString(myData.DescID);
        curgood.SetData(mySSeq.EquipID, (int)mySSeq.baseIndex, (int)mySSeq.intensifyLevel);
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Raises the static flag that UISSGoodTip checks in FixedUpdate, so the tip closes itself.
    /// </summary>
    public void _Hide()
    {
        UISSGoodTip.HideMe = true;
    }
}
