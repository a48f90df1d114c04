/*
 * Shows one character property on a list item: a name label and a value label filled from the main
 * player's fight properties. InitData looks up the property's definition row, either by the passed
 * id or by the preset ItemProID. It caches the row's two server property ids and format flags,
 * then calls ShowData. ShowData can be called again later to redraw the value from those cached
 * fields.
 */
using UnityEngine;
using System.Text;

public class Item_PropertyInfo : MonoBehaviour
{
    private UILabel labName;
    private UILabel labProInfo;
    private bool bInit = false;
    /// <summary>
    /// Id of the property definition row; it can be preset on the item so the parameterless
    /// InitData works without an argument.
    /// </summary>
    public int ItemProID;

    /// <summary>
    /// Server-side property ids copied from the definition row; a zero or negative value means that
    /// slot is not shown.
    /// </summary>
    private int psID1 = 0;
    private int psID2 = 0;
    private byte isFloat;
    private byte isPercent;
    private float floatScale;
    public Item_PropertyInfo()
    {
    }

    private void InitComponent()
    {
        if(!bInit)
        {
            bInit = true;
        }

        labName = transform.FindChild("LabelName").GetComponent<UILabel>();
        labProInfo = transform.FindChild("LabelPro").GetComponent<UILabel>();
    }

    public void InitData(int pID)
    {
        this.InitComponent();

        // A non-positive id leaves ItemProID and every cached field unchanged, and so does a row
        // that is not found, so the labels keep whatever they showed before.
        if (pID > 0)
        {
            ItemProID = pID;

            GameBasePropertyInfo gbpi = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(ItemProID);

            if (gbpi != null)
            {
                labName.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex);
                psID1 = gbpi.ServerAddID;
                psID2 = gbpi.ServerAddID2;
                floatScale = gbpi.FloatScale;
                isPercent = gbpi.ShowPercent;
                isFloat = gbpi.isFloat;
                ShowData();
            }
        }
    }

    public void InitData()
    {
        this.InitComponent();

        if (ItemProID > 0)
        {
            GameBasePropertyInfo gbpi = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(ItemProID);

            if (gbpi != null)
            {
                labName.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex);
                psID1 = gbpi.ServerAddID;
                psID2 = gbpi.ServerAddID2;
                floatScale = gbpi.FloatScale;
                isPercent = gbpi.ShowPercent;
                isFloat = gbpi.isFloat;
                ShowData();
            }
        }
    }

    public void ShowData()
    {
        this.InitComponent();

        // Without a first id nothing is written, so a row that has only a second id shows no value
        // at all.
        if (psID1 <= 0)
        {
            return;
        }

        float fv;
        if (psID1 > 0)
        {
            if (isFloat == 1)
            {
                fv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(psID1);

                if (isPercent == 1)
                {
                    // Only the percent case applies floatScale: with floatScale 0.01 and fv 25,
                    // the value 0.25 formatted with "P1" reads 25.0 with a percent sign. The plain
                    // float case shows fv unscaled, e.g. 3.46 as "3.5".
                    labProInfo.text = (floatScale * fv).ToString("P1");
                }
                else
                {
                    labProInfo.text = fv.ToString("#0.0");
                }
            }
            else
            {
                labProInfo.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(psID1).ToString();
            }

        }

        if (psID2 > 0)
        {
            // The second value is appended after a dash, so two ids produce text such as
            // "120-150".
            labProInfo.text += "-";
            if (isFloat == 1)
            {
                fv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(psID2);
                if (isPercent == 1)
                {
                    labProInfo.text += (floatScale * fv).ToString("P1");
                }
                else
                {
                    labProInfo.text += fv.ToString("#0.0");
                }
            }
            else
            {
                labProInfo.text += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(psID2).ToString();
            }
        }
    }

}
