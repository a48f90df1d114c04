/*
 * Shows the trade manager's log in one label, newest entry first, one line per entry. Each line is
 * a date stamp followed by text from the text table filled with the entry's parameters. The text
 * is rebuilt every time Show runs.
 */
using UnityEngine;
public class UITradeLog : MonoBehaviour
{
	UILabel labLog;

	private bool bInit = false;

	UIPanel uiPanel;

	void InitComponent()
	{
		if (bInit)
			return;
		bInit = true;
		uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
		labLog = uiPanel.transform.FindChild("LabelLog").GetComponent<UILabel>();
	}
	public void Show()
	{
		InitComponent();
		gameObject.SetActive(true);
		SetData();
	}
	void SetData()
	{
		string logs = string.Empty;

		int iCount = TradeManager.Instance.myTradeLog.Count;

		// Walks the list backwards so the newest entry comes first; a newline is added only
		// between lines.
		for (int i = iCount - 1; i >= 0; i--)
		{
			if (!string.IsNullOrEmpty(logs))
			{
				logs += "\n";
			}
			TradeLog log = TradeManager.Instance.myTradeLog[i];

			// log.times is multiplied by 1000 before being passed to GetServerUTCTime.
			logs += Helper.GetServerUTCTime(log.times * 1000L).ToString("[yyyy-MM-dd]");

			logs += " " + DataManager.Instance.GetString((int)log.strID, log.strParma);
		}
		labLog.text = logs;
		logs = string.Empty;

		// Adds a collider fitted to the label after its text is set.
		NGUITools.AddWidgetCollider(labLog.gameObject,true);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
