/*
 * Base for list cells: empty virtual SetData overloads plus a selection hook that subclasses
 * override.
 */
using UnityEngine;

public class UISw_Item_Base : MonoBehaviour
{
    public int value = 0;
    public virtual void SetData(int value,int index,ShengWuType info) { }
    public virtual void SetData(int value, int index, ShengWuInfo info) { }
    public virtual void SelectThis() { }
}
