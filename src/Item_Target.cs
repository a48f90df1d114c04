/*
 * Renders one daily target row. It looks up the target's static definition to pick a background
 * sprite and build a description from a format string. The row then shows progress as a slider and
 * as "current/target" text, and picks one status widget from the row's status code. A plain click
 * records the row's index in a static on UIViiTarget. A named click on the go button follows the
 * target's go-to action and closes the welfare window.
 */
using UnityEngine;

public class Item_Target : MonoBehaviour
{
	private UISprite targetBG;

	private UILabel lab_TargetDes;

	private UISlider target_Slider;

	private UILabel reduced_value;

	private GameObject reach;

	private GameObject receive;

	private GameObject btn_Go;

	private GameObject sprRedTip;

	private TargetInfo thisInfo;

	/// <summary>
	/// Public so that other code can read which target type and list position this row currently
	/// shows.
	/// </summary>
	public int enumID;

	public int itemIndex;

	private bool binit;

	private void Init()
	{
		if (!binit)
		{
			binit = true;
			targetBG = base.transform.FindChild("targetBG").GetComponent<UISprite>();
			lab_TargetDes = base.transform.FindChild("lab_TargetDes").GetComponent<UILabel>();
			target_Slider = base.transform.FindChild("target_Slider").GetComponent<UISlider>();
			reduced_value = target_Slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
			reach = base.transform.FindChild("reach").gameObject;
			receive = base.transform.FindChild("receive").gameObject;
			btn_Go = base.transform.FindChild("Btn_Go").gameObject;
			sprRedTip = base.transform.FindChild("sprRedTip").gameObject;
		}
	}

	public void ShowTargetInfo(TodayTarget info, int nUnlockDay, int realINdex)
	{
		enumID = info.nTargetType;
		base.gameObject.SetActive(true);
		// Index and visibility are set before Init and before the null check, so the row is shown
		// even when no data follows.
		itemIndex = realINdex;
		Init();
		if (info == null)
		{
			return;
		}
		thisInfo = UnitySingleton<DataManager>.Instance.GetTargetInfo(info.nTargetType);
		if (thisInfo != null)
		{
			string @string = UnitySingleton<DataManager>.Instance.GetString(thisInfo.TargetDesID);
			targetBG.spriteName = thisInfo.TargetImageName;
			// DesNum gives the number of format arguments. With two arguments, DesSpecial chooses
			// whether the second one is the raw parameter (1) or its description looked up through
			// GetIndexDesc (0).
			if (thisInfo.DesNum == 1)
			{
				lab_TargetDes.text = string.Format(@string, info.nTargetVal);
			}
			else if (thisInfo.DesNum == 2 && thisInfo.DesSpecial == 0)
			{
				lab_TargetDes.text = string.Format(@string, info.nTargetVal, thisInfo.GetIndexDesc(info.nTargetPara));
			}
			else if (thisInfo.DesNum == 2 && thisInfo.DesSpecial == 1)
			{
				lab_TargetDes.text = string.Format(@string, info.nTargetVal, info.nTargetPara);
			}
			// The red tip only appears when the unlock day is 10 or lower and the status is 0.
			if (nUnlockDay <= 10)
			{
				sprRedTip.SetActive(info.nStatus == 0);
			}
			else
			{
				sprRedTip.SetActive(false);
			}
			// Status 0 shows reach, 1 shows receive and -1 shows the go button. Any other value
			// hides all three.
			reach.SetActive(info.nStatus == 0);
			receive.SetActive(info.nStatus == 1);
			btn_Go.SetActive(info.nStatus == -1);
			// The cast forces float division. For example, 3 of 10 gives a slider value of 0.3
			// rather than the 0 that integer division would give.
			target_Slider.value = info.nCurVal / (float)info.nTargetVal;
			reduced_value.text = info.nCurVal + "/" + info.nTargetVal;
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void OnClick()
	{
		UIViiTarget.NowTargetNum = itemIndex;
	}

	public void _OnClick(string name)
	{
		// The welfare window closes only when the go action reports success by returning true.
		if (name == "Btn_Go" && thisInfo.goInfo != null && thisInfo.goInfo.GoWay(0))
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIWelfare);
		}
	}
}
