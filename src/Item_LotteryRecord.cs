/*
 * Draws one lottery record row, a green timestamp plus a quality-coloured item name and count, or
 * a blank row, and turns a horizontal swipe on the row into a page change in UILotteryRecord.
 */
using System;
using UnityEngine;

public class Item_LotteryRecord : MonoBehaviour
{
    /// <summary>
    /// Horizontal drag accumulated since the last release; cleared on every release that follows a
    /// drag.
    /// </summary>
    private float DragX = 0;
    private bool IsDrag = false;
    private bool canMove = true;

    public void ShowData(LotteryRecord record)
    {
        string strname = string.Empty;
        // lottime goes through Helper.GetUTCTime and is printed as year-month-day and time.
        DateTime dt = Helper.GetUTCTime(record.lottime);
        string strTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
        strname += UnitySingleton<DataManager>.Instance.GetString(150436);
        strname += MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(record.nameindex)
                    + "*" + record.count, (EMyColor) record.qualityid);
        transform.FindChild("LabelTime").GetComponent<UILabel>().text = MyColor.GetColor(strTime, EMyColor.Green);
        transform.FindChild("LabelTip").GetComponent<UILabel>().text = strname;
        transform.FindChild("bg").gameObject.SetActive(true);
    }

    public void ShowEmpty()
    {
        transform.FindChild("LabelTime").GetComponent<UILabel>().text = string.Empty;
        transform.FindChild("LabelTip").GetComponent<UILabel>().text = string.Empty;
        transform.FindChild("bg").gameObject.SetActive(false);
    }

    /// <summary>
    /// 页面滑动处理
    /// </summary>
    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    public void OnDrag(Vector2 detail)
    {
        if (canMove == false)
        {
            return;
        }

        DragX += detail.x;
    }

    /// <summary>
    /// On release after a drag, a net movement past 10 units changes the page: e.g. DragX 14 calls
    /// changePage(true), -12 calls changePage(false), and 6 calls neither before DragX is cleared.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            if (DragX > 10f)
                UILotteryRecord.changePage(true);
            if (DragX < -10f)
                UILotteryRecord.changePage(false);

            DragX = 0f;
        }
    }
}
