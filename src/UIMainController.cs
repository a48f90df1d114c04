/*
 * Declares quest tracking item, left panel, quest track and main controller classes; the item's
 * check, init and destroy methods take arguments but do nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class Item_QuestTrack : UIController
{
    public void SetCheck(bool bchek)
    {
    }
    public void Init(string qName)
    {
    }
    public void Init(string tip, bool bcheck, GoodsData data)
    {
    }
    public void DestroyMe()
    {
    }
}
public class UILeft : UIWindow
{
}
public class UIQuestTrack : UIWindow
{
}
public class UIMainController : UIController
{
}
