/*
 * Fills a help entry with a property's name, its description and the main player's current value,
 * taken from the row passed to SetData, then makes the entry visible; Hide deactivates it again.
 */
using UnityEngine;

public class Item_RoleProHelp : MonoBehaviour {

    private UILabel labInfo;
    private UILabel LabDesc;
    private UILabel labValue;

    private bool bInit;

    private void InitComponent()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;

        labInfo = transform.FindChild("LabPropertyInfo").GetComponent<UILabel>();
        LabDesc = transform.FindChild("LabPropertyDesc").GetComponent<UILabel>();
        labValue = transform.FindChild("LabPropertyValue").GetComponent<UILabel>();
    }

    /// <summary>
    /// gbpi is read without a null check, so callers must pass an existing definition row.
    /// </summary>
    public void SetData(GameBasePropertyInfo gbpi)
    {
        InitComponent();

        labInfo.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex);
        LabDesc.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.DescIndex);

        
        float fv;
        if (gbpi.ServerAddID > 0)
        {
            if(gbpi.isFloat == 1)
            {
                // Here FloatScale is applied before either format. With FloatScale 0.01 and a
                // stored 12.5, fv is 0.125, shown as 12.5 with a percent sign under "P1". The
                // non-percent branch shows it as "0.125", because it uses the default ToString
                // rather than a fixed one-decimal format.
                fv = gbpi.FloatScale * UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(gbpi.ServerAddID);

                if(gbpi.ShowPercent == 1)
                {
                    labValue.text = fv.ToString("P1");
                }
                else
                {
                    labValue.text = fv.ToString();
                }
            }
            else
            {
                labValue.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gbpi.ServerAddID).ToString();
            }
        }

        if (gbpi.ServerAddID2 > 0)
        {
            // A second id appends "-" and its value, giving text such as "10-20".
            labValue.text += "-";
            if (gbpi.isFloat == 1)
            {
                fv = gbpi.FloatScale * UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(gbpi.ServerAddID2);
                if (gbpi.ShowPercent == 1)
                {
                    labValue.text += fv.ToString("P1");
                }
                else
                {
                    labValue.text += fv.ToString();
                }
            }
            else
            {
                labValue.text += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(gbpi.ServerAddID2).ToString();
            }
        }

        // The entry is activated only after all three labels have been filled.
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
