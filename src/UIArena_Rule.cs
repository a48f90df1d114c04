/*
 * Arena rule panel component with Show and _OnClick entry points whose bodies take no action.
 */
using UnityEngine;

public class UIArena_Rule : MonoBehaviour {
    public UIArena_Rule() { }

    public void Show(int type,int rank)
    {
    }
    public void _OnClick(string name)
    {
    }
}
