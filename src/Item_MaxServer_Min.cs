/*
 * Shows one server-range entry in a list, where each zone covers OneMaxServerNum servers, and
 * shows a check mark when that zone is the selected one. SetData caches the child widgets, fills
 * the label and shows the entry; SetCheck can later move the mark when another zone is picked.
 */
using UnityEngine;
using System.Text;

public class Item_MaxServer_Min : MonoBehaviour
{
    private const int OneMaxServerNum = 10;         //每个大区10个服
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
        objCheck = transform.FindChild("check").gameObject;
    }

    public void SetData(int zID, int cID)
    {
        Init();
        nowZoneID = zID;
        // The label gets the zone's first and last server numbers: for zID 2 that is 21 and 30.
        labname.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500242),zID * OneMaxServerNum + 1,(zID + 1) * OneMaxServerNum );
		SetCheck(cID);
        gameObject.SetActive(true);
    }
    public int GetMyZoneID()
    {
        return nowZoneID;
    }
    public void SetCheck(int cID)
    {
        // Before Init has run, objCheck is still null, so the check is skipped.
        if(bInit)
			objCheck.SetActive(cID == nowZoneID);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
