/*
 * Shows one property row with a name, the current value and an extra label for an added value.
 * InitData, optionally after setting proID, loads the definition row and caches its two server
 * property ids and format flags. It then redraws the value through SetData and clears the
 * added-value label. Callers can read the cached ids through GetSerID1 and GetSerID2 and fill the
 * added value through SetAddProValue.
 */
using UnityEngine;

public class Item_RolePropertyAdd : MonoBehaviour
{
    private UILabel labName;
    private UILabel labProInfo;
    private UILabel labAdd;
    private bool bInit = false;
    public int proID;
    /// <summary>
    /// When true, the row's short name string is shown instead of the full name.
    /// </summary>
    public bool isShortName;

    private int psID1 = 0;
    private int psID2 = 0;
    private byte isFloat;
    private byte isPercent;
    private float floatScale;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labName = transform.FindChild("LabelName").GetComponent<UILabel>();
        labProInfo = transform.FindChild("LabelPro").GetComponent<UILabel>();
        labAdd = transform.FindChild("LabelAddPro").GetComponent<UILabel>();
    }

    public void InitData(int pID)
    {
        proID = pID;
        InitData();
    }

    public int GetSerID1()
    {
        return psID1;
    }

    public int GetSerID2()
    {
        return psID2;
    }

    public void InitData()
    {
        InitComponent();

        if (proID > 0)
        {
            GameBasePropertyInfo gbpi = UnitySingleton<DataManager>.Instance.GetGameBaseProInfo(proID);

            if (gbpi != null)
            {
                if (!isShortName)
                {
                    labName.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.NameIndex);
                }
                else
                {
                    labName.text = UnitySingleton<DataManager>.Instance.GetString(gbpi.ShortNameIndex);
                }
                psID1 = gbpi.ServerAddID;
                psID2 = gbpi.ServerAddID2;
                floatScale = gbpi.FloatScale;
                isPercent = gbpi.ShowPercent;
                isFloat = gbpi.isFloat;
            }
        }
        // These two calls run even when proID is not positive or no row is found. In that case the
        // value is redrawn from any ids cached by an earlier call, and the added-value label is
        // always emptied.
        SetData();
        SetAddProValue(string.Empty);
    }

    public void SetData()
    {
        InitComponent();

        float fv;
        if (psID1 > 0)
        {
            if (isFloat == 1)
            {
                fv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(psID1);

                if (isPercent == 1)
                {
                    // floatScale only affects the percent case: floatScale 0.01 with fv 40 gives
                    // 0.4, shown as 40.0 with a percent sign. A non-percent float such as 7.26 is
                    // shown as "7.3" through "#0.0".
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
            // A second id appends "-" and its value, so two ids read like "100-120".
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
    public void SetAddProValue(string proValueStr)
    {
        // Unlike the other methods, this does not call InitComponent. labAdd is assigned only once
        // InitData or SetData has run, and before that it is null.
        labAdd.text = proValueStr;
    }
}
