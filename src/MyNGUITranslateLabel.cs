/*
 * On Awake, caches the UILabel on this object and sets its text from the DataManager string table
 * by LocalLanguageID, optionally passing FormatStr as the single format argument.
 */
using UnityEngine;
public class MyNGUITranslateLabel : MonoBehaviour {
    public int LocalLanguageID = 0;
    public bool UseFormat = false;
    public string FormatStr = string.Empty;

    UILabel _label;
    void Init() {
        _label = GetComponent<UILabel>();
    }

    /// <summary>
    /// Does nothing when the cached label is missing, the id is 0 or DataManager is null. It can be
    /// called again later to refresh the text.
    /// </summary>
    public void SetLocation() {
        if (_label == null)
            return;
        if (LocalLanguageID != 0 && UnitySingleton<DataManager>.Instance != null && GetComponent<UILabel>() != null) {
            // The format path is used only when UseFormat is on and FormatStr is non-empty.
            // Otherwise the raw string is shown.
            if (!UseFormat || string.IsNullOrEmpty(FormatStr)) {
                GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(LocalLanguageID);
            }
            else {
                GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(LocalLanguageID), FormatStr);
            }
        }
    }

    void Awake() {
        Init();
        SetLocation();
    }
}
