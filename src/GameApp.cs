using UnityEngine;

/// <summary>
/// 游戏程序入口
/// </summary>
public class GameApp : UnitySingleton<GameApp>, IManager
{
    public bool Init()
    {
        return true;
    }
}
