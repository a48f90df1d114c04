/*
 * Holds per-panel settings set on the component, with defaults: scale, position, layout, depth,
 * panel type, open mode and several flags and counts; it has no behaviour of its own.
 */
using UnityEngine;

public class UIData : MonoBehaviour
{
    public Vector3 Scale = Vector3.one;
    public Vector3 Position = Vector3.zero;

    //UILayout  面板显示位置
    public UILayout Layout = UILayout.center;

    public UIDeep uiDeep;
    // 面板深度
    public UIClassType uiType;

    //面板类型

    public UIOpenType openType = UIOpenType.InTheTop;

    public bool HideDelete = true;


    public string uiCurrencyType = string.Empty;
    public bool IsCommonUI = false;

    public bool HavePriceItem = false;

    public int KeyKodeBackNeedHide = 0;

    public int UIDeepNum = 1;
}
