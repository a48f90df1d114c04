
/*
 * Controls the crystal towers in a battle scene. On first use it picks the tower count from the
 * current map resource ID, and attaches an Item_Crystal component to each scene object
 * "combine_sence/shenbei1" to "shenbeiN". Server status messages are routed to the matching tower
 * by their 1-based ID.
 */
using UnityEngine;

public class UIBattleMap : MonoBehaviour
{
    bool bInit = false;

    int MaxItemNum;

    Item_Crystal[] Crystal;

    void Init()
    {
        if (bInit == true)
        {
            return;
        }
        bInit = true;
        // Only map 4600 (5 towers) and map 4100 (3 towers) set a count. Any other map leaves it at
        // 0, giving an empty array.
        if (SceneManager.CurMapInfo.MapRouseID == 4600)
        {
            MaxItemNum = 5;
        }
        if (SceneManager.CurMapInfo.MapRouseID == 4100)
        {
            MaxItemNum = 3;
        }

        Crystal = new Item_Crystal[MaxItemNum];
        for (int i = 0; i < MaxItemNum; ++i)
        {
            Crystal[i] = GameObject.Find("combine_sence/shenbei" + (i + 1)).AddComponent<Item_Crystal>();
        }
    }
    //隐藏水晶塔 
    public void HideCrystal()
    {
        Init();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            Crystal[i].gameObject.SetActive(false);
        }
    }

    public void UpdateCrystal(MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS msg)
    {
        Init();

        // Server IDs are 1-based: id 1 updates Crystal[0]. An ID above the tower count throws.
        Crystal[msg.id - 1].Show(msg);
    }
}
