using UnityEngine;

/// <summary>
/// 游戏程序入口
/// </summary>
public class GameApp : UnitySingleton<GameApp>, IManager
{
    public bool Init()
    {
        // The rest of the first scene: the UI root with the logo window, and App, which sets the game going.
        GameObject root = Instantiate(Resources.Load("_UIRoot")) as GameObject;
        root.name = "_UIRoot";
        GameObject logo = Instantiate(Resources.Load("UIStart")) as GameObject;
        logo.name = "UIStart";
        logo.transform.parent = root.transform;
        gameObject.AddComponent<App>();
        return true;
    }
}
