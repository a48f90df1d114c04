/*
 * A sub-panel that is shown and hidden only by activating its GameObject; Init sets its flag and
 * caches nothing, and _OnClick takes button names without acting on them.
 */
using UnityEngine;

public class UIMoyinTZ : MonoBehaviour
{
    bool bInit = false;

    private void Init()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;
    }

    public void Show()
    {
        Init();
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
