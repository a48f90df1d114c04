/*
 * Shows the current map's name for about 3.1 seconds, then hides; if the map has no name string
 * id, the window is not shown.
 */
using UnityEngine;

public class UI_MapTip : UIWindow
{
	private bool bShow;

	private float disTime = 3.1f;

	public override void Show()
	{
		int curMapID = (int)SceneManager.CurMapID;
		int mapName = UnitySingleton<SceneManager>.Instance.GetMapName(curMapID);
		// 0 means no name string id for this map.
		if (mapName == 0)
		{
			base.Hide();
		}
		else
		{
			// The timer is reset on each Show, so a repeated call restarts the 3.1 s display.
			this.disTime = 3.1f;
			this.bShow = true;
			base.transform.FindChild("Map_Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(mapName);
			base.Show();
		}
	}

	private void FixedUpdate()
	{
		if (this.bShow)
		{
			this.disTime -= Time.deltaTime;
			// Hides once under 0.01 s remain, and the flag stops further countdown.
			if (this.disTime <= 0.01f)
			{
				this.bShow = false;
				base.Hide();
			}
		}
	}
}
