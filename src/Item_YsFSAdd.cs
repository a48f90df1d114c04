/*
 * Shows one added property of a rune. At max level it shows a single "name + value" line;
 * otherwise it shows the current "name + value" line plus the next level's value. Label references
 * are cached on the first Show.
 */
using UnityEngine;

public class Item_YsFSAdd : MonoBehaviour
{
    bool bInit = false;
    UILabel lab_MaxLv;
    UILabel lab_Curr;
    UILabel lab_Next;

	void Init()
    {
        if (bInit)
        { return; }
        bInit = true;
        lab_MaxLv = transform.FindChild("Lab_MaxLv").GetComponent<UILabel>();
        lab_Curr = transform.FindChild("Lab_Curr").GetComponent<UILabel>();
        lab_Next = transform.FindChild("Lab_Next").GetComponent<UILabel>();
    }

    public void Show(PropertyBase pro,bool bMax)
    {
        Init();
        // At max level, the current label is cleared and the next label is hidden, so only
        // Lab_MaxLv shows text.
        if (bMax)
        {
            lab_Curr.text = string.Empty;
            lab_Next.gameObject.SetActive(false);
            lab_MaxLv.text = string.Format("{0} + {1}", UnitySingleton<DataManager>.Instance.GetAddtionProName(pro.Type),UnitySingleton<DataManager>.Instance.GetAddtionProValue(pro.Type,pro.Value,1));
        }
        else
        {
            lab_Curr.text = string.Format("{0} + {1}", UnitySingleton<DataManager>.Instance.GetAddtionProName(pro.Type), UnitySingleton<DataManager>.Instance.GetAddtionProValue(pro.Type, pro.Value, 1));
            // The next value comes from pro.YsRuneNextValue and is formatted the same way as the
            // current value.
            lab_Next.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(pro.Type, pro.YsRuneNextValue, 1);
            lab_Next.gameObject.SetActive(true);
            lab_MaxLv.text = string.Empty;
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
