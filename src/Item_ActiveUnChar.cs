/*
 * One entry in the map list: SetData fills its labels, icon and position from a map record and
 * keeps the map ID, SetCheck shows the check mark only for a matching ID, and a click hands that
 * ID to UIActiveUnchar through a static field that the window polls.
 */
using UnityEngine;

public class Item_ActiveUnChar : MonoBehaviour 
{
    uint curMapID;

    GameObject objCheck;
    bool bInit = false;

    public void SetCheck(uint showID)
    {
        if (!bInit)
        {
            objCheck = transform.FindChild("btn_Check").gameObject;
        }
        // Until SetData has run, curMapID is still 0, so only an ID of 0 would match.
        objCheck.SetActive(showID == curMapID);
    }

    public void SetData(MiJingInfo mj)
    {
        gameObject.SetActive(true);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(mj.NameIndex);
        transform.FindChild("Lab_EnterLv").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(105002), mj.EnterLv);
        transform.FindChild("Lab_Floor").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(105003), mj.Floor);
        transform.FindChild("sprIcon").GetComponent<UISprite>().spriteName = mj.IconName;

        // The entry is placed at PosX/PosY from the record, so the data sets each clone's
        // position.
        transform.localPosition = new Vector3(mj.PosX, mj.PosY, 0);

        curMapID = mj.mapID;
    }
    public void OnClick()
    {
        UIActiveUnchar.Click_MapID = curMapID;
    }
}
