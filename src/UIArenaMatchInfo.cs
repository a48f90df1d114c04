/*
 * Shows the confirmation screen after a match is found. Show computes the seconds left until
 * DataManager.matchSuccess, writes the countdown, and fills up to five other players from the
 * static msgInfo. FixedUpdate counts down once per second; at zero it resets the match state to
 * free with no match type and hides the window. It also redraws the player list whenever bRefresh
 * is set.
 */
using UnityEngine;

public class UIArenaMatchInfo : UIWindow
{
    private float fTime = 1f;

    private int showTime;

    bool bInit = false;
    UILabel labTip;
    UILabel labTime;
    UILabel labMName;
    UISprite sprMIcon;
    int index;
    int enterEndTime;
    public static bool bRefresh = false;
    /// <summary>
    /// This is an array of structs, so assignments through playerInfo[i] change the array element
    /// itself rather than a copy, which InitCompent relies on.
    /// </summary>
    private PlayerInfo[] playerInfo = new PlayerInfo[5];
    public static MSGS2C_PVP_PLAYERLIST msgInfo;
    public struct PlayerInfo
    {
        public uint Playerid;
        public UILabel NameLabel;
        public UISprite sprHead;
        public UISprite sprState;
    }

    public void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        labTip = transform.FindChild("Label_Tips").GetComponent<UILabel>();
        labTime = transform.FindChild("Btn_Hide/_Label").GetComponent<UILabel>();
        labMName = transform.FindChild("PMain/Lab_Name").GetComponent<UILabel>();
        sprMIcon = transform.FindChild("PMain/Icon").GetComponent<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            string numIndex = (i + 1).ToString();
            playerInfo[i].NameLabel = transform.FindChild("P" + numIndex + "/Lab_Name").GetComponent<UILabel>();
            playerInfo[i].sprHead = transform.FindChild("P" + numIndex + "/Icon").GetComponent<UISprite>();
            playerInfo[i].sprState = transform.FindChild("P" + numIndex + "/SprState").GetComponent<UISprite>();
        }
    }
    public void SetData()
    {
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(150700);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            labMName.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
            sprMIcon.spriteName = Occupation.GetIcon(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        }
        int playerCount = 0;

        
        // msgInfo must already be set. Only its data array is null-checked, and only after the
        // main player's own name and icon are written.
        if (msgInfo.data == null)
            return;
        // Entries for the main player are skipped and the rest fill the slots in order, so the
        // slot index is playerCount rather than i.
        for (int i = 0; i < msgInfo.data.Length; i++)
        {
            if (msgInfo.data[i].id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                continue;
            }
            // An entry with occ 0 gets placeholder name 150114, icon Icon_0023 and the agree
            // sprite. Otherwise, result 1 shows the agree sprite and any other result shows the
            // close sprite.
            if (msgInfo.data[i].occ != 0)
            {
                int _state = msgInfo.data[i].result;
                playerInfo[playerCount].NameLabel.text = msgInfo.data[i].szName;
                playerInfo[playerCount].sprHead.spriteName = Occupation.GetIcon(msgInfo.data[i].occ);
                if (_state == 0)
                {
                    playerInfo[playerCount].sprState.spriteName = "close_btn_00";
                }
                else if (_state == 1)
                {
                    playerInfo[playerCount].sprState.spriteName = "agree_btn_00";
                }
                else
                {
                    playerInfo[playerCount].sprState.spriteName = "close_btn_00";
                }
            }
            else
            {
                playerInfo[playerCount].NameLabel.text = UnitySingleton<DataManager>.Instance.GetString(150114);
                playerInfo[playerCount].sprHead.spriteName = "Icon_0023";
                playerInfo[playerCount].sprState.spriteName = "agree_btn_00";
            }
            playerCount += 1;
        }
    }

    public override void Show()
    {
        InitCompent();
        // Seconds left are matchSuccess minus server time in seconds. For example, matchSuccess
        // 1030 at ServerTime 1,000,000 gives 30.
        showTime = UnitySingleton<DataManager>.Instance.matchSuccess - (int)(Global.ServerTime/1000);
        labTime.text = UnitySingleton<DataManager>.Instance.GetString(150123) + "(" + showTime + UnitySingleton<DataManager>.Instance.GetString(150106) + ")";
        SetData();
        base.Show();
    }

    void FixedUpdate()
    {
        fTime -= Time.deltaTime;
        if (fTime < 0.01f)
        {
            fTime = 1f;
            showTime--;
            // On reaching zero the client treats the match as over: match state and match type are
            // reset before the window hides.
            if (showTime <= 0)
            {
                UnitySingleton<UIManager>.Instance.SetMatchingShow();
                UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
                UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
                Hide();
            }
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(150123) + "(" + showTime + UnitySingleton<DataManager>.Instance.GetString(150106) + ")";
        }
        if (bRefresh)
        {
            bRefresh=false;
            SetData();
        }
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Hide":
                UnitySingleton<UIManager>.Instance.SetMatchingShow();
                Hide();
                break;
            default:
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}
