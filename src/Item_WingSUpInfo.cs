/*
 * Shows one attribute row in the wing upgrade preview. SetData shows the attribute name, its
 * current value and, when the gain is positive, a "+" value together with an extra sprite. Hide
 * removes the row.
 */
using UnityEngine;

public class Item_WingSUpInfo : MonoBehaviour
{
    UILabel labName  = null;
    UILabel labCurValue  = null;
    UILabel labAddValue  = null;
    GameObject objSpr = null;

    bool bInit = false;

    void InitComoponent()
    {
        if (bInit) { return; }
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labCurValue = transform.FindChild("Label_Cur").GetComponent<UILabel>();
        labAddValue = transform.FindChild("Label_Add").GetComponent<UILabel>();
        objSpr = transform.FindChild("Sprite").gameObject;
    }

    public void SetData(int proIndex, int curV, int AddV)
    {
        InitComoponent();

        gameObject.SetActive(true);

        labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proIndex) + ":";
        // DataManager formats each value by attribute index. The last argument is 0 here, while
        // Item_WingSoul passes 1.
        labCurValue.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, curV, 0);
        objSpr.SetActive(AddV > 0);
        // Example: an AddV of 0 or less leaves the add label empty and hides the sprite. An AddV
        // of 50 shows "+" followed by the formatted 50.
        labAddValue.text = AddV <= 0 ? string.Empty : ("+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(proIndex, AddV, 0));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
