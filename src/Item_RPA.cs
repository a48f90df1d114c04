/*
 * Shows one property row in the point-adding panel. InitData reads the definition row for proIndex
 * and stores its first server property id in ServerID. It shows the name and the player's current
 * integer value, and resets the added-points label to "0", which SetAddPoint later overwrites.
 */
using UnityEngine;


public class Item_RPA : MonoBehaviour {

    public int proIndex;

    private UILabel labName;
    private UILabel labPoint;

    private UILabel labProValue;

    public int ServerID;

    private bool bInit = false;

    private void InitComponent()
    {
        if(bInit)
        {
            return;
        }

        bInit = true;

        labName = transform.FindChild("LabelName").GetComponent<UILabel>();
        labPoint = transform.FindChild("LabelAdd").GetComponent<UILabel>();
        labProValue = transform.FindChild("LabelPro").GetComponent<UILabel>();
    }

    public void InitData()
    {
        InitComponent();

        if(proIndex > 0)
        {
            GameBasePropertyInfo gbpi = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(proIndex);
            // A missing row returns before ServerID or any label is changed.
            if(gbpi == null)
            {
                return;
            }

            ServerID = gbpi.ServerAddID;

            labName.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex);
            labProValue.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gbpi.ServerAddID).ToString();
            labPoint.text = "0";
        }
    }

    public void SetAddPoint(int num)
    {
        InitComponent();

        labPoint.text = num.ToString();
    }
	
}
