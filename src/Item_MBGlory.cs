/*
 * Fills one reward row for a dan target: the description text looked up by info.Desc, up to six
 * reward goods, and one of four background objects chosen by the target ID. Init finds the
 * children once and SetData calls it first, so SetData can be the first call. A null target only
 * hides the row.
 */
using UnityEngine;

public class Item_MBGlory : MonoBehaviour
{
    bool bInit;
    UILabel labName;
    Item_Good[] GoodsList = new Item_Good[6];
    GameObject[] objBG = new GameObject[4];


    /// <summary>
    /// Runs once per instance; the children must be named Item_Goods1 to Item_Goods6 and 1BG to
    /// 4BG.
    /// </summary>
    void Init()
    {
        if (bInit) return;
        bInit = true;

        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        
        
        for (int i = 0; i < 6; i++)
        {
            GoodsList[i] = transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        }

        for (int i = 0; i < 4; i++)
        {
            objBG[i] = transform.FindChild((i + 1).ToString() + "BG").gameObject;
        }

    }

    public void SetData(KFSeaDanTarget info)
    {

        Init();

        if (info == null)
        {
            Hide();

            return;
        }

        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.Desc);

        // Hiding all six slots first means slots past this target's goods count get no new data
        // after the row is reused.
        for (int i = 0; i < 6; i++)
        {
            GoodsList[i].gameObject.SetActive(false);
        }

        System.Collections.Generic.List<KFSeaTGoods> tempList = info.mySeaTGoods;
        for (int i = 0; i < tempList.Count; i++)
        {
            // Goods after the sixth are skipped.
            if (i < 6)
            {
                GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tempList[i].Index), tempList[i].Count, false);
            }
        }

        // IDs 1, 2 and 3 pick 1BG, 2BG and 3BG; any other ID, such as 0 or 7, picks 4BG, so
        // exactly one background ends up active.
        switch (info.ID)
        {
            case 1:
                objBG[0].SetActive(true);
                objBG[1].SetActive(false);
                objBG[2].SetActive(false);
                objBG[3].SetActive(false);
                break;
            case 2:
                objBG[0].SetActive(false);
                objBG[1].SetActive(true);
                objBG[2].SetActive(false);
                objBG[3].SetActive(false);
                break;
            case 3:
                objBG[0].SetActive(false);
                objBG[1].SetActive(false);
                objBG[2].SetActive(true);
                objBG[3].SetActive(false);
                break;
            default:
                objBG[0].SetActive(false);
                objBG[1].SetActive(false);
                objBG[2].SetActive(false);
                objBG[3].SetActive(true);
                break;
        }

        gameObject.SetActive(true);
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
