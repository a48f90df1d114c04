/*
 * Places and fills one icon entry from a CreateRS record: Show looks up the Icon sprite, copies
 * the record's name and tip ids, sets the sprite and moves the entry to the record's X.
 */
using UnityEngine;

public class Item_CRSk : MonoBehaviour
{
    bool bInit;
    UISprite sprIcon;
    public int DescID;
    public int nameDesc;

    public Item_CRSk()
    {
    }

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        sprIcon = transform.FindChild("Icon").GetComponent<UISprite>();
    }

    public void Hide()
    {
        DescID = 0;
        nameDesc = 0;
        gameObject.SetActive(false);
    }

    public void Show(CreateRS crs)
    {
        InitComponent();

        nameDesc = crs.NameDesc;
        DescID = crs.TipD;
        sprIcon.spriteName = crs.IconName;
        // Type 1 entries sit at Y 33 and every other type at Y -74, so type 2 gives (PosX, -74,
        // 0).
        int heigth = crs.type == 1 ? 33 : -74;
        transform.localPosition = new Vector3(crs.PosX, heigth, 0);
        gameObject.SetActive(true);
    }
}
