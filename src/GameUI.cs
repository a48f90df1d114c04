using UnityEngine;

/// <summary>
/// Base of screens reached through a shared static instance (UI_BattleOver.MANAGER casts it): the
/// last one created.
/// </summary>
public class GameUI : MonoBehaviour
{
    protected static GameUI instance;

    protected virtual void Awake()
    {
        instance = this;
    }
}
