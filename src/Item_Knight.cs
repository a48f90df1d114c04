/*
 * Shows one knight rank row. It lists the rank's name, its bonus property names and values one per
 * line, and a status label from comparing the player's current KnightID with this row's id.
 */
using UnityEngine;

public class Item_Knight : MonoBehaviour
{
    private bool bInit = false;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labState = transform.FindChild("LabState").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labProName = transform.FindChild("LabProName").GetComponent<UILabel>();
        labProValue = transform.FindChild("LabProValue").GetComponent<UILabel>();
    }

    private UILabel labState;
    private UILabel labName;
    private UILabel labProName;
    private UILabel labProValue;

    private int knightID = 0;

    public void SetData(KnightInfo info)
    {
        Init();
        gameObject.SetActive(true);
        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.NameIndex);

        knightID = info.KnightID;

        string name = string.Empty;
        string value = string.Empty;

        // A newline is added only between entries, so two bonuses give "A\nB", and each value is
        // prefixed with "+".
        for (int i = 0; i < info.addList.Count; i++)
        {
            if (i > 0)
            {
                name += "\n";
                value += "\n";
            }
            name += UnitySingleton<DataManager>.Instance.GetAddtionProName(info.addList[i].Type);
            value += "+" + UnitySingleton<DataManager>.Instance.GetAddtionProValue(info.addList[i].Type, info.addList[i].Value);
        }
        labProName.text = name;
        labProValue.text = value;
        UpdateState();
    }
    /// <summary>
    /// The value color is reset to white first, so a row that was green earlier goes back to white.
    /// Equal ids, a lower player id and a higher player id each pick a different status string.
    /// Only the lower-id case colors the values green. The method uses labels cached by Init, so
    /// SetData must have run first.
    /// </summary>
    public void UpdateState()
    {
        labProValue.color = Color.white;
        int myID = UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID;
        if (myID == knightID)
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(501404);
        }
        else if (myID < knightID)
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(190835);
            labProValue.color = Color.green;
        }
        else if (myID > knightID)
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(500021);
        }
    }
}
