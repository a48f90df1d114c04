/*
 * Shows the current cross-server trade-war phase: a tip, a countdown while no phase is active, and
 * up to two Item_KFTWQuest buttons for the active phase. ShowPhase reads the phase from the scene
 * region value and TradeManager. While bTimeGo is set, FixedUpdate ticks the shared static
 * CountDownTime once per second of fixed time, and Hide stops it.
 */
using UnityEngine;

public class UIKFTWQuest : MonoBehaviour
{
	private UILabel labTip;

	private UILabel labTime;

	private UIGrid uiGrid;

	private bool bInit;

	private Item_KFTWQuest[] item_KFTWQuest = new Item_KFTWQuest[2];

	/// <summary>
	/// Seconds left before the first phase, shared by all instances. ShowPhase starts the timer
	/// only when this is positive.
	/// </summary>
	public static int CountDownTime;

	private bool bTimeGo;

	/// <summary>
	/// Part of the current second still to run; it is reset to 1 at the start of each tick.
	/// </summary>
	private float useTime = 1f;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labTip = this.transform.FindChild("LabTip").GetComponent<UILabel>();
		this.labTime = this.transform.FindChild("LabTime").GetComponent<UILabel>();
		this.uiGrid = this.transform.FindChild("btnList").GetComponent<UIGrid>();
		this.item_KFTWQuest[0] = this.uiGrid.transform.FindChild("Btn_1").GetComponent<Item_KFTWQuest>();
		this.item_KFTWQuest[1] = this.uiGrid.transform.FindChild("Btn_2").GetComponent<Item_KFTWQuest>();
	}

	public void Show()
	{
		this.Init();
		this.ShowPhase();
		base.gameObject.SetActive(true);
	}

	public void ShowPhase()
	{
		this.Init();
		int sceneRegionValue = SceneManager.GetSceneRegionValue("KUAFU_JIEDUAN_1");
		this.labTip.text = string.Empty;
		// A region value of 0 means no phase yet, so the quest list is hidden and only the
		// countdown may run.
		if (sceneRegionValue == 0)
		{
			this.labTip.text = UnitySingleton<DataManager>.Instance.GetString(532421);
			this.uiGrid.gameObject.SetActive(false);
			if (UIKFTWQuest.CountDownTime <= 0)
			{
				this.labTime.text = string.Empty;
			}
			else
			{
				this.labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532420), MySingleton<Helper>.Instance.SetLastTimeShow(UIKFTWQuest.CountDownTime, 2));
				this.useTime = 1f;
				this.bTimeGo = true;
			}
		}
		else
		{
			TradeLeaWarPhase warPhaseByPhase = UnitySingleton<TradeManager>.Instance.GetWarPhaseByPhase(sceneRegionValue);
			// An unknown phase hides the whole panel and stops the timer.
			if (warPhaseByPhase == null)
			{
				this.Hide();
				return;
			}
			this.labTime.text = string.Empty;
			this.bTimeGo = false;
			this.labTip.text = ((UnitySingleton<TradeManager>.Instance.MyKFZAttackFlag == 0u) ? UnitySingleton<DataManager>.Instance.GetString(warPhaseByPhase.FSlabDes) : UnitySingleton<DataManager>.Instance.GetString(warPhaseByPhase.JGlabDes));
			this.uiGrid.gameObject.SetActive(true);
			// Both buttons are hidden first, so a phase with one quest leaves the second button
			// hidden. Quests after the second are ignored.
			this.item_KFTWQuest[0].Hide();
			this.item_KFTWQuest[1].Hide();
			for (int i = 0; i < warPhaseByPhase.tradeWarPhaseQuest.Count; i++)
			{
				if (i > 1)
				{
					break;
				}
				this.item_KFTWQuest[i].Show(warPhaseByPhase.tradeWarPhaseQuest[i]);
			}
			this.uiGrid.repositionNow = true;
		}
	}

	private void FixedUpdate()
	{
		if (this.bTimeGo)
		{
			this.useTime -= Time.fixedDeltaTime;
			// The 0.01 margin absorbs float drift, such as a small positive remainder left after
			// fifty steps of 0.02.
			if (this.useTime <= 0.01f)
			{
				UIKFTWQuest.CountDownTime--;
				this.useTime = 1f;
				this.labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532420), MySingleton<Helper>.Instance.SetLastTimeShow(UIKFTWQuest.CountDownTime, 2));
				if (UIKFTWQuest.CountDownTime <= 0)
				{
					// At zero the label is formatted with a plain 0 and the timer stops.
					this.labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532420), 0);
					this.bTimeGo = false;
				}
			}
		}
	}

	public void Hide()
	{
		this.bTimeGo = false;
		base.gameObject.SetActive(false);
	}
}
