/*
 * Popup listing fashion bonuses for a level: the upper half shows the bonus of the given level and
 * the lower half the bonus of the next level. Each half lists its properties across two columns. A
 * level with no FashionExtra entry switches that half to fallback text, either not active or
 * maximum reached. Show sets the level and fills both halves, and Btn_Close hides the popup and
 * resets the level.
 */
using UnityEngine;

public class UIExtraShow : MonoBehaviour {
    UILabel lab_Not;
    UILabel lab_Up;
    UILabel lab_Max;
    UILabel lab_Down;

    UILabel lab_UpInfoL;
    UILabel lab_UpInfoR;
    UILabel lab_DownInfoL;
    UILabel lab_DownInfoR;

    bool bInit = false;
    void Init() {
        if (bInit) {
            return;
        }
        bInit = true;

        // Both halves use the same child names, so their labels are looked up under the Up and
        // Down containers.
        Transform upTran = transform.FindChild("Up").gameObject.transform;
        Transform downTran = transform.FindChild("Down").gameObject.transform;

        lab_Not = upTran.FindChild("Lab_Not").GetComponent<UILabel>();
        lab_Up = upTran.FindChild("Lab_Up").GetComponent<UILabel>();
        lab_UpInfoL = upTran.FindChild("Lab_PropLeft").GetComponent<UILabel>();
        lab_UpInfoR = upTran.FindChild("Lab_PropRight").GetComponent<UILabel>();

        lab_Max = downTran.FindChild("Lab_Max").GetComponent<UILabel>();
        lab_Down = downTran.FindChild("Lab_Down").GetComponent<UILabel>();
        lab_DownInfoL = downTran.FindChild("Lab_PropLeft").GetComponent<UILabel>();
        lab_DownInfoR = downTran.FindChild("Lab_PropRight").GetComponent<UILabel>();
    }

    int ExtraLv = 0;

    public void Show(int level) {
        Init();
        ExtraLv = level;

        ShowCurrInfo();
        ShowNextInfo();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Called only from the Btn_Close click; the level goes back to 0.
    /// </summary>
    void Hide() {
        gameObject.SetActive(false);
        ExtraLv = 0;
    }

    void ShowCurrInfo() {
        FashionExtra extra = UnitySingleton<DataManager>.Instance.GetFashionExtra(ExtraLv);

        bool bIsActive = false;

        if (extra == null) {
            bIsActive = false;
            // A placeholder keeps extra non-null, though the early return below means its
            // properties are never read.
            extra = new FashionExtra();
        } else {
            bIsActive = true;
        }

        lab_Not.gameObject.SetActive(!bIsActive);
        lab_Not.text = UnitySingleton<DataManager>.Instance.GetString(160616);

        lab_Up.gameObject.SetActive(bIsActive);
        // The level is passed as the only format argument.
        lab_Up.text = (!bIsActive) ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(160614), ExtraLv);

        lab_UpInfoL.gameObject.SetActive(bIsActive);
        lab_UpInfoR.gameObject.SetActive(bIsActive);

        if (!bIsActive) {
            return;
        }

        string leftS = string.Empty;
        string rightS = string.Empty;

        // Properties alternate between columns: even indices go left and odd indices go right,
        // each column separated by newlines. For example, 5 properties give 3 lines on the left
        // and 2 on the right.
        for (int i = 0; i < extra.prop_list.Count; i++) {
            if (i % 2 == 1) {
                if (!string.IsNullOrEmpty(rightS)) {
                    rightS += "\n";
                }
                rightS += extra.prop_list[i].GetString();
            }
            else {
                if (!string.IsNullOrEmpty(leftS)) {
                    leftS += "\n";
                }
                leftS += extra.prop_list[i].GetString();
            }
        }

        lab_UpInfoL.text = leftS;
        lab_UpInfoR.text = rightS;
    }

    void ShowNextInfo() {
        // The next level is ExtraLv+1; when it has no entry, the bonus is at its maximum.
        FashionExtra extra = UnitySingleton<DataManager>.Instance.GetFashionExtra(ExtraLv+1);

        bool bCanActive = false;

        if (extra == null) {
            bCanActive = false;
            extra = new FashionExtra();
        }
        else {
            bCanActive = true;
        }

        lab_Max.gameObject.SetActive(!bCanActive);
        lab_Down.gameObject.SetActive(bCanActive);
        lab_DownInfoL.gameObject.SetActive(bCanActive);
        lab_DownInfoR.gameObject.SetActive(bCanActive);

        lab_Max.text = UnitySingleton<DataManager>.Instance.GetString(160617);
        // Both texts are assigned whatever bCanActive is, and visibility alone decides which one
        // shows.
        lab_Down.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160615), ExtraLv + 1);

        if (!bCanActive) {
            return;
        }

        string leftS = string.Empty;
        string rightS = string.Empty;

        // Same alternating split as for the current level, written to the lower columns.
        for (int i = 0; i < extra.prop_list.Count; i++) {
            if (i % 2 == 1) {
                if (!string.IsNullOrEmpty(rightS)) {
                    rightS += "\n";
                }
                rightS += extra.prop_list[i].GetString();
            } else {
                if (!string.IsNullOrEmpty(leftS)) {
                    leftS += "\n";
                }
                leftS += extra.prop_list[i].GetString();
            }
        }

        lab_DownInfoL.text = leftS;
        lab_DownInfoR.text = rightS;
    }

    public void _OnClick(string name) {
        switch (name) {
            case "Btn_Close":
                Hide();
                break;
            default:
                break;
        }
    }
}
