/// <summary>
/// 其他玩家坐骑信息
/// </summary>
public class UICheckMount : UIWindow
{
    /// <summary>
    /// Toggles the game object directly, without calling base Show or Hide.
    /// </summary>
    public override void Show()
    {
        gameObject.SetActive(true);
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
    }
}
