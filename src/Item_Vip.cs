/*
 * Puts the given description into the Lab_des child label and activates the object; Hide only
 * deactivates it.
 */
using UnityEngine;

public class Item_Vip : MonoBehaviour
{
    //==============主要函数==========
    public void Show(string desc)
    {
        transform.FindChild("Lab_des").GetComponent<UILabel>().text = desc;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
