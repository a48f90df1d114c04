/*
 * Exposes the inherited shared instance, cast to UI_BattleOver, as MANAGER.
 */
using UnityEngine;

public class UI_BattleOver : GameUI
{
    public static UI_BattleOver MANAGER
    {
        get
        {
            return (UI_BattleOver)UI_BattleOver.instance;
        }
    }
}
