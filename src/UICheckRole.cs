/*
 * Drives the character-select screen. Show fills three role slots from LoginInfo.UserList and
 * preselects the last-played character, or slot 1 if none matches. CheckRole turns a 1-based slot
 * number into either a preview of that character or the create-role screen. SetRoleInfo rebuilds
 * the PlayerManager main player and the login pet from a SelectUserInfo, and stores its CharID in
 * the static curSelectID. EnterGame and the _enterGame coroutine later send that ID to the game
 * server. Slot numbers match the RoleN child names that _OnClick parses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICheckRole : MonoBehaviour
{
    /// <summary>
    /// Always three slots: every loop assumes length 3, and Init fills them from the children Role1
    /// to Role3.
    /// </summary>
    Item_RoleInfo[] role = new Item_RoleInfo[3];
    private UILabel labName;
    /// <summary>
    /// Static, so the chosen CharID outlives this component; EnterGame matches it against UserList
    /// and _enterGame sends it to the server.
    /// </summary>
    public static uint curSelectID;

    bool bInit = false;
    /// <summary>
    /// Guarded by bInit, so the FindChild lookups run only on the first Show; Show calls it before
    /// touching labName or role.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            role[i] = transform.FindChild("RoleList/Role" + (i + 1).ToString()).GetComponent<Item_RoleInfo>();
        }
    }
    public void Show()
    {
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UILoginQueue))
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UILoginQueue);
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIReName))
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIReName);

        Init();

        for (int i = 0; i < 3; i++)
        {
            // Slots beyond the per-account limit OneAccPlayerNum are hidden; a limit of 2, for
            // example, hides Role3 even though the loop below still fills it.
            role[i].gameObject.SetActive(i < DataManager.AppConfig.OneAccPlayerNum);
        }

        gameObject.SetActive(true);
        labName.text = string.Empty;

        RemberLastLogin lastInfo = LoginInfo.GetLastZone(LoginInfo.Accid.ToString());

        bool isFindLastRole = false;
        // Every toggle is cleared first, then filled slots get data and empty ones get null. A
        // slot whose CharID matches the role remembered for this account is toggled on and
        // previewed through CheckRole with its 1-based index.
        for (int i = 0; i < 3; i++)
        {
            role[i].GetComponent<UIToggle>().Set(false);
            if (LoginInfo.UserList.Count > i)
            {
                role[i].SetData(LoginInfo.UserList[i]);

                if (lastInfo != null)
                {
                    if (LoginInfo.UserList[i].CharID == lastInfo.roleid)
                    {
                        isFindLastRole = true;
                        role[i].GetComponent<UIToggle>().Set(true);

                        CheckRole(i + 1);
                    }
                }
            }
            else
                role[i].SetData(null);
        }

        // Fallback when the remembered role is absent: slot 1 is selected, and CheckRole turns
        // that into the create-role screen if UserList is empty.
        if (!isFindLastRole)
        {
            role[0].GetComponent<UIToggle>().Set(true);

            CheckRole(1);
        }
        lastInfo = null;
    }
    public void Hide(bool forceHide = false)
    {
        if (forceHide)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                UnitySingleton<PlayerManager>.Instance.ClearMain();
            UnitySingleton<PetManager>.Instance.ClearLoginPet();
        }



        gameObject.SetActive(false);
    }
    public void SetRoleInfo(SelectUserInfo info)
    {
        // The existing main player is cleared only when a different character is picked, so
        // reselecting the same one keeps it.
        if (info.CharID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            UnitySingleton<PlayerManager>.Instance.ClearMain();
        }
        Global.MainCreateType = CreateType.ChoosePlayer;
        labName.text = info.CharName;

        PlayerManager.CurUserInfo = info;

        UnitySingleton<PlayerManager>.Instance.MainPlayerID = info.CharID;
        // The fields below are written to MainPlayer after CreatePlayer, and CreateModel runs
        // last, so the model is built from the gender, occupation, equipment and three fashion
        // slots set here; new_fashion must hold at least three entries.
        UnitySingleton<PlayerManager>.Instance.CreatePlayer(info.CharID, 180);

        UnitySingleton<PlayerManager>.Instance.MainPlayer.EquipQuick = info.CharEquip;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.byGender = info.Gender;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation = info.Occupation;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.byHead = info.nHead;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFashionWear(EFashionPos.Clothes, info.new_fashion[0]);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFashionWear(EFashionPos.Weapon, info.new_fashion[1]);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFashionWear(EFashionPos.Head, info.new_fashion[2]);

        UnitySingleton<PlayerManager>.Instance.MainPlayer.byStature = info.nStature;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.byConstellation = info.nConstellation;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.Hp = 1;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.creatTime = info.Createtime;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.CreateModel();

        UnitySingleton<PetManager>.Instance.CreatePetModelLogin(9999, info.petModel, info.petScale);

        // The rotate control is pointed at the new model, so dragging spins the freshly created
        // character.
        transform.FindChild("xuanzhuan").GetComponent<SpinWithMouse>().target = UnitySingleton<PlayerManager>.Instance.MainPlayer.transform;
        curSelectID = info.CharID;



        // After curSelectID changes, the name on every slot is refreshed.
        for (int i = 0; i < 3; i++)
        {
            role[i].UpdateName();
        }

    }
    /// <summary>
    /// id is 1-based, so id 2 reads UserList[1]. Any id past the list count, such as a click on an
    /// empty slot, clears the preview player unless its ID is 8888, clears the login pet and opens
    /// role creation.
    /// </summary>
    public void CheckRole(int id)
    {
        if (id <= LoginInfo.UserList.Count)
        {
            SelectUserInfo info = LoginInfo.UserList[id - 1];
            SetRoleInfo(info);
        }
        else
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayerID != 8888)
            {
                UnitySingleton<PlayerManager>.Instance.ClearMain();
            }

            UnitySingleton<PetManager>.Instance.ClearLoginPet();

            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowCreateRole();
        }
    }
    /// <summary>
    /// Ids past the list count do nothing; otherwise the chosen CharID and name are handed to the
    /// DelPlayer child through its static fields before Show.
    /// </summary>
    public void DeleteRole(int id)
    {
        if (id <= LoginInfo.UserList.Count)
        {
            UIDelPlayer.playerID = LoginInfo.UserList[id - 1].CharID;
            UIDelPlayer.playerName = LoginInfo.UserList[id - 1].CharName;
            transform.FindChild("DelPlayer").GetComponent<UIDelPlayer>().Show();
        }
    }

    public void EnterGame()
    {
        // If the selected character has reName equal to 1, the rename window opens for it instead
        // and entering the game stops here.
        for (int i = 0; i < LoginInfo.UserList.Count; i++)
        {
            if ((curSelectID == LoginInfo.UserList[i].CharID) && (LoginInfo.UserList[i].reName == 1))
            {
                UIReName.checkID = curSelectID;
                UIReName.openType = ReNameType.PlayerName;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIReName);
                return;
            }
        }
        // Otherwise cached mail, package and team state is reset and a wait indicator is shown.
        // The enter coroutine then starts on the App singleton, and voice logout and
        // RequestSwich(0) run at once without waiting for it.
        UISocialMail.ClearOnEnter();
        UI_Package.ClearOnEnter();
        UITeamAdmin.ClearOnEnter();
        Team_ApplyTeam.ClearOnEnter();
        UnitySingleton<UIManager>.Instance.ShowServerWait(true);
       UnitySingleton<App>.Instance.StartCoroutine(_enterGame());
        VoiceManager.sdk.LoginOut();
        UnitySingleton<NetManager>.Instance.RequestSwich(0);
		UIRoleFashion.up_red_tip = true;
    }
	/// <summary>
	/// Plays action 1297 with an occupation-specific effect, then waits 2.3 seconds, plus 2.1 more
	/// when byOccupation is 3. It then sends LoginSelectUserCmd with curSelectID and records
	/// account, server and MainPlayerID as the last zone, which Show reads next time to preselect
	/// the role.
	/// </summary>
	IEnumerator _enterGame()
	{
		UnitySingleton<PlayerManager>.Instance.MainPlayer.PlayAction (1297);
		switch ((EOCCUPATION)UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation) {
		case EOCCUPATION.OC_BERSERKER:
			UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole (990, UnitySingleton<PlayerManager>.Instance.MainPlayer, 3, 3, false);
			break;
		case EOCCUPATION.OC_ASSASSIN:
			UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole (991, UnitySingleton<PlayerManager>.Instance.MainPlayer, 3, 3, false);
			break;
		case EOCCUPATION.OC_MAGE:
			UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole (992, UnitySingleton<PlayerManager>.Instance.MainPlayer, 3, 5, false);
			break;
		}
		yield return new WaitForSeconds(2.3f);
		// Unity's overloaded equality reports a destroyed component as null, so the send is
		// skipped if this UI was destroyed during the wait.
		if (this == null)
		{
			yield break;
		}
		else
		{
			if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == 3)
				yield return new WaitForSeconds(2.1f);
			UnitySingleton<PetManager>.Instance.ClearLoginPet ();
			if (curSelectID == 0 && LOG.LogError)
				Debug.LogError ("Player ID is 0");
			UnitySingleton<UIManager>.Instance.ShowServerWait (true, true);
			LoginSelectUserCmd enterMsg = new LoginSelectUserCmd ();
			NetManager.GameServerPID = curSelectID;
			enterMsg.charNo = curSelectID;
			UnitySingleton<NetManager>.Instance.GetGameNet ().SendNoCRC (MySerializer.Serialize (enterMsg));
			
			LoginInfo.AddLastZone (LoginInfo.Accid.ToString (), LoginInfo.CurChoseServerId, UnitySingleton<PlayerManager>.Instance.MainPlayerID);
		}
	}

    /// <summary>
    /// Tears down the login pet and the preview player, quits the game connection and returns to
    /// server selection.
    /// </summary>
    public void Back()
    {
        UnitySingleton<PetManager>.Instance.ClearLoginPet();
        UnitySingleton<PlayerManager>.Instance.DelPlayer(UnitySingleton<PlayerManager>.Instance.MainPlayerID);
        UnitySingleton<NetManager>.Instance.GetGameNet().Quit();
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowServer();
    }

    /// <summary>
    /// A button named Role3 parses to slot 3; int.Parse throws if the suffix is not a number.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.StartsWith("Role"))
        {
            int _id = int.Parse(name.Replace("Role", string.Empty));
            CheckRole(_id);
        }


    }
}
