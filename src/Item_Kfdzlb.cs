/*
 * A list-row UI component that binds its labels and two Item_Good slots by child name the first
 * time Show is called, then switches the row's GameObject on or off through Show and Hide.
 */
using UnityEngine;

public class Item_Kfdzlb : MonoBehaviour
{
    //=============================================================
    // 字段声明
    //=============================================================
    #region 字段
    bool bInit;
    /// <summary>
    /// Sized 2 to match the loop in Init that fills it from the ItemGoods1 and ItemGoods2 children.
    /// </summary>
    Item_Good[] item_Good = new Item_Good[2];
    UILabel labLv;
    UILabel labTime;
    UILabel labJGName;
    UILabel labJGNameTM;
    UILabel labFSName;
    UILabel labFSNameTM;
    UILabel labNull;
    #endregion

    //=============================================================
    // 方法
    //=============================================================
    #region 方法
    void Init()
    {
        // Show calls Init on every call, so this flag makes the child lookups run only once per
        // instance.
        if (bInit)
            return;

        bInit = true;

        // FindChild returns null for a missing child name, and calling GetComponent on that null
        // throws, so each listed child must exist under this transform.
        labLv = transform.FindChild("LabLv").GetComponent<UILabel>();
        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
        labJGName = transform.FindChild("LabJGName").GetComponent<UILabel>();
        labJGNameTM = transform.FindChild("LabJGNameTM").GetComponent<UILabel>();
        labFSName = transform.FindChild("LabFSName").GetComponent<UILabel>();
        labFSNameTM = transform.FindChild("LabFSNameTM").GetComponent<UILabel>();
        labNull = transform.FindChild("LabNull").GetComponent<UILabel>();

        for (int a = 0; a < 2; a++)
        {
            // The child names are 1-based: a = 0 binds ItemGoods1 and a = 1 binds ItemGoods2.
            item_Good[a] = transform.FindChild("ItemGoods" + (a + 1)).GetComponent<Item_Good>();
        }
    }

    public void Show(int Type)
    {
        // Init runs before activation so the label and slot references are bound by the time the
        // row becomes visible.
        Init();

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion

    //=============================================================
    // Unity函数
    //=============================================================
    #region Unity function
    void FixedUpdate()
    {
    }
    #endregion
}
