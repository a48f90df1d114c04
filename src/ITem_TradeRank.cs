/*
 * Displays one row of a boss ranking list. SetData looks up the child widgets on first use, then
 * fills the rank, occupation icon, name, level and score from a TradeBossRankInfo and activates
 * the row. Hide clears the stored id and deactivates the row. SendQuestMsg sends a player-info
 * request for the id kept by SetData, but only while that id is nonzero and the row was set as
 * player data.
 */
using UnityEngine;

public class ITem_TradeRank : MonoBehaviour {

    /// <summary>
    /// Makes InitComponent run its child lookups once; every later call returns at once.
    /// </summary>
    private bool bInit = false;
    private UISprite sprRank;
    private UISprite sprOcc;
    private UILabel labRank;
    private UILabel labName;
    private UILabel labLv;
    private UILabel labScroe;
    private GameObject objLook;
    /// <summary>
    /// 是否是玩家 玩家查看自己的奖励 玩家按钮禁用
    /// </summary>
    private bool IsplayerData = false;

    /// <summary>
    /// Id of the displayed entry. Zero means no data and blocks SendQuestMsg; Hide resets it to
    /// zero.
    /// </summary>
    private uint rankID = 0;

    public void Hide()
    {
        rankID = 0;
        gameObject.SetActive(false);
    }

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        sprRank = transform.FindChild("SprRank").GetComponent<UISprite>();
        sprOcc = transform.FindChild("SprOcc").GetComponent<UISprite>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        labScroe = transform.FindChild("Label_Score").GetComponent<UILabel>();
        labRank = transform.FindChild("Label_Rank").GetComponent<UILabel>();
        objLook = transform.FindChild("btn_Look").gameObject;
    }

    public void SendQuestMsg()
    {
        // After Hide, or for rows not marked as player data, nothing is sent.
        if (rankID != 0 && IsplayerData == true)
        {
            MSGC2S_PLAYER_INFO msg = new MSGC2S_PLAYER_INFO();
            // The message field takes an int, so the uint id is cast.
            msg.playerid =(int) rankID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }

    public void SetData(TradeBossRankInfo tbrInfo,bool isPlayerData)
    {
        InitComponent();
        gameObject.SetActive(true);
        IsplayerData = isPlayerData;
        rankID = tbrInfo.id;
        // The look button appears only on player rows that are not the main player's own entry.
        objLook.SetActive(IsplayerData && tbrInfo.id != UnitySingleton<PlayerManager>.Instance.MainPlayerID);
        // Ranks above 3 show as plain text, and ranks 1 to 3 use a sprite with the label cleared.
        // For example, rank 5 gives "5" with the sprite off, and rank 2 gives an empty label with
        // "snd_font". Rank 0 leaves both the label empty and the sprite off.
        if (tbrInfo.rank >3)
        {
            labRank.text = tbrInfo.rank.ToString();
        }
        else
        {
            labRank.text = string.Empty;
        }
        sprRank.enabled = tbrInfo.rank <= 3 && tbrInfo.rank >0;
        if (tbrInfo.rank == 1)
        {
            sprRank.spriteName = "fst_font";
        }
        else if(tbrInfo.rank == 2)
        {
            sprRank.spriteName = "snd_font";
        }
        else if (tbrInfo.rank == 3)
        {
            sprRank.spriteName = "tth_font";
        }

        // Occupation 0 hides the icon and skips the icon lookup.
        sprOcc.enabled = (tbrInfo.occ != 0);
        if (tbrInfo.occ !=0)
        {
            sprOcc.spriteName = Occupation.GetIcon(tbrInfo.occ);
        }

        labName.text = tbrInfo.szname;
        labLv.text = "LV."+tbrInfo.level.ToString();
        labScroe.text = tbrInfo.score.ToString();
    }
}
