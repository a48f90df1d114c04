/*
 * One entry in the map's line list. SetData labels it with its index and highlights it when its
 * room id equals the region the player entered. A horizontal drag released past 5 units sets
 * UIMap.PageType to request the previous or next page.
 */
using UnityEngine;

public class Item_MapLine : MonoBehaviour
{
    public int nIndex;
    public int nRoomid;

    float DragY = 0;
    bool IsDrag;

    bool canMove = true;

    void _SetData(int index, int rID, bool bCheck)
    {
        gameObject.SetActive(true);
        nIndex = index;
        nRoomid = rID;
        transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100068), index);
        // frame_08 marks the line whose room matches the entered region, frame_07 any other.
        transform.FindChild("Background").GetComponent<UISprite>().spriteName = bCheck == false ? "frame_07" : "frame_08";
    }

    public void SetData(FLine fInfo)
    {
        _SetData(fInfo.nIndex, fInfo.nRoomid, fInfo.nRoomid == SceneManager.msgRgnenter.nRegionID);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    public void OnDrag(Vector2 detail) {
        if (canMove) {
            // Sums the horizontal part of each drag delta; canMove is set true on drag start and
            // never cleared here, so every drag counts.
            DragY += detail.x;
        }
    }

    void OnPress(bool isPressed)
    {
        //拖动界面翻页
        if (!isPressed && IsDrag)
        {
            IsDrag = false;

            // A total over 5 requests the next page (PageType 2) and under -5 the previous one
            // (PageType 1); anything between is ignored. DragY resets either way so drags don't
            // add up across releases.
            if (DragY > 5)
            {
                PageChange(false);
            }
            else if (DragY < -5)
            {
                PageChange(true);
            }
            DragY = 0;
        }
    }

    void PageChange(bool bPageUp)
    {
        if (bPageUp)//上一页
        {
            UIMap.PageType = 1;
        }
        else//下一页
        {
            UIMap.PageType = 2;
        }
    }
}
