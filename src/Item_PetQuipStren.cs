/*
 * Fills one row of a property-comparison widget. SetData caches four child labels on first use,
 * shows the object, and writes a property name plus the current value, next value and their
 * difference. Hide only deactivates the object.
 */
using UnityEngine;

public class Item_PetQuipStren : MonoBehaviour {
    private UILabel labProName;
    private UILabel labCur;
    private UILabel labNext;
    private UILabel labNextChange;
    bool bInit;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labProName = transform.FindChild("Lab_ProDesc").GetComponent<UILabel>();
        labCur = transform.FindChild("Lab_CurPro").GetComponent<UILabel>();
        labNext = transform.FindChild("Lab_AfterPro").GetComponent<UILabel>();
        labNextChange = transform.FindChild("Lab_AfterProUp").GetComponent<UILabel>();            
    }
    public void SetData(int proIndex, int curPro, int NextPro)
    {
        InitComponent();
        gameObject.SetActive(true);
        // Removes the full-width-colon "{0}" placeholder from the localized format string, leaving
        // only the bare property name.
        labProName.text = UnitySingleton<DataManager>.Instance.GetString(proIndex).Replace("：{0}","");
        labCur.text = curPro.ToString();
        labNext.text = NextPro.ToString();
        // The difference is next minus current, so a drop shows negative. Example: 120 → 150 gives
        // "30".
        labNextChange.text = (NextPro- curPro).ToString();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
