/*
 * Looks up an activity config by id and fills four labels with its localized strings, then shows
 * the panel. An unknown id returns before any label changes.
 */
using UnityEngine;

public class UIBKActiveState : MonoBehaviour 
{
    bool bInit = false;
    private UILabel aName;
    private UILabel aTime;
    private UILabel aType;
    private UILabel aState;

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        aName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        aTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        // aType reads child "Lab_name", which is looked up separately from "Lab_Name" above.
        aType = transform.FindChild("Lab_name").GetComponent<UILabel>();
        aState = transform.FindChild("Lab_State").GetComponent<UILabel>();
    }


    public void SetUIData(int actID)
    {
        Init();

        BKActiveList MBackAct = UnitySingleton<DataManager>.Instance.GetListByActiveID(actID);

        if (MBackAct == null)
            return;

        aName.text = UnitySingleton<DataManager>.Instance.GetString(MBackAct.stateNameID);
        aTime.text = UnitySingleton<DataManager>.Instance.GetString(MBackAct.timeLanID);
        // aType gets the same stateNameID text as aName.
        aType.text = UnitySingleton<DataManager>.Instance.GetString(MBackAct.stateNameID);
        aState.text = UnitySingleton<DataManager>.Instance.GetString(MBackAct.sLanID);

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
