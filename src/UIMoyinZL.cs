/*
 * A sub-panel that resets its scrolling "Panel" child to a fixed start position each time it is
 * shown, and is only deactivated on Hide. Init caches the panel's UIPanel, SpringPanel and
 * UIScrollView once, before either method touches them.
 */
using UnityEngine;

public class UIMoyinZL : MonoBehaviour
{
    bool bInit = false;
    UIPanel uiPanel;
    SpringPanel springP;
    UIScrollView panelView;

    private void Init()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;
        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
    }

    public void Show()
    {
        Init();
        // The spring is disabled before the panel is placed, so that leftover spring motion cannot
        // drag it off the reset position.
        springP.enabled = false;
        uiPanel.transform.localPosition = new Vector3(-213, 166, 0);
        uiPanel.clipOffset = Vector2.zero;
        panelView.ResetPosition();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 非窗口模式隐藏界面
    /// </summary>
    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 按钮点击方法回调
    /// </summary>
    /// <param name="btnName">按钮名-点击事件触发后占位符会替换为按钮名称</param>
    public void _OnClick(string btnName)
    {

    }
}
