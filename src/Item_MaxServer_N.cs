/*
 * Shows one zone entry whose label text is chosen by zone ID, with a check mark shown when that ID
 * matches the selected one. Two negative IDs get fixed strings, and every other ID maps to a
 * string ID counted from 502150. SetData must run first, because it caches the label and the
 * "Check" child that SetCheck uses.
 */
using UnityEngine;
using System.Text;

public class Item_MaxServer_N : MonoBehaviour
{
    private bool bInit = false;
    private UILabel labname;

    private GameObject objCheck;                     //确定标识

    private int nowZoneID;                           //当前ID

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labname = transform.FindChild("Label").GetComponent<UILabel>();
        objCheck = transform.FindChild("Check").gameObject;
    }

    public void SetData(int zID, int cID)
    {
        Init();
        //100003  -2  所有玩家
        //100004  -1   官方玩家
        nowZoneID = zID;
        // IDs -2 and -1 are checked before the general case, so they never reach the offset
        // formula.
        if (nowZoneID == -2)
        {
            labname.text = UnitySingleton<DataManager>.Instance.GetString(100003);
        }
        else if (nowZoneID == -1)
        {
            labname.text = UnitySingleton<DataManager>.Instance.GetString(100004);
        }
        else
            labname.text = UnitySingleton<DataManager>.Instance.GetString(502150 + nowZoneID - 1);

        SetCheck(cID);
        gameObject.SetActive(true);
    }
    public int GetMyZoneID()
    {
        return nowZoneID;
    }
    public void SetCheck(int cID)
    {
        // SetCheck does nothing until SetData has run Init, because objCheck is set only there.
        if (bInit)
            objCheck.SetActive(cID == nowZoneID);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
