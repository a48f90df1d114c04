/*
 * Lists the player's currencies in a window. Show builds one row for each currency that has info,
 * is flagged for the UI and whose function gate is open. Each row is a clone of the Item_Currency
 * template placed under the grid. Item_GCurrency.SetData fills the row with icon, amount and
 * description, and keeps the route used by OpenUI.
 */
using UnityEngine;

public class Item_GCurrency : MonoBehaviour
{
    int openUI_ID = 0;
    GoWayInfo goW;
    string openNPC = "";

    public void SetData(CurrencyInfo cInfo)
    {
        gameObject.SetActive(true);

        transform.FindChild("SprIcon").GetComponent<UISprite>().spriteName = cInfo.IconName;
        transform.FindChild("Lab_Num").GetComponent<UILabel>().text = GameCurrency.GetCurrency(cInfo.EMoneyType).ToString();
        transform.FindChild("Lab_Desc").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(cInfo._Desc);

        goW = cInfo.goInfo;
        // The Go button appears only when the currency has a route with a nonzero OpenType, so
        // OpenUI has something to run.
        transform.FindChild("Btn_Go").gameObject.SetActive(goW != null && goW.OpenType != 0);
        openUI_ID = cInfo.OpenUIID;
        openNPC = cInfo.OpenNPC;
    }

    public void OpenUI()
    {
        // The role main window is flagged to close only when GoWay reports success.
        if (goW != null && goW.GoWay())
        {
            UIRoleMainCtrl.willCloseThis = true;
        }
    }
}

public class UIGameCurrency : UIWindow
{
    public override void Show()
    {
        base.Show();

        _SetData();
    }

    void _SetData()
    {
        GameObject go = transform.FindChild("Item_Currency").gameObject;
        UIGrid grid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();

        int curCount = 0;
        for (int i = 0, iMax = GameCurrency.currencyList.Count; i < iMax; i++)
        {
            CurrencyInfo cInfo = GameCurrency.GetCurrency(GameCurrency.currencyList[i]);
            if (cInfo == null || cInfo.bShowInUI == false)
                continue;
            // An AppFID of 0 or less means the currency has no function gate.
            if (cInfo.AppFID > 0 && UnitySingleton<DataManager>.Instance.FunctionCanUse(cInfo.AppFID) == false)
                continue;
            curCount++;

            Item_GCurrency item = GameObject.Instantiate(go).GetComponent<Item_GCurrency>();
            item.transform.parent = grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SetData(cInfo);
            // curCount counts only the rows actually shown, so names stay consecutive even when
            // currencies are skipped.
            item.transform.name = "Item_Currency_" + Helper.IntToString(curCount, 3);
        }

        // Runs once, after all rows are parented, so the grid lays them out together.
        grid.Reposition();
    }
}
