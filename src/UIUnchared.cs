/*
 * Shows the current map's boss and normal reward goods and a bar of experience gained toward a
 * cap, refreshing that bar every five seconds while open.
 */
using UnityEngine;

public class UIUnchared : UIWindow
{
	private UILabel labGetExp;

	private UISlider sliExp;

	private string strExp;

	private float RefreshTime = 5f;

	private bool bInit;
	
	/// <summary>
	/// Caches the label, slider and exp format string once; Show calls it before ShowBaseData,
	/// which needs them.
	/// </summary>
	private void InitComponent()
	{
		if (bInit)
			return;
		bInit = true;

		labGetExp = transform.FindChild("Lab_MapExp").GetComponent<UILabel>();
		sliExp = transform.FindChild("ProExp").GetComponent<UISlider>();
		strExp = UnitySingleton<DataManager>.Instance.GetString(100397);
	}

	private void ShowBaseData()
	{
		//描述
		MiJingInfo minInfo = UnitySingleton<DataManager>.Instance.GetMijingInfo(SceneManager.CurMapID);

		// A map without config logs an error and closes the window.
		if (minInfo == null)
		{
			if (LOG.LogError)
				Debug.LogError("没有找到相应的配置信息，请联系策划");
			Hide();
			return;
		}

		string mapName = UnitySingleton<DataManager>.Instance.GetMapNameByID((int)SceneManager.CurMapID);



		transform.FindChild("Lab_MapName").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100396),mapName);

		// Slots 1 to 4 show boss goods and 5 to 8 normal goods, blank past each list's count;
		// entries beyond four are not shown.
		for (int i = 0; i< 4;i++)
		{
			if (i >= minInfo.bossGoods.Count)
			{
				transform.FindChild("Item_Goods"+ (i + 1)).GetComponent<Item_Good>().ShowEmpty(null);
			}
			else
			{
				transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(minInfo.bossGoods[i].Index),minInfo.bossGoods[i].num);
			}
			if (i >= minInfo.normal.Count)
			{
				transform.FindChild("Item_Goods" + (i + 5)).GetComponent<Item_Good>().ShowEmpty(null);
			}
			else
			{
				transform.FindChild("Item_Goods" + (i + 5)).GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(minInfo.normal[i].Index), minInfo.normal[i].num);
			}
		}

		ShowExp();

	}

	private void ShowExp()
	{
		// Resetting the timer here makes FixedUpdate repeat this every 5 s. Example: 150 of 600
		// shows 150/600 and a bar at 0.25.
		RefreshTime = 5f;
		int curvalue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("HideRegionGetExp");
		int maxvalue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("HideRegionMaxExp");

		labGetExp.text = string.Format(strExp, curvalue.ToString() + "/" + maxvalue.ToString());
		sliExp.value = (1f * curvalue)/maxvalue;
	}


	void FixedUpdate()
	{
		RefreshTime-=Time.deltaTime;
		if (RefreshTime <= 0.01f)
		{
			ShowExp();
		}
	}

	public override void Hide()
	{
		base.Hide();

	}

	public override void Show()
	{
		base.Show();
		InitComponent();
		ShowBaseData();
	}
}
