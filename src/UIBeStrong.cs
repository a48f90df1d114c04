/*
 * Shows the power-up window: the player's fight power and letter grade, two tabs and a scrolling
 * list of StrongerMenu entries drawn with six reused Item_BeStrong rows. Show loads the
 * level-based detail data and grades the fight power. It then opens the tab stored in the static
 * wantShowUI, which SetGoWayInfo sets from outside, or the Stronger tab by default. ShowByType
 * fetches the entries for a tab and ShowUIListData lays out the rows; with more than six entries
 * UIMyWrapContent recycles rows while scrolling and OnInitializeItem refills each one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 变强界面
/// </summary>
public class UIBeStrong : UIWindow
{
	private const int MaxItemNum = 6;

	private bool bInit = false;

	private UILabel labFP;
	private UISprite sprScore;
	private Transform tranCheck;

	/// <summary>
	/// Tab to open on the next Show; it is cleared after use and on Hide.
	/// </summary>
	public static UIStrongerType wantShowUI = UIStrongerType.NULL;
	public UIStrongerType CurUIType = UIStrongerType.NULL;
	private StrongDetailInfo mySD;


	private List<StrongerMenu> showList = new List<StrongerMenu>();
	private UIScrollView panelView;
	private UIMyWrapContent myWrap;
	private Item_BeStrong[] items = new Item_BeStrong[MaxItemNum];
	private SpringPanel springP;
	private void  InitComponent()
	{
		if (bInit)
			return;

		bInit = true;
		tranCheck = transform.FindChild("Toggles/Check");
		labFP = transform.FindChild("Lab_FP").GetComponent<UILabel>();
		sprScore = transform.FindChild("SprScore").GetComponent<UISprite>();
		panelView = transform.FindChild("PanelView").GetComponent<UIScrollView>();
		myWrap = panelView.GetComponent<UIMyWrapContent>();
		myWrap.InitThis();
		myWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		springP = panelView.GetComponent<SpringPanel>();

		for (int i = 0; i < MaxItemNum; i++)
		{
			items[i] = panelView.transform.FindChild("Item_Strong_" + (i + 1)).GetComponent<Item_BeStrong>();
		}
	}

	public override void Show()
	{
		base.Show();
		InitComponent();
		// Reset so the ShowByType call below always reloads, even for the tab shown last time.
		CurUIType = UIStrongerType.NULL;
		mySD = UnitySingleton<DataManager>.Instance.GetStrongerDetailByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel);
		SetFightPowerInfo();
		if (wantShowUI != UIStrongerType.NULL)
		{
			ShowByType(wantShowUI);
			wantShowUI = UIStrongerType.NULL;
		}
		else
		{
			ShowByType(UIStrongerType.Stronger);
		}
	}

	/// <summary>
	/// 显示战斗力散点
	/// </summary>
	private void SetFightPowerInfo()
	{
		int fp = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue;
		labFP.text = fp.ToString();

		// Thresholds are tested from highest down and the first one reached wins; e.g. fp equal to
		// ScoreS but below ScoreSS gets the S sprite.
		if(fp >= mySD.ScoreSSS)
		{
			sprScore.spriteName = "jiesuan_sss";
		}
		else if(fp >= mySD.ScoreSS)
		{
			sprScore.spriteName = "jiesuan_ss";
		}
		else if (fp >= mySD.ScoreS)
		{
			sprScore.spriteName = "jiesuan_s";
		}
		else if (fp >= mySD.ScoreA)
		{
			sprScore.spriteName = "jiesuan_a";
		}
		else if (fp >= mySD.ScoreB)
		{
			sprScore.spriteName = "jiesuan_b";
		}
		else if (fp >= mySD.ScoreC)
		{
			sprScore.spriteName = "jiesuan_c";
		}
		else 
		{
			sprScore.spriteName = "jiesuan_d";
		}
		// The sprite is set to its native size, then made a square of 48% of that width, rounded
		// up.
		sprScore.MakePixelPerfect();
		sprScore.SetDimensions(Mathf.CeilToInt(sprScore.width * 0.48f), Mathf.CeilToInt(sprScore.width * 0.48f));
	}

	public override void Hide()
	{
		wantShowUI = UIStrongerType.NULL;
		base.Hide();
	}

	public void _OnClick(string btnName)
	{
		switch (btnName)
		{
		case "Togglestrong":
			ShowByType(UIStrongerType.Stronger);
			break;
		case "ToggleMaterial":
			ShowByType(UIStrongerType.Material);
			break;

		}
	}

	internal static void SetGoWayInfo(GoWayInfo gwInfo)
	{
		wantShowUI = (UIStrongerType)gwInfo.SpecialType;
	}

	#region 私有方法
	/// <summary>
	/// 显示指定类型界面
	/// </summary>
	private void ShowByType(UIStrongerType st)
	{
		if (CurUIType == st)
			return;

		CurUIType = st;
		showList.Clear();
		// Moves the check marker 80 units down for each step of the tab's enum value past 1.
		tranCheck.localPosition = new Vector3(0,(-80*((int)CurUIType-1)));
		// Any type other than the two tabs leaves showList empty.
		switch (st)
		{
		case UIStrongerType.Stronger://变强
			showList = UnitySingleton<DataManager>.Instance.getStrongMenueByType(1);

			break;
		case UIStrongerType.Material://材料
			showList = UnitySingleton<DataManager>.Instance.getStrongMenueByType(2);
			break;

		}
		ShowUIListData();
	}
	/// <summary>
	/// 根据显示界面 显示数据
	/// </summary>
	private void ShowUIListData()
	{
		// With more entries than rows, the wrap index range runs from 1-Count up to 0 because
		// realIndex goes negative moving down; e.g. 10 entries give minIndex -9.
		if (showList.Count > MaxItemNum)
		{
			myWrap.maxIndex = 0;
			myWrap.minIndex = 1-showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].gameObject.SetActive(true);
				items[i].SetData(showList[i], mySD.GetStrongTarget(showList[i].StrongType));
				items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
			}
			panelView.ResetPosition();
		}
		else
		{
			myWrap.minIndex = 1 - showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
				// Rows past the last entry are hidden.
				if (i >= showList.Count)
				{
					items[i].Hide();
				}
				else
				{
					items[i].SetData(showList[i], mySD.GetStrongTarget(showList[i].StrongType));
				}
			}
			panelView.ResetPosition();
		}
	}


	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Refilling is only needed when the list overflows the six rows and the components have
		// been found.
		if (showList.Count < MaxItemNum+1 || !bInit)
			return;

		if (go.name.StartsWith("Item_Strong_"))
		{
			int id = 0;
			// The row number comes from the object name, so Item_Strong_3 maps to items[2].
			int.TryParse(go.name.Replace("Item_Strong_", string.Empty), out id);
			// A positive realIndex lies above the first entry, so that row is hidden.
			if (realIndex > 0)
			{
				items[id - 1].gameObject.SetActive(false);
				return;
			}

			// E.g. realIndex -7 maps to showList[7]; an index past the end of the list leaves the
			// row as it was.
			int ri = Mathf.Abs(realIndex);
			if(showList.Count > ri)
				items[id - 1].SetData(showList[ri], mySD.GetStrongTarget(showList[ri].StrongType));
		}
	}
	#endregion
}
