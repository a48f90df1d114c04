/*
 * Extends NGUI's UIWrapContent so that its owner can run base setup on demand and redraw every
 * child on request, not only on scrolling.
 */
using UnityEngine;
/// <summary>
/// 今日传奇  UI 定制组件
/// </summary>
public class UIMyWrapContent : UIWrapContent
{
    protected override void Start()
    {
        // Overrides Start without calling base.Start, so the base setup runs only through
        // InitThis.
        SortBasedOnScrollMovement();
        if (mScroll != null)
            mScroll.GetComponent<UIPanel>().onClipMove = new UIPanel.OnClippingMoved(this.OnMove);
        mFirstTime = false;
    }
    public void WrapContentForce()
    {
        // mFirstTime is true only during this one WrapContent call.
        mFirstTime = true;
        WrapContent();
        mFirstTime = false;
    }
    public void InitThis()
    {
        base.Start();
    }
    public void MyUpdate()
    {
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];
            UpdateItem(t, i);
        }
    }
}
