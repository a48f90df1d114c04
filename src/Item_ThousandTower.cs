using UnityEngine;

/// <summary>
/// One floor row of the thousand-floor tower list (UIThousandTower's Item_Tower1..8). Row index 0 is the
/// tower's base and indexes past the last floor are the open sky above it: both show no floor (GetFloor 0).
/// </summary>
public class Item_ThousandTower : MonoBehaviour
{
    UILabel labFloor;
    GameObject objFloor;
    GameObject objPassed;
    GameObject objSelect;
    bool bInit;
    int floor = 0;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        objFloor = transform.FindChild("Floor").gameObject;
        labFloor = objFloor.transform.FindChild("LabFloor").GetComponent<UILabel>();
        objPassed = objFloor.transform.FindChild("sprPass").gameObject;
        objSelect = objFloor.transform.FindChild("sprSelect").gameObject;
    }

    public int GetFloor()
    {
        return floor;
    }

    /// <summary>
    /// Shows row index as a floor: passed when it is at or below maxPassFloor, highlighted when it is curSelect.
    /// </summary>
    public void SetData(int index, int maxPassFloor, int curSelect, int maxFloor)
    {
        InitComponent();
        floor = (index > 0 && index <= maxFloor) ? index : 0;
        objFloor.SetActive(floor > 0);
        if (floor > 0)
        {
            labFloor.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500128), floor);
            objPassed.SetActive(floor <= maxPassFloor);
        }
        SetSelect(floor > 0 && floor == curSelect);
    }

    public void SetSelect(bool bSelect)
    {
        InitComponent();
        objSelect.SetActive(bSelect && floor > 0);
    }

    void OnClick()
    {
        UIThousandTower tower = NGUITools.FindInParents<UIThousandTower>(gameObject);
        if (tower != null)
            tower.SetFloorDataByClick(this);
    }
}
