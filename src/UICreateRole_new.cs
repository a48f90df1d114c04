/*
 * Runs the role-creation screen. Show prepares a preview player and the default occupation.
 * CheckProfession swaps the occupation and rebuilds the preview model. CheckName validates the
 * typed name and sends a name check to the game server. CreateRole then sends the creation
 * command, built from the occupation, gender and head stored on newPlayer plus the name in the
 * input field. newPlayer holds the choices between these calls, while the model on screen is the
 * PlayerManager main player, rebuilt on each occupation change. FixedUpdate applies the static
 * ColliderType request and counts down ClickTime, which throttles CheckName.
 */
using System;
using UnityEngine;

public class UICreateRole_new : MonoBehaviour
{
    private bool bInit;
    private UIInput inputName;
    /// <summary>
    /// Holds the chosen occupation, gender and head between calls; it sits on a scene object that
    /// InitData finds or creates, not on the preview model.
    /// </summary>
    private Player newPlayer;
    private CapsuleCollider xzCollider;
    private int curOcc;
    private int curHair;
    /// <summary>
    /// Set to the role id passed to CreateRole and reset to 0 by Show.
    /// </summary>
    public static uint NewPlayerID;
    /// <summary>
    /// Static and public, so it can be set without a reference to this screen; FixedUpdate applies
    /// a pending value and clears it.
    /// </summary>
    public static int ColliderType;
    // The ColliderType values: the rotate collider off while the entrance bursts, on again when normal.
    public enum EMouseEvType { EM_MET_Bursting = 1, EM_MET_Normal = 2 }
    private UILabel labOccName;
    private GameObject objOccInfo;
    private UILabel labOccDesc;
    private GameObject[] objCheckItem = new GameObject[3];
    private GameObject[] objNotCheckItem = new GameObject[3];
    /// <summary>
    /// Seconds left before CheckName accepts another click; CheckName resets it to 0.5 and
    /// FixedUpdate counts it down, and it also starts at 0.5, so even the first click must wait for
    /// that countdown.
    /// </summary>
    private float ClickTime = 0.5f;

    /// <summary>
    /// Runs only once per component because bInit guards it; every path passed to FindChild must
    /// exist under this transform, or GetComponent is called on null.
    /// </summary>
    private void Init()
    {
        if (bInit)
            return;

        bInit = true;
        inputName = transform.FindChild("RoleName/Input").GetComponent<UIInput>();
        xzCollider = transform.FindChild("xuanzhuan").GetComponent<CapsuleCollider>();

        for (int i = 0; i < 3; i++)
        {
            objCheckItem[i] = transform.FindChild("Check_Profession/p" + (i + 1).ToString() + "/Check").gameObject;
            objNotCheckItem[i] = transform.FindChild("Check_Profession/p" + (i + 1).ToString() + "/NotCheck").gameObject;
        }

        objOccInfo = transform.FindChild("ObjOccDetail").gameObject;
        labOccName = objOccInfo.transform.FindChild("Lab_OccName").GetComponent<UILabel>();
        labOccDesc = objOccInfo.transform.FindChild("Label_OccTip").GetComponent<UILabel>();

        // Show calls Init before InitData, so on the first Show newPlayer is still null here and
        // the name is picked with an explicit sex instead of newPlayer's gender.
        RandowName(CONST.SexType.FeMale);
    }

    /// <summary>
    /// pos is 1-based (1 to 3), matching the p1 to p3 children; it shows exactly one of the Check
    /// and NotCheck objects for that slot.
    /// </summary>
    private void SetCheckItem(int pos, bool bCheck)
    {
        objCheckItem[pos - 1].SetActive(bCheck);
        objNotCheckItem[pos - 1].SetActive(!bCheck);
    }

    public void Show()
    {
        // Clears any id from an earlier creation before the new session starts.
        NewPlayerID = 0;
        Init();
        // Must follow Init, because ShowOccEmpty uses the occupation widgets Init looks up, and
        // must precede CheckProfession, which writes to newPlayer.
        InitData();
        RandowName(CONST.SexType.FeMale);

        // InitData just reset curOcc to 0, so this call is not skipped as a repeat of the last
        // session's choice; it builds the preview and, through CreateM, replaces the name picked
        // above with one for the occupation's gender.
        CheckProfession(EOCCUPATION.OC_BERSERKER);
        UnitySingleton<PetManager>.Instance.ClearLoginPet();
        SetCheckItem(1, true);
        SetCheckItem(2, false);
        SetCheckItem(3, false);

        gameObject.SetActive(true);
    }

    public void InitData()
    {
        curOcc = 0;
        ShowOccEmpty();
        // Reuses an existing object with this name, so repeated Show calls do not create a second
        // one.
        GameObject go = GameObject.Find("ppkpkp");
        if (go == null)
            go = new GameObject("ppkpkp");
        newPlayer = Helper.TryGetComponent<Player>(go);
    }
    public void Hide(bool forceHide = false)
    {
        // Only a forced hide removes the preview main player; UILoginCtrl.HideOther forces it, so
        // switching to any other login screen discards the preview.
        if (forceHide && UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.ClearMain();
        }
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 选择职业
    /// </summary>
    public void CheckProfession(EOCCUPATION occ)
    {
        // Re-selecting the current occupation does nothing, so the preview model is not rebuilt.
        if (curOcc == (int)occ)
            return;

        curHair = 0;
        ShowOccInfo((int)occ);

        SetCheckItem(1, occ == EOCCUPATION.OC_BERSERKER);
        SetCheckItem(2, occ == EOCCUPATION.OC_ASSASSIN);
        SetCheckItem(3, occ == EOCCUPATION.OC_MAGE);

        // Each occupation has a fixed gender: berserker and mage get 1, assassin gets 2;
        // RandowName later casts this value to CONST.SexType.
        switch (occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                newPlayer.byGender = 1;
                break;
            case EOCCUPATION.OC_ASSASSIN:
                newPlayer.byGender = 2;
                break;
            case EOCCUPATION.OC_MAGE:
                newPlayer.byGender = 1;
                break;
        }
        curOcc = (int)occ;

        // curOcc and byOccupation are set before CreateM, which copies occupation and gender from
        // newPlayer onto the new main player.
        newPlayer.byOccupation = (byte)occ;
        CreateM();
    }

    private void CreateM()
    {
        Global.NeedCreateAction = true;
        Global.MainCreateType = CreateType.CreatePlayer;

        // The old preview is cleared first, then a placeholder main player is created with id
        // 8888, used both as MainPlayerID and as the id passed to CreatePlayer.
        UnitySingleton<PlayerManager>.Instance.ClearMain();
        // 创建一个默认的自己
        UnitySingleton<PlayerManager>.Instance.MainPlayerID = 8888;
        UnitySingleton<PlayerManager>.Instance.CreatePlayer(8888, 180);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation = newPlayer.byOccupation;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.Hp = 1;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.byGender = newPlayer.byGender;
        // Head is reset to 0 on both objects, so CreateRole sends head 0 unless something else
        // changes newPlayer.byHead afterwards.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.byHead = newPlayer.byHead = 0;

        UnitySingleton<PlayerManager>.Instance.MainPlayer.CreateModel();
        // The rotate collider's SpinWithMouse is pointed at the new model, since the previous main
        // player was cleared above.
        xzCollider.GetComponent<SpinWithMouse>().target = UnitySingleton<PlayerManager>.Instance.MainPlayer.transform;
        RandowName();
    }

    public void CheckProfessionStr(string pro)
    {
        // Every "p" is removed before parsing, so "p2" gives 2, which is cast to EOCCUPATION; a
        // string with no "p" leaves 0, and a remainder that is not an integer makes int.Parse
        // throw.
        int index = 0;
        if (pro.IndexOf("p") != -1)
        {
            index = int.Parse(pro.Replace("p", string.Empty));
        }
        CheckProfession((EOCCUPATION)index);
    }

    public void RandowName(CONST.SexType sex = CONST.SexType.UNKONWN)
    {
        // Without an explicit sex, the gender stored for the current occupation picks the name
        // pool, e.g. an assassin uses gender 2.
        if (sex == CONST.SexType.UNKONWN)
            sex = (CONST.SexType)newPlayer.byGender;

        inputName.value = UnitySingleton<DataManager>.Instance.GetName(sex);
    }

    public void CheckName()
    {
        // Click throttle: while ClickTime is above 0.01 a click only shows a tip; with 0.02-second
        // fixed steps, the 0.5 reset falls under 0.01 after 25 steps, about half a second.
        if (ClickTime > 0.01f) {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100119));
            return;
        }
        // The cooldown restarts on every click that passes the throttle, even if a later check
        // rejects the name.
        ClickTime = 0.5f;
        string ss = inputName.value;
		// Checks run in this order and stop at the first failure, each with its own message: no
		// occupation, empty name, CheckWords match, more than 20 characters, special characters.
		if(newPlayer.byOccupation == 0)
        {
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150138);
			return;
		}
		
		if (string.IsNullOrEmpty(ss))
        {
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100015);
            return;
        }

		if (MySingleton<Helper>.Instance.CheckWords(ss))
        {
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100016);
            return;
        }

        //验证字数：20
        if (inputName.value.Length > 20)
        {
			// Length counts UTF-16 chars, so a 21-char name gets this message while exactly 20
			// passes.
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100017);
            return;
        }

        /* 验证特殊字符 */
        if (MySingleton<Helper>.Instance.CheckStrSpecial(inputName.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100018);
            return;
        }

        // Only a name check is sent here; the role itself is created by CreateRole, which
        // UILoginCtrl.CreateRole forwards a role id to.
        CheckNameSelectUserCmd cmd = new CheckNameSelectUserCmd();
        cmd.type = 1;
        cmd.name = inputName.value;

        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cmd));
    }

    public void CreateRoleFailed()
    {
        // Clearing the name makes the player type or roll a new one.
        inputName.value = string.Empty;
    }
    public void CreateRole(uint roleID)
    {
        // The name is read again from the input field at send time; stature, constellation and
        // country are fixed values.
        CreateSelectUserCmd cmd = new CreateSelectUserCmd();
        cmd.nHead = newPlayer.byHead;
        cmd.nStature = 100;
        cmd.nConstellation = 1;
        cmd.nSex = (sbyte)newPlayer.byGender;
        cmd.btCountry = 0;
        cmd.nOccupation = (sbyte)newPlayer.byOccupation;
        cmd.szRoleName = inputName.value;
        cmd.roleid = roleID;
        
        // The last-zone record for this account, if there is one, also gets the new role id.
        if (LoginInfo.GetLastZone(LoginInfo.Accid.ToString()) != null) {
            LoginInfo.GetLastZone(LoginInfo.Accid.ToString()).roleid = roleID;
        }
        NewPlayerID = roleID;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(cmd));
    }
    public void OnClick(string btnName) {
        // Only Btn_Random is handled; any other button name is ignored.
        switch (btnName) { 
            case "Btn_Random":
                RandowName(CONST.SexType.UNKONWN);
                break;
        }
    }
    /// <summary>
    /// 显示空职业信息
    /// </summary>
    private void ShowOccEmpty()
    {
        objOccInfo.SetActive(false);
        labOccName.text = string.Empty;
        labOccDesc.text = string.Empty;
    }

    private void ShowOccInfo(int occ)
    {
        // A missing occupation row hides the detail panel and clears its labels, so no stale text
        // stays visible.
        CreateRInfo row = UnitySingleton<DataManager>.Instance.GetCRoccInfo(occ);
        if (row == null)
        {
            ShowOccEmpty();
            return;
        }

        objOccInfo.SetActive(true);
        labOccName.text = UnitySingleton<DataManager>.Instance.GetString(row.OccName);
        labOccDesc.text = UnitySingleton<DataManager>.Instance.GetString(row.OccDesc);
    }

    void FixedUpdate()
    {
        // A pending value of 2 enables the rotate collider and any other positive value disables
        // it; the reset to 0 makes each request apply once.
        if (ColliderType > 0 && xzCollider != null)
        {
            xzCollider.enabled = ColliderType == 2;
            ColliderType = 0;
        }
        // Counting stops once ClickTime drops below 0.01, so it never runs far negative.
        if (ClickTime >= 0.01f) {
            ClickTime -= Time.fixedDeltaTime;        
        }
    }

	public void ShowServer()
	{
		// With no existing character the session is torn down: the preview is cleared, the game
		// connection is quit and the server list is shown; otherwise the role list is shown.
		if(PlayerManager.CurUserInfo.CharID <= 0)
		{
			UnitySingleton<PlayerManager>.Instance.ClearMain();
            UnitySingleton<NetManager>.Instance.GetGameNet().Quit();
            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowServer();
		}
		else
		{
		 	UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowCheckRole();
		}
	}
}
