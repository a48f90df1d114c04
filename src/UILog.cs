/*
 * Lists the event log from DataManager.EventLogList in up to seven day blocks inside a scrollable
 * panel. Each block is a date label, a background line and a text label. InitCompent caches the
 * widgets once, and on every Show it restores the panel's start position and clip so the list
 * reopens at the top; it also seeds LogDay from the first entry. InitLog then groups consecutive
 * entries by UTC day, stacks each new block below the previous one, and decides whether dragging
 * is needed.
 */
using UnityEngine;

public class UILog : UIWindow
{
	private UIPanel LogPanel;

	private GameObject Table;

	private UILabel DescLabel;

	private Vector3 stratpos;

	private Vector4 stratclip;

	private int LogDay;

	private bool bInit;

	/// <summary>
	/// Index k of each array holds block k, found under the children label(k+1), timelabel(k+1) and
	/// bg(k+1).
	/// </summary>
	private UILabel[] LogLable = new UILabel[7];

	private UILabel[] TimeLable = new UILabel[7];

	private GameObject[] BgLine = new GameObject[7];

	private void InitCompent()
	{
		if (!this.bInit)
		{
			this.bInit = true;
			this.LogPanel = this.transform.FindChild("LogPanel").GetComponent<UIPanel>();
			this.Table = this.LogPanel.transform.FindChild("Table").gameObject;
			for (int i = 1; i <= 7; i++)
			{
				this.LogLable[i - 1] = this.Table.transform.FindChild("label" + i).GetComponent<UILabel>();
				this.TimeLable[i - 1] = this.Table.transform.FindChild("timelabel" + i).GetComponent<UILabel>();
				this.BgLine[i - 1] = this.Table.transform.FindChild("bg" + i).gameObject;
			}
			this.DescLabel = this.transform.FindChild("Desclabel").GetComponent<UILabel>();
			this.stratpos = this.LogPanel.transform.localPosition;
			this.stratclip = this.LogPanel.baseClipRegion;
		}
		this.LogPanel.transform.localPosition = this.stratpos;
		this.LogPanel.baseClipRegion = this.stratclip;
		if (UnitySingleton<DataManager>.Instance.EventLogList.Count != 0)
		{
			this.LogDay = Helper.GetUTCTime(UnitySingleton<DataManager>.Instance.EventLogList[0].nEventTime).Day;
		}
	}

	public override void Show()
	{
		this.InitCompent();
		// InitCompent runs first so the panel is reset before the window shows. InitLog also needs
		// the LogDay that InitCompent sets.
		base.Show();
		this.InitLog();
	}

	public override void Hide()
	{
		base.Hide();
	}

	private void InitLog()
	{
		for (int i = 0; i < 7; i++)
		{
			this.LogLable[i].gameObject.SetActive(false);
			this.TimeLable[i].gameObject.SetActive(false);
			this.BgLine[i].SetActive(false);
		}
		// With no entries only the empty-list text is shown, and all blocks stay hidden.
		if (UnitySingleton<DataManager>.Instance.EventLogList.Count == 0)
		{
			this.DescLabel.text = UnitySingleton<DataManager>.Instance.GetString(153502);
		}
		else
		{
			this.DescLabel.text = string.Empty;
		}
		int dayIndex = 0;
		string text = string.Empty;
		for (int j = 0; j < UnitySingleton<DataManager>.Instance.EventLogList.Count; j++)
		{
			// Only the day of the month is compared, and only against the previous entry, so a new
			// block starts whenever it changes. Within a block the text keeps growing.
			if (Helper.GetUTCTime(UnitySingleton<DataManager>.Instance.EventLogList[j].nEventTime).Day == this.LogDay)
			{
				text = text + UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.EventLogList[j].nContextIndex, UnitySingleton<DataManager>.Instance.EventLogList[j].szContextParam) + "\n";
				if (dayIndex < 7)
				{
					this.TimeLable[dayIndex].text = Helper.GetUTCTime(UnitySingleton<DataManager>.Instance.EventLogList[j].nEventTime).ToString("yyyy-MM-dd");
					this.LogLable[dayIndex].text = text;
				}
			}
			else
			{
				float nextTimeY = 0f;
				if (dayIndex < 7)
				{
					// This is the top of the next block, placed below the current text. A label at
					// y -20 with 3 lines and scale y 22 gives -20 - 66 - 10 = -96.
					nextTimeY = this.LogLable[dayIndex].transform.localPosition.y - MySingleton<Helper>.Instance.GetLabLineCount(this.LogLable[dayIndex]) * this.LogLable[dayIndex].transform.localScale.y - 10f;
				}
				// Days beyond the seventh still advance dayIndex but are not drawn.
				dayIndex++;
				text = string.Empty;
				this.LogDay = Helper.GetUTCTime(UnitySingleton<DataManager>.Instance.EventLogList[j].nEventTime).Day;
				text = text + UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.EventLogList[j].nContextIndex, UnitySingleton<DataManager>.Instance.EventLogList[j].szContextParam) + "\n";
				if (dayIndex < 7)
				{
					this.TimeLable[dayIndex].transform.localPosition = new Vector3(this.TimeLable[dayIndex].transform.localPosition.x, nextTimeY, this.TimeLable[dayIndex].transform.localPosition.z);
					// The line sits half a date-label height plus 5 below the date, and the text
					// sits half a line height plus 10 below the line. Block 0 keeps its layout
					// positions.
					float bgLineY = this.TimeLable[dayIndex].transform.localPosition.y - this.TimeLable[dayIndex].transform.localScale.y / 2f - 5f;
					this.BgLine[dayIndex].transform.localPosition = new Vector3(this.TimeLable[dayIndex].transform.localPosition.x, bgLineY, this.TimeLable[dayIndex].transform.localPosition.z);
					float logLabelY = this.BgLine[dayIndex].transform.localPosition.y - this.BgLine[dayIndex].transform.localScale.y / 2f - 10f;
					this.LogLable[dayIndex].transform.localPosition = new Vector3(this.LogLable[dayIndex].transform.localPosition.x, logLabelY, this.LogLable[dayIndex].transform.localPosition.z);
					this.TimeLable[dayIndex].text = Helper.GetUTCTime(UnitySingleton<DataManager>.Instance.EventLogList[j].nEventTime).ToString("yyyy-MM-dd");
					this.LogLable[dayIndex].text = text;
				}
			}
			if (dayIndex < 7)
			{
				this.TimeLable[dayIndex].gameObject.SetActive(true);
				this.LogLable[dayIndex].gameObject.SetActive(true);
				this.BgLine[dayIndex].SetActive(true);
			}
		}
		NGUITools.AddWidgetCollider(this.Table);
		// AddWidgetCollider sizes the Table collider to its content. Dragging is enabled only when
		// that height exceeds the clip height, for example 400 against 300.
		if (this.Table.GetComponent<BoxCollider>().size.y <= this.LogPanel.baseClipRegion.w)
		{
			this.Table.GetComponent<UIDragScrollView>().enabled = false;
		}
		else
		{
			this.Table.GetComponent<UIDragScrollView>().enabled = true;
		}
	}
}
