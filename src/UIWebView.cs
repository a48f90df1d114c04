/*
 * Shows a web page inside this window through a WebViewObject. Init runs once and sets it up with
 * a fixed user agent and a 70-unit bottom margin. Show opens and clears any URL queued in
 * WantOpenURL, and Hide clears the queue and hides the view.
 */
using UnityEngine;

public class UIWebView : UIWindow
{
	private WebViewObject webview;

	private bool bInit;

	/// <summary>
	/// Set by other code before the window is shown, and cleared once it has been opened or the
	/// window has been hidden.
	/// </summary>
	public static string WantOpenURL = string.Empty;

	public override void Show()
	{
		base.Show();
		// Init must run before Open, because Open silently does nothing while webview is still
		// null.
		Init();
		if (!string.IsNullOrEmpty(WantOpenURL))
		{
			Open(WantOpenURL);
			WantOpenURL = string.Empty;
		}
	}

	public override void Hide()
	{
		WantOpenURL = string.Empty;
		webview.SetVisibility(false);
		base.Hide();
	}

	public void Open(string URL)
	{
		if (webview != null)
		{
			webview.LoadURL(URL);
			webview.SetVisibility(true);
		}
	}

	private void Init()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		webview = base.transform.FindChild("WebObject").GetComponent<WebViewObject>();
		webview.Init(null, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, null, true);
		webview.SetMargins(0, 0, 70, 0);
		webview.SetVisibility(false);
	}
}
