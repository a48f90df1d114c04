using UnityEngine;

/// <summary>
/// Cross-server battlefield, battle page. The handlers raise these flags for the open page to redraw: refresh
/// (buy count), bUpdataMatchInfo (match result), bUpdataMatchState (match begun or ended), RefreshTip (quest tip).
/// </summary>
public class UIKfbf_ZC : MonoBehaviour
{
    public static bool refresh = false;
    public static bool bUpdataMatchInfo = false;
    public static bool bUpdataMatchState = false;
    public static bool RefreshTip = false;

    /// <summary>
    /// Opens the page as its tab is chosen in UIKfzcSystem.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
