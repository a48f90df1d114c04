/*
 * Base window that reports its visibility to UIManager. SetUIData must run first: it sets the UI
 * ID, whether closing destroys the window and the price settings that Show and Hide read. Show
 * activates the GameObject, shows prices and notifies UIManager and UIGuideTalk; Hide undoes this
 * and closes or hides by ID. A static reopen request, shared by every window, runs when a
 * CloseSameType window hides.
 */
using System;
using UnityEngine;

public class UIWindow : UIController, IUIWindow
{
    private bool beDestory = false;
    private int UIID = 0;
    public bool showWindow = false;
    private bool HavePriceItem = false;
    /// <summary>
    /// Static, so one pending request exists for all windows and each SetReOpenInfo call replaces
    /// the last.
    /// </summary>
    private static UI_ID_NAME reOpenID = UI_ID_NAME.NULL;
    private static object reOpenData = null;
    private string strPriceType = string.Empty;

    public int GetThisUIID()
    {
        return this.UIID;
    }

    public static void SetReOpenInfo(UI_ID_NAME reUI, object Fuction)
    {
        reOpenID = reUI;
        reOpenData = Fuction;
    }

    public void ClearReOpenInfo()
    {
        reOpenID = UI_ID_NAME.NULL;
        reOpenData = null;
    }

    private void DisposeReOpen()
    {
        // With data, only the five listed IDs act and others do nothing; with null data, any ID is
        // opened through UIManager.Open.
        if (reOpenID != UI_ID_NAME.NULL)
        {
            if (reOpenData != null)
            {
                switch (reOpenID)
                {
                    case UI_ID_NAME.UIRoleProperty:
                    {
                        UnitySingleton<UIManager>.Instance.ShowPlayerUIByEMainUIType(EMainUIType.UIRoleProperty);
                        break;
                    }
                    case UI_ID_NAME.UIGameActive:
                    {
                        // For this case and the next two, reOpenData must hold a boxed int, or the
                        // cast throws.
                        UnitySingleton<UIManager>.Instance.ShowGameActive((UIGACITVE_TYPE) ((int) reOpenData));
                        break;
                    }
                    case UI_ID_NAME.UIBeStrong:
                    {
                        UnitySingleton<UIManager>.Instance.ShowStrongerUI((UIStrongerType) ((int) reOpenData));
                        break;
                    }
                    case UI_ID_NAME.UIEquipment:
                    {
                        UIEquipment.openType = (EquipUIType) ((int) reOpenData);
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIEquipment);
                        break;
                    }
                    case UI_ID_NAME.UIBeginActive:
                    {
                        string strData = reOpenData.ToString();
                        // Example: '3_12' gives type 3 and param 12; a part that fails to parse
                        // stays 0, and text without '_' opens nothing.
                        string[] strArray = strData.Split(new char[] { '_' });
                        if (strArray.Length >= 2)
                        {
                            int activeType = 0;
                            int activeParam = 0;
                            int.TryParse(strArray[0], out activeType);
                            int.TryParse(strArray[1], out activeParam);
                            UnitySingleton<UIManager>.Instance.ShowBeginActive((UIBEGINACTIVE_TYPE) activeType, activeParam);
                        }
                        break;
                    }
                }
            }
            else
            {
                UnitySingleton<UIManager>.Instance.Open(reOpenID);
            }
        }
        // Runs on every path, so a request is used at most once.
        this.ClearReOpenInfo();
    }

    public virtual void Hide()
    {
        if (base.gameObject == null)
        {
            return;
        }
        // The manager calls below run even when the window was already hidden.
        if (showWindow)
        {
            base.gameObject.SetActive(false);
            this.showWindow = false;
        }
        if (this.HavePriceItem)
        {
            UnitySingleton<UIManager>.Instance.HideItemPirce();
        }
        if (this.beDestory)
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(this.UIID);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.HideUIByID((UI_ID_NAME) this.UIID);
        }
        UIData component = base.gameObject.GetComponent<UIData>();
        if (component != null)
        {
            if ((component.uiType == UIClassType.FunctionUI) || (component.uiType == UIClassType.SmallFunction))
            {
                UIGuideTalk.OnUIHide();
            }
            // Only windows opened with this type run the pending reopen request.
            if (component.openType == UIOpenType.CloseSameType)
            {
                this.DisposeReOpen();
            }
        }
    }

    public virtual void InitUI()
    {
    }

    /// <summary>
    /// Until this runs, UIID is 0 and no price item or currency is shown.
    /// </summary>
    public void SetUIData(bool bDelete, int uID, bool hPrice, string strPrice)
    {
        this.beDestory = bDelete;
        this.UIID = uID;
        this.HavePriceItem = hPrice;
        this.strPriceType = strPrice;
    }

    public virtual void Show()
    {
        base.gameObject.SetActive(true);
        this.showWindow = true;
        if (this.HavePriceItem)
        {
            UnitySingleton<UIManager>.Instance.ShowItemPrice(base.transform);
        }
        if (!string.IsNullOrEmpty(this.strPriceType))
        {
            // Needs exactly three comma-separated parts: '1,200,30' passes 1, 200 and 30 to
            // SetCurrencys; any other count skips the call, and an unparsable part becomes 0.
            string[] strArray = this.strPriceType.Split(new char[] { ',' });
            if (strArray.Length == 3)
            {
                int currencyType = 0;
                int dJBNum = 0;
                int zS = 0;
                int.TryParse(strArray[0], out currencyType);
                int.TryParse(strArray[1], out dJBNum);
                int.TryParse(strArray[2], out zS);
                UnitySingleton<UIManager>.Instance.SetCurrencys(currencyType, dJBNum, zS);
            }
        }
        UnitySingleton<UIManager>.Instance.ShowUIByID((UI_ID_NAME) this.UIID);
        UIData component = base.gameObject.GetComponent<UIData>();
        if (component != null)
        {
            if ((component.uiType == UIClassType.FunctionUI) || (component.uiType == UIClassType.SmallFunction))
            {
                UIGuideTalk.OnUIShow();
            }
        }
    }
}
