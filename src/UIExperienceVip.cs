/*
 * Shows the description lines of the VIP entry from GetLastVipInfo in a window. It copies a
 * template row as needed and stacks the rows top to bottom. Show binds child objects once, grows
 * the row pool, fills or hides each row, then resets the scroll view and panel before the base
 * window shows. UseCard uses one unit of goods GID for the main player and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIExperienceVip : UIWindow
{
	/// <summary>
	/// The row pool only grows. Rows made for a longer list stay and are hidden when a later list
	/// is shorter.
	/// </summary>
	private List<Item_Vip> itemVips_Yes = new List<Item_Vip>();
	private GameObject vipDesItem_Yes;
	private UIPanel uiPanel_Yes;
	private UIScrollView myScrollV;
	private const int GID = 700090;
	private bool bInit;

	private void Init()
	{
		if (!bInit)
		{
			bInit = true;
			vipDesItem_Yes = transform.FindChild("VipDes/Item_Des").gameObject;
			uiPanel_Yes = transform.FindChild("VipDes").GetComponent<UIPanel>();
			myScrollV = transform.FindChild("VipDes").GetComponent<UIScrollView>();
		}
	}

	public override void Show()
	{
		Init();
		VipInfo lastVipInfo = UnitySingleton<DataManager>.Instance.GetLastVipInfo();
		if (lastVipInfo != null)
		{
			RoleTitleInfo roleTitleByID = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(lastVipInfo.TitleID);
			CreateItem(lastVipInfo.vipDes.Count);
			for (int i = 0; i < itemVips_Yes.Count; i++)
			{
				if (i < lastVipInfo.vipDes.Count)
				{
					// Each line is a format pattern from GetString, filled with the parts of
					// DesStr split on a full-width comma. For example, DesStr "10，20" supplies
					// {0}=10 and {1}=20.
					itemVips_Yes[i].Show(string.Format(UnitySingleton<DataManager>.Instance.GetString(lastVipInfo.vipDes[i].DesID), lastVipInfo.vipDes[i].DesStr.Split('，')));
					itemVips_Yes[i].transform.localScale = Vector3.one;
					// Rows stack 40 units apart starting at y=0, so the row at index 2 sits at
					// y=-80.
					itemVips_Yes[i].transform.localPosition = new Vector3(0f, -40 * i);
				}
				else
				{
					itemVips_Yes[i].Hide();
				}
			}
		}
		myScrollV.ResetPosition();
		uiPanel_Yes.transform.localPosition = new Vector3(244f, 47f, 0f);
		uiPanel_Yes.clipOffset = Vector2.zero;
		base.Show();
	}

	private void CreateItem(int needNum)
	{
		// This is zero or negative when the pool already holds enough rows, and then the loop
		// creates nothing.
		int missingCount = needNum - itemVips_Yes.Count;
		for (int i = 0; i < missingCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(vipDesItem_Yes);
			itemVips_Yes.Add(gameObject.GetComponent<Item_Vip>());
			gameObject.transform.name = "Item_VipDes_" + itemVips_Yes.Count;
			gameObject.transform.parent = uiPanel_Yes.transform.FindChild("Grid");
			gameObject.SetActive(true);
		}
	}

	public override void Hide()
	{
		base.Hide();
	}

	public void UseCard()
	{
		UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods(GID, 1, false);
		Hide();
	}
}
