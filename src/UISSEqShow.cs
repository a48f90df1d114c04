/*
 * Fills one detail panel for a beast equipment piece from an SSEquipServer record and its matching
 * GoodsData. ShowThisUI resolves the child widgets on first use, then writes the name with
 * strengthen level, the score and grade, and the base properties with any strengthen bonus. It
 * also writes the extra properties carried by the record, the description and the item icon, then
 * activates the panel. _Hide does not hide the panel itself; it raises the static
 * UISSGoodTip.HideMe flag so the owning tip closes.
 */
using UnityEngine;

public class UISSEqShow : MonoBehaviour 
{
    private bool bInit = false;
    private UILabel eqName;   
    private UILabel eqScore;
    private Item_SSGoods curEquip;   
    private GameObject isEquip;
    private GameObject objUse;
    private GameObject objSale;
    private GameObject objNoUse;
    private GameObject objQH;

    private UILabel EqNorPro;
    private UILabel EqCQPro;
    private UILabel Eqmaioshu;
    private uint id = 0;
    private int baseID = 0;
    private GoodsData myData = new GoodsData();

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        eqName = this.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        eqScore = this.transform.FindChild("Lab_Score").GetComponent<UILabel>();
        EqNorPro = this.transform.FindChild("Item_GBaseP/LabPro").GetComponent<UILabel>();
        EqCQPro = this.transform.FindChild("Item_GLegendP/LabPro").GetComponent<UILabel>();
        Eqmaioshu = this.transform.FindChild("Item_State/Lab_desc").GetComponent<UILabel>();
        curEquip = this.transform.FindChild("Item_eq").GetComponent<Item_SSGoods>();
        curEquip.myGoodType((int)GoodsPosType.SSDefault);
        isEquip = this.transform.FindChild("IsEquip").gameObject;        
    }

    public void ShowThisUI(SSEquipServer mySSeq)
    {
        Init();
        id = mySSeq.EquipID;
        baseID = (int)mySSeq.baseIndex;
        myData = UnitySingleton<GoodsManager>.Instance.GetGoods(baseID);
        // An unknown base index returns before any widget is touched or the panel is activated.
        if (myData == null)
        {
            return;
        }
        eqName.text = myData.GetName(true);
        if (mySSeq.intensifyLevel > 0)
        {
            // Appends the level as NGUI color markup, so level 4 shows as "+4" in that color.
            eqName.text += "[96ff00]+" + mySSeq.intensifyLevel.ToString()+"[-]";
        }
        // The shown score is BaseScore plus StarScore, so 120 and 30 give 150.
        eqScore.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900128), myData.BaseScore+myData.StarScore);

        eqScore.text += string.Format(UnitySingleton<DataManager>.Instance.GetString(900129), mySSeq.EquipGrade);

        string sproName = string.Empty;
        // This is the property type that strengthening boosts for the slot; only the base line of
        // that type gets the bonus text.
        int SProTyep = UnitySingleton<DataManager>.Instance.GetShenShouProTypeBypos(mySSeq.EquipPos);
        for (int i = 0; i < myData.addInfo.Count; i++)
        {
            // A newline goes only between entries, so the text has no leading or trailing break.
            if (!string.IsNullOrEmpty(sproName))
                sproName += "\n";
            sproName += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(myData.addInfo[i].Type, myData.addInfo[i].Value);

            if (mySSeq.intensifyLevel > 0 && SProTyep == myData.addInfo[i].Type)
            {
                // The bonus value comes from the slot and strengthen level, not from the base
                // value.
                sproName +="  "+ string.Format(UnitySingleton<DataManager>.Instance.GetString(501107), UnitySingleton<DataManager>.Instance.GetShenShouProValueByLv(mySSeq.EquipPos, (int)mySSeq.intensifyLevel));                
            }
        }
        EqNorPro.text = sproName;
        
        string spro = string.Empty;
        // Extra properties come from the server record rather than the goods table.
        for (int i = 0; i < mySSeq.pro.Count; i++)
        {
            if (!string.IsNullOrEmpty(spro))
                spro += "\n";
            spro += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(mySSeq.pro[i].Type, mySSeq.pro[i].Value);                    
        }
        EqCQPro.text = spro;
        Eqmaioshu.text = UnitySingleton<DataManager>.Instance.GetString(myData.DescID);
        curEquip.SetData(id, myData.GoodIndex, (int)mySSeq.intensifyLevel);
        isEquip.SetActive(mySSeq.IsEquip);
        this.gameObject.SetActive(true);        
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    public void _Hide()
    {
        UISSGoodTip.HideMe = true;
    }
}
