/*
 * Labels a group button that covers a block of ten server ids. SetData finds the child label once,
 * names the object with a two-digit id and writes the range text.
 */
using UnityEngine;

public class Item_MaxServer : MonoBehaviour
{
    bool bInit;
    UILabel labname;

    public Item_MaxServer()
    {
    }

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        labname = transform.FindChild("Label").GetComponent<UILabel>();
    }

    public void SetData(int id)
    {
        Init();
        gameObject.name = "MaxServer" + Helper.IntToString(id, 2);

        // Each group spans ten ids, so id 1 shows 1-10 and id 3 shows 21-30.
        labname.text = UnitySingleton<DataManager>.Instance.GetString(150003) + ((id - 1) * 10 + 1).ToString() + "-" + (id * 10).ToString();
        transform.FindChild("check").GetComponent<UISprite>().alpha = 0;
        Show();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
