/*
 * Fills one friend row with the friend's name and level and shows or hides it. Child widgets are
 * looked up once and cached before any data is written.
 */
using UnityEngine;

public class Item_Present : MonoBehaviour
{
    private bool bInit = false;

    private UITexture headTex;

    private UISprite headSpr;

    private UILabel nameLab;

    private UILabel lvlLab;

    private GameObject btnObj;

    /// <summary>
    /// Looks up child widgets by fixed child names only once. bInit makes later calls return early,
    /// so InitData and Show can each call it in any order.
    /// </summary>
    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        headTex = transform.FindChild("headicon").GetComponent<UITexture>();
        headSpr = transform.FindChild("sprHead").GetComponent<UISprite>();
        nameLab = transform.FindChild("NameLabel").GetComponent<UILabel>();
        lvlLab = transform.FindChild("LvlLabel").GetComponent<UILabel>();
        btnObj = transform.FindChild("btn_Present").gameObject;
    }

    public void InitData(FriendInfo info)
    {
        InitCompent();
        nameLab.text = info.szName;
        // The level is shown with a prefix, e.g. level 30 shows as "LV.30".
        lvlLab.text = "LV." + info.level;
        // The row and its button take the friend id as a name suffix, e.g. id 42 gives
        // "Item_Present42" and "btn_Present42".
        gameObject.name = "Item_Present" + info.id;
        btnObj.name = "btn_Present" + info.id;
    }

    public void Show()
    {
        InitCompent();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
