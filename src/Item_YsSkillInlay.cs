/*
 * One rune socket of a skill. Show picks one of three looks. The lock icon shows when the player
 * does not have the skill or the socket's level requirement is unmet. The add icon shows when the
 * socket is open but empty. Otherwise the inserted rune shows through a child Item_Good. ShowLock
 * forces the locked look with its own tip. The stored position and skill info let SetRedTip mark a
 * socket whose rune can be upgraded or added, and let _OnClick either start the add flow or
 * explain the lock.
 */
using UnityEngine;

public class Item_YsSkillInlay : MonoBehaviour
{
    bool bInit = false;
    Item_Good item_Good;
    GameObject addIcon;
    GameObject lockIcon;
    GameObject objRed;
    bool bLock = false;
    bool bLockLv = false;
    int posLv = 0;
    /// <summary>
    /// Starts as an empty record, so SetRedTip can read its ID before any Show.
    /// </summary>
    PlayerYsSkillInfo tInfo = new PlayerYsSkillInfo();
    int currPos = 0;
	void Init()
    {
        if (bInit)
        { return; }
        bInit = true;
        item_Good = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        item_Good.Init(GoodsPosType.UIYsSkillBBPlayer);
        addIcon = transform.FindChild("AddIcon").gameObject;
        lockIcon = transform.FindChild("LockIcon").gameObject;
        objRed = transform.FindChild("RedTip").gameObject;
    }

    public void Show(int skillID,int pos)
    {
        Init();
        bLock = false;
        currPos = pos;
        tInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(skillID);
        // A SkillIndex of 0 means the player does not have this skill yet. The socket then shows
        // as level-locked, with a required level of 0.
        if (tInfo.SkillIndex == 0)
        {
            item_Good.gameObject.SetActive(false);
            addIcon.SetActive(false);
            lockIcon.SetActive(true);
            posLv = 0;
            bLockLv = true;
        }
        else
        {
            // Returns whether the socket at pos is still locked by level, and gives the required
            // level through posLv. The lock tip later formats posLv into its message.
            bLockLv = UnitySingleton<DataManager>.Instance.CheckYsPlayerLvbyHoleID(pos, out posLv);
            if (bLockLv)
            {
                item_Good.gameObject.SetActive(false);
                addIcon.SetActive(false);
                lockIcon.SetActive(true);
            }
            else
            {
                lockIcon.SetActive(false);
                PlayerYsRuneInfo runInfo = tInfo.GetRuneInfobyPos(pos);
                if (runInfo.RuneID == 0)
                {
                    item_Good.gameObject.SetActive(false);
                    addIcon.SetActive(true);
                }
                else
                {
                    item_Good.gameObject.SetActive(true);
                    item_Good.SetData(runInfo.GetThisGoodsData(), 0);
                    item_Good.SetYsFuShiGoodsData(runInfo.GetThisGoodsData());
                    addIcon.SetActive(false);
                }
            }
        }
        SetRedTip();
    }

    public void ShowLock()
    {
        Init();
        // bLock tells this forced lock apart from a level lock, so a click shows a different tip.
        // Setting currPos to 0 also keeps SetRedTip from lighting the red dot.
        bLock = true;
        item_Good.gameObject.SetActive(false);
        addIcon.SetActive(false);
        lockIcon.SetActive(true);
        objRed.SetActive(false);
        posLv = 0;
        currPos = 0;
        tInfo = new PlayerYsSkillInfo();
    }

    public void SetRedTip()
    {
        Init();
        objRed.SetActive(false);
        // Positions are 1-based: socket 1 reads RuneList[0].
        if (currPos!=0 && tInfo.ID != 0)
        {
            objRed.SetActive(tInfo.RuneList[currPos - 1].CanUpOrAdd());
        }
    }
     public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "AddIcon":
                // Passes the clicked socket's position to UIYsSkill through shared static fields;
                // this item holds no reference to that view.
                UIYsSkill.bCheckShowType = 2;
                UIYsSkill.ShowCurrSkillPos = currPos;
                break;
            case "LockIcon":
                // A lock icon with neither flag set shows no tip.
                if (bLock)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532916));
                }
                else if(bLockLv)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(532917), posLv));
                }
               
                break;
        }
    }
}
