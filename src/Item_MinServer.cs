/*
 * Shows one server in a list. The int overload looks up the ServerInfo for a zone id and passes it
 * to the ServerInfo overload. That overload builds the label from the name plus a state suffix,
 * sets the state sprite and turns on one Role marker per user, up to three.
 */
using UnityEngine;

public class Item_MinServer : MonoBehaviour
{
    bool bInit;
    UILabel labname;
    UISprite spState;
    GameObject[] objRole = new GameObject[3];

    public Item_MinServer()
    {
    }

    void Init()
    {
        if (bInit)
        {
            return;
        }
        
        labname = transform.FindChild("Label").GetComponent<UILabel>();
        spState = transform.FindChild("sprState").GetComponent<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            objRole[i] = transform.FindChild("Role" + (i + 1).ToString()).gameObject;
        }
    }

    public void SetData(int zoneid)
    {
        Init();
        ServerInfo info = LoginInfo.GetServerInfo(zoneid);
        SetData(info);
    }

    public void SetData(ServerInfo info)
    {
        Init();
        if (info == null)
        {
            return;
        }
        gameObject.name = "MinServer" + info.zoneid;

        string strstate = string.Empty;
        // State 0 takes its own suffix and ignores sign. Otherwise a nonzero sign picks a string
        // offset from 150028, so sign 2 reads 150030, and sign 0 adds no suffix.
        if (info.state == 0)
        {
            strstate = UnitySingleton<DataManager>.Instance.GetString(150027);
        }
        else if (info.sign != 0)
        {
            strstate = UnitySingleton<DataManager>.Instance.GetString(150028 + info.sign);
        }
        labname.text = info.szName + strstate;
        spState.spriteName = Helper.GetServerStateSprite(info.state);

        // All markers are cleared first, so a reused entry keeps none from an earlier server.
        for (int i = 0; i < 3; i++)
        {
            objRole[i].SetActive(false);
        }
        // Counts above three log one error per extra user instead of indexing past the array.
        for (int i = 0; i < info.userNum; i++)
        {
            if (i < objRole.Length)
                objRole[i].SetActive(true);
            else
                Debug.LogError("角色太多了");
        }
        Show();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
