/*
 * Runs the totem window, a tab strip that switches among four sub-panels, plus a red badge on the
 * equip tab. The static checks CheckTotemRed and CheckTotemCanUp recompute TotemEmptyRed and
 * TotemUpRed from the main player's eight rune slots and set refreshRed. The next FixedUpdate of
 * an open window consumes that flag and calls SetRed. Other code drives the window through static
 * fields as well: ShowTotemEQListType asks FixedUpdate to open or hide the rune list, and
 * specialType, set by SetGoWayInfo, picks the tab that Show opens once. Show must run before the
 * tab methods, because InitComponent fills the sub-panel fields there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITotem : UIWindow {
    private bool bInit = false;
    public static bool bRefreshDecomposeList = false;
    private static bool refreshRed = false;

    /// <summary>
    /// Request consumed by FixedUpdate: 1 opens the rune list as list type 1 and 2 hides it. Any
    /// positive value is reset to 0 once handled.
    /// </summary>
    public static int ShowTotemEQListType = 0;
    /// <summary>
    /// Tab to open on the next Show, cast straight to TotemUIType; 0 means the equip tab, and Show
    /// resets it to 0 after use.
    /// </summary>
    public static int specialType = 0;

    private UIMyTotem myTotem;
    private UITotemDecompose totemDecompose;
    private UITotemList totemList;
    private UITotemExchange UIToEx;
    private UItotemMake uiToMake;

    Transform tranCheck = null;
    /// <summary>
    /// Tab currently shown. It keeps its value across Hide and Show, so ShowRightByType compares
    /// against the last tab of the previous opening.
    /// </summary>
    TotemUIType CurShowUIType = TotemUIType.NULL;

    private GameObject objRed;

    public static bool TotemEmptyRed = false;
    public static bool TotemUpRed = false;

    public static bool TotemRed {
        get { return TotemEmptyRed || TotemUpRed;  }
    }

    public static void CheckAllRedTip()
    {
        CheckTotemRed();
        CheckTotemCanUp();

        refreshRed = true;
    }

    /// <summary>
    /// Sets TotemEmptyRed when some slot is empty and unlocked and the player has a rune whose
    /// property types do not overlap those of the equipped runes. The flag is cleared and
    /// refreshRed is set before the early returns, so a locked feature or a missing player still
    /// clears the badge.
    /// </summary>
    public static void CheckTotemRed()
    { 
        TotemEmptyRed = false;

        refreshRed = true;

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(41, false))
        {
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        bool bNeedCheck = false;

        // Property types of all equipped runes. A slot whose rune ID has no rune info adds nothing
        // here and is not counted as empty either.
        List<int> proTypeList = new List<int>();

        Dictionary<int, int> posInfo = mainPlayer.GetMyTotemPosInfo();
        for (int i = 1; i <= 8; ++i)
        {
            if (posInfo.ContainsKey(i) && posInfo[i] != 0)
            {
                MyTotemRuneInfo equipInfo = mainPlayer.GetRuneByID(posInfo[i]);
                if (equipInfo != null)
                {
                    List<PropertyBase> proList = UnitySingleton<DataManager>.Instance.GetRuneProListTypeByIndex(equipInfo.TotemRuneIndex);
                    for (int a = 0; a < proList.Count; ++a)
                    {
                        proTypeList.Add(proList[a].Type);
                    }
                }
            }
            else
            {
                // An empty slot counts only once its unlock level is reached; the limit is read
                // for slot i itself.
                if (UnitySingleton<DataManager>.Instance.GetRunePosLevelLimit(i) <= mainPlayer.m_ThousandOverLayer)
                {
                    bNeedCheck = true;
                }
            }
        }

        if (bNeedCheck)
        {
            // Reached only when an empty unlocked slot exists. A rune qualifies if it has at least
            // one property and none of its nonzero types is already in proTypeList. For example,
            // equipped types {2, 5} and a rune with {0, 3} set the flag, while {3, 5} does not.
            List<MyTotemRuneInfo> wantEquipTotemList = mainPlayer.GetPlayerRuneList(new List<int>());
            for (int i = 0; i < wantEquipTotemList.Count; ++i)
            {
                List<PropertyBase> proList = UnitySingleton<DataManager>.Instance.GetRuneProListTypeByIndex(wantEquipTotemList[i].TotemRuneIndex);
                if (proList.Count == 0)
                {
                    continue; 
                }

                bool bAdd = true;
                for (int a = 0; a < proList.Count; ++a)
                {
                    // Type 0 entries never block a candidate, so a rune whose properties are all
                    // type 0 still sets the flag.
                    if (proList[a].Type == 0)
                    {
                        continue;
                    }

                    if (proTypeList.Contains(proList[a].Type))
                    {
                        bAdd = false;
                        break;
                    }
                }

                if (bAdd)
                {
                    TotemEmptyRed = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Sets TotemUpRed when some equipped rune has a positive nextExp covered by the EML_RUNESS
    /// currency. For example, 500 currency against nextExp 300 sets it, while nextExp 0 never does.
    /// </summary>
    public static void CheckTotemCanUp()
    {
        TotemUpRed = false;
        refreshRed = true;

        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(41, false))
        {
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        uint runeExp = GameCurrency.GetCurrency(EMoneyList.EML_RUNESS);
        for (int i = 1; i <= 8; ++ i) 
        {
            int runeInstID = mainPlayer.GetEquipRuneByPos(i);
            if (runeInstID <= 0) continue;
            MyTotemRuneInfo myInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRuneByID(runeInstID);
            // A missing rune or level record returns from the method, leaving TotemUpRed false for
            // the slots not yet checked; a missing rune template only skips its slot.
            if (myInfo== null) return;

            TotemRuneInfo info = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(myInfo.TotemRuneIndex);
            if (info == null) continue;

            RuneLevelInfo levelInfo = info.GetRuneLevelInfo(myInfo.TotemRuneLevel);
            if (levelInfo == null) return;

            if (levelInfo.nextExp > 0 && runeExp >= levelInfo.nextExp)
            {
                TotemUpRed = true;
                return;
            }
        }
    }

	private void InitComponent()
	{
		if (bInit) 
        {
			return;
		}
		bInit = true;

        myTotem = transform.FindChild("UIMyTotemInfo").GetComponent<UIMyTotem>();
        tranCheck = transform.FindChild("TogglesTotem/check");
        totemList = transform.FindChild("TotemList").GetComponent<UITotemList>();
        totemDecompose = transform.FindChild("UIDecomposeTotem").GetComponent<UITotemDecompose>();
        UIToEx = transform.FindChild("UITotemEX").GetComponent<UITotemExchange>();
        objRed = transform.FindChild("TogglesTotem/Btn_TotemEQ/Icon_red").gameObject;
        uiToMake = transform.FindChild("UITotemMake").GetComponent<UItotemMake>();
	}

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_TotemEQ":
                ShowRightByType(TotemUIType.TotemEQ);
                break;
            case "Btn_TotemFJ":
                ShowRightByType(TotemUIType.TotemFJ);
                break;
            case "Btn_TotemGet":
                ShowRightByType(TotemUIType.TotenDH);
                break;
            // This tab has an extra gate. FunctionCanUse is called here with true as its second
            // argument, unlike the lock-icon check in Show, and a failed check leaves the current
            // tab in place.
            case "Btn_TotemRH":
                {
                    if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(92, true))
                    {
                        return;
                    }

                    ShowRightByType(TotemUIType.TotemRH);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Hides the current panel, records the new type and moves the tranCheck marker 90 units down
    /// per step; a type whose integer value is 3 sets y to -180. Choosing the tab already shown
    /// does nothing.
    /// </summary>
    public void ShowRightByType(TotemUIType rTYpe) 
    {
        if (rTYpe == CurShowUIType)
        {
            return;
        }

        HideCurUI();

        CurShowUIType = rTYpe;
        tranCheck.transform.localPosition =
            new Vector3(0, -90 * (int)(rTYpe - 1), 0);
        switch (CurShowUIType) 
        {
            case TotemUIType.TotemEQ:
                myTotem.Show();
                break;
            case TotemUIType.TotemFJ:
                totemDecompose.Show();
                break;
            case TotemUIType.TotenDH:
                UIToEx.Show();
                break;
            case TotemUIType.TotemRH:
                uiToMake.Show(0);
                break;
        }
    }

    void HideCurUI() 
    {
        switch (CurShowUIType)
        {
            // Leaving the equip tab also hides the rune list, which FixedUpdate or other code may
            // have opened beside it.
            case TotemUIType.TotemEQ:
                myTotem.Hide();
                totemList.Hide();
                break;
            case TotemUIType.TotemFJ:
                totemDecompose.Hide();
                break;
            case TotemUIType.TotenDH:
                UIToEx.Hide();
                break;
            case TotemUIType.TotemRH:
                uiToMake.Hide();
                break;
        }
    }

    /// <summary>
    /// Drains the static requests once per physics step, so the static checks and other windows
    /// need no reference to this instance.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshDecomposeList)
        {
            bRefreshDecomposeList = false;
        }
        if (refreshRed)
        {
            refreshRed = false;
            SetRed();
        }

        if (ShowTotemEQListType > 0)
        {
            if (ShowTotemEQListType == 1)
            {
                totemList.ShowRuneList(1, false);
            }
            else if (ShowTotemEQListType == 2)
            {
                totemList.Hide();
            }

            ShowTotemEQListType = 0;
        }
    }

    public void BackTotemInfo()
    {
        totemList.Hide();
        // Signals UIMyTotem through its static flag to refresh the selected slot once the list has
        // closed.
        UIMyTotem.RefreshSelectPos = true;
    }

    public override void Hide()
    {
        base.Hide();
	}

    void SetRed()
    {
        objRed.SetActive(TotemRed);
    }

	/// <summary>
	/// Order matters: InitComponent fills the fields used below, and CheckAllRedTip runs before
	/// SetRed so the badge shows fresh flags without waiting for FixedUpdate.
	/// </summary>
	public override void Show()
	{
		base.Show();
        InitComponent();

        transform.FindChild("TogglesTotem/Btn_TotemRH/ObjLock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(92, false));

        CheckAllRedTip();
        // Called directly because ShowRightByType returns early when CurShowUIType already equals
        // the requested tab.
        myTotem.Show();
        SetRed();

        if (specialType > 0)
        {
            ShowRightByType((TotemUIType)specialType);
            specialType = 0;
        }
        else
        {
            ShowRightByType(TotemUIType.TotemEQ);
        }
	}

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        specialType = gwInfo.SpecialType;
    }

}
