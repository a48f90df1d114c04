/*
 * Fills one activity row from a server entry and lets the player jump to that activity. SetData
 * looks up the activity definition by the entry's type, shows its icon, name,
 * points-per-completion text and progress, and keeps the definition's navigation target for
 * _GoWay. Init caches the child widgets once, so SetData must run before the row is used.
 */
using UnityEngine;

public class Item_ActiveRev : MonoBehaviour {

    bool bInit;
    UISprite icon;
    UILabel aName;
    UILabel count;
    UILabel state;
    RevelryActiv reA;
    GoWayInfo goWay;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        icon =  transform.FindChild("Spr_Icon").GetComponent<UISprite>();
        aName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        count = transform.FindChild("Lab_Count").GetComponent<UILabel>();
        state = transform.FindChild("Lab_State").GetComponent<UILabel>();
    }
    public void SetData(ActiveServerList ASList)
    {
        Init();
        reA = UnitySingleton<DataManager>.Instance.GetReActInfosByID(ASList.type);
        
        icon.spriteName = reA.iconName;
        aName.text = UnitySingleton<DataManager>.Instance.GetString(reA.nameID);
        state.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900153), ASList.nPerPoint);
        // Progress is shown as current over daily limit, e.g. 2 and 5 give "2/5".
        count.text = ASList.nCurCount.ToString() + "/" + ASList.nDayCount.ToString();

        goWay = reA.goWay;

        this.gameObject.SetActive(true);
    }
    public void _GoWay()
    {
        // If the activity has no target, nothing happens; otherwise it navigates first and then
        // closes the activities window.
        if (goWay != null)
        {

            goWay.GoWay();
            UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UIRecActives);
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
