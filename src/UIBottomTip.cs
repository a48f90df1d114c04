/*
 * Shows and hides a bottom tip label, remembering whether the current tip was marked as guidance
 * so that HideTip(true) hides only such tips.
 */
using UnityEngine;

public class UIBottomTip : UIWindow 
{
    bool guide;
	public override void  Show()
	{
        base.Show();
	}

    /// <summary>
    /// A string ID of 0 hides the window instead; this overload defaults bGuide to true, while the
    /// string overload defaults it to false.
    /// </summary>
    public void ShowTip(int stringid, bool bGuide = true)
    {
        guide = bGuide;
        if (stringid != 0)
        {
            transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(stringid);
            Show();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// With hideguide set, only a tip marked as guidance is hidden; otherwise the window is always
    /// hidden.
    /// </summary>
    public void HideTip(bool hideguide = false)
    {
        if (hideguide)
        {
            if (guide)
                Hide();
        }
        else
            Hide();
    }

    /// <summary>
    /// Null or empty text hides the window instead.
    /// </summary>
    public void ShowTip(string str, bool bGuide = false)
    {
        guide = bGuide;
        if (!string.IsNullOrEmpty(str) )
        {
            transform.FindChild("Label").GetComponent<UILabel>().text = str;
            Show();
        }
        else
        {
            Hide();
        }
    }
}
