// Stand-in for the gree unity-webview plug-in (WebViewObject): keeps the page state, shows nothing.
using System;
using UnityEngine;

/// <summary>
/// An embedded browser view. No browser exists on this host: the object keeps the URL, margins and
/// visibility it is given and logs them; a load is reported to the error callback, if one was given.
/// </summary>
public class WebViewObject : MonoBehaviour
{
    Action<string> onMessage;
    Action<string> onError;
    Action<string> onLoaded;
    string userAgent;
    bool transparent;
    bool visible;
    string url;
    int left, top, right, bottom;

    public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> ld, bool enableWKWebView)
    {
        onMessage = cb;
        onError = err;
        onLoaded = ld;
        userAgent = ua;
        this.transparent = transparent;
        Debug.Log("[WebViewObject] init on " + name);
    }

    public void LoadURL(string url)
    {
        this.url = url;
        Debug.Log("[WebViewObject] load " + url + " (no browser on this host)");
        if (onError != null)
            onError("no web view on this host: " + url);
    }

    public void SetVisibility(bool v)
    {
        visible = v;
        Debug.Log("[WebViewObject] visible " + v + (url != null ? " (" + url + ")" : ""));
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }
}
