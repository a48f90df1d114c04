/*
 * Turns a horizontal swipe into a page change. Drag deltas are summed, and on release a total
 * above 10 sets UISKillInfo.PageType to 1, while a total below -10 sets it to 2.
 */
using UnityEngine;

public class Item_SkillDrag : MonoBehaviour
{
    private float DragX = 0;
    private bool IsDrag = false;
    private bool canMove = true;

    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }
    public void OnDrag(Vector2 detail)
    {

        if (canMove)
        {
            DragX += detail.x;
        }
    }
    void OnPress(bool isPressed)//按下抬起时触发一次
    {
        if (!isPressed && IsDrag)
        {
            IsDrag = false;

            if (DragX > 10)
            {
                PageChange(true);
            }

            if (DragX < -10)
            {
                PageChange(false);
            }

            // Cleared after each release so the next swipe starts from zero.
            DragX = 0;
        }
    }

    private void PageChange(bool bPageUp)
    {
        UISKillInfo.PageType = bPageUp ? 1 : 2;
    }
}
