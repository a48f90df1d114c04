/// <summary>
/// Minimal window contract: a window can be shown and hidden.
/// </summary>
public interface IUIWindow
{
    void Hide();
    void Show();
}
