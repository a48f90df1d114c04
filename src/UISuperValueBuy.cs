/*
 * Opens a fixed five-item offer window: first Show looks up its labels, grid and item slots once.
 * Button clicks are routed by name, and Cancel and Close both hide it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UISuperValueBuy : UIWindow
{
	private Item_Good[] goodList = new Item_Good[5];
	private bool bInit;
	private UILabel labTip;
	private UIGrid goodGrid;
	private UILabel labOriginalCost;
	private UILabel labCurrentCost;
	public static int msg = 0;
	private static Dictionary<string, int> buttonMap;

	/// <summary>
	/// bInit limits the lookups to the first call; the child paths must exist, or GetComponent is
	/// called on a missing transform.
	/// </summary>
	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labTip = base.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
		this.goodGrid = base.transform.FindChild("GoodsList").GetComponent<UIGrid>();
		this.labOriginalCost = base.transform.FindChild("OriginalCost/Lab_Ocost").GetComponent<UILabel>();
		this.labCurrentCost = base.transform.FindChild("CurrentCost/Lab_Ccost").GetComponent<UILabel>();
		// Expects grid children named Item_Goods1 to Item_Goods5.
		for (int i = 0; i < 5; i++)
		{
			this.goodList[i] = this.goodGrid.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
		}
	}
    public override void Show()
    {
        Init();
        base.Show();
    }
    public override void Hide()
	{
        base.Hide();
	}
    /// <summary>
    /// buttonMap is static, built on first click and shared by all instances; null names and names
    /// not in the map do nothing.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName != null)
        {
            if (buttonMap == null)
            {
                Dictionary<string, int> dictionary = new Dictionary<string, int>(3);
                dictionary.Add("Btn_Cancel", 0);
                dictionary.Add("Btn_Close", 0);
                dictionary.Add("Btn_Buy", 1);
                buttonMap = dictionary;
            }
            int value;
            if (buttonMap.TryGetValue(btnName, out value))
            {
                switch (value)
                {
                    case 0:
                        Hide();
                        break;                
                    case 1:
                        break;
                }
            }
        }
    }
}
