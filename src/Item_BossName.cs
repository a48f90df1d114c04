/*
 * A name tab that stores an activity ID and shows a localized string. ShowEmpty hides both the
 * object and its background, and the drag callbacks add up horizontal drag distance in DragX while
 * canMove is set.
 */
using UnityEngine;

public class Item_BossName : MonoBehaviour 
{
    UILabel labName;
    GameObject objBG;
    /// <summary>
    /// This stays -1 until SetData runs, and GetAcitveID returns it as it is.
    /// </summary>
    int myActiveID = -1;

    bool bInit = false;
    float DragX;

    bool IsDrag = false;

    bool canMove = true;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("_Label").GetComponent<UILabel>();
        objBG = transform.FindChild("Background").gameObject;
    }

    public int GetAcitveID()
    {
        return myActiveID;
    }

    public void SetData(int aID, int strID)
    {
        InitComponent();
        gameObject.SetActive(true);
        objBG.SetActive(true);
        myActiveID = aID;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(strID);
    }

    public void ShowEmpty()
    {
        InitComponent();
        gameObject.SetActive(false);
        objBG.SetActive(false);
        labName.text = string.Empty;
    }
    public void OnDragStart()
    {
        IsDrag = true;
        // Each new drag turns movement back on, so OnDrag starts adding to DragX again.
        canMove = true;
    }
    public void OnDrag(Vector2 detail)
    {       
        if (canMove)
        {
            DragX += detail.x;
        }
    }

    void OnPress(bool isPressed)
    {
    }
}
