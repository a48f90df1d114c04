/*
 * Recycles a vertical list of child items as a scroll panel moves, overriding NGUI's
 * UIWrapContent.WrapContent and working on the y axis only. A child that drifts more than half the
 * list's span from the panel center jumps by the full span to the other side, but only if its new
 * index lies within minIndex to maxIndex. When a child is blocked at either end, the scroll view
 * is told to keep content within the panel. InitThis makes the base Start callable so the owner
 * can set up the list when it needs to.
 */
using UnityEngine;
/// <summary>
/// 滚动条修正
/// </summary>
public class UITousandTowerMove : UIWrapContent
{

    public void InitThis()
    {
        Start();
    }

    public override void WrapContent()
    {
        // Half the total height of all children. For example, 8 children of size 100 give 400, so
        // a child moves once it is more than 400 below or above the center, and it moves by 800.
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3[] corners = mPanel.worldCorners;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            // Panel corners are converted to this object's local space so they can be compared
            // with child local positions.
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        
        bool allWithinRange = true;
        float ext2 = extents * 2f;
        float min = corners[0].y - itemSize;
        float max = corners[2].y + itemSize;

        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];
            float distance = t.localPosition.y - center.y;

            if (distance < -extents)
            {
                Vector3 pos = t.localPosition;
                pos.y += ext2;
                distance = pos.y - center.y;
                // The index is the new y in item units. A child at -500 with the center at 0 moves
                // to 300, which is index 3.
                int realIndex = Mathf.RoundToInt(pos.y / itemSize);

                // Equal minIndex and maxIndex mean no limit. Otherwise, a child whose new index
                // falls outside the range stays where it is, is refreshed, and the range end is
                // flagged.
                if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                {
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
                else
                {
                    if (realIndex < minIndex)
                    {
                        realIndex = imax;
                        UpdateItem(t, i);
                        allWithinRange = false;
                    }
                    else if (realIndex > maxIndex)
                    {
                        realIndex -= imax;
                        UpdateItem(t, i);
                        allWithinRange = false;
                    }
                    else
                        allWithinRange = false;
                }
            }
            else if (distance > extents)
            {
                // Same as the case above, for a child too far above the center.
                Vector3 pos = t.localPosition;
                pos.y -= ext2;
                distance = pos.y - center.y;
                int realIndex = Mathf.RoundToInt(pos.y / itemSize);

                if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                {
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
                else
                {
                    if (realIndex < minIndex)
                    {
                        realIndex = imax;
                        UpdateItem(t, i);
                        allWithinRange = false;
                    }
                    else if (realIndex > maxIndex)
                    {
                        realIndex -= imax;
                        UpdateItem(t, i);
                        allWithinRange = false;
                    }
                    else
                        allWithinRange = false;
                }
            }
            else UpdateItem(t, i);

            if (cullContent)
            {
                // Converts the distance into panel terms using the clip offset and this object's
                // position. The child then stays visible only while it is within one item of the
                // panel's bottom and top edges.
                distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                bool vis = (distance > min && distance < max);

                // A child that is currently pressed keeps its active state.
                if (!UICamera.IsPressed(t.gameObject))
                {
                    NGUITools.SetActive(t.gameObject, vis, false);
                }
            }
        }

        // restrictWithinPanel is turned on when any child hit an index limit, so the scroll view
        // holds the content at the list ends.
        mScroll.restrictWithinPanel = !allWithinRange;
    }
}
