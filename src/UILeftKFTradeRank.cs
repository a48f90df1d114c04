/*
 * Shows a side panel with up to ten kill-rank rows and the local player's own rank row, all read
 * from TradeManager. Show and Hide both run the lazy Init, put the panel back in the collapsed
 * state at x = -484 and turn the toggle arrow to 90 degrees. CheckState flips between collapsed
 * and open and tweens the panel along x. Setting the public static bRefresh flag makes FixedUpdate
 * rebuild the rows once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 跨服击杀榜
/// </summary>
public class UILeftKFTradeRank : MonoBehaviour {

    #region UI
    UISprite myIconNum;//排名图标
    UILabel myLabRank; //玩家排名
    UILabel myLabName;
    UILabel myLabTrade; //商会
    UILabel myLabNum;
    Transform trState;
    TweenPosition tweenP;
    #endregion

    /// <summary>
    /// Fixed ten slots; SetRankInfo fills at most the first ten list entries.
    /// </summary>
    Item_LkftRank[] item_LkftRank = new Item_LkftRank[10];

    // 0 关闭（贴合屏幕）  1 打开（主要UI）
    int cur_state = 0;

    public static bool bRefresh = false;

    bool bInit = false;
    /// <summary>
    /// Caches the child lookups once; Show and Hide call it first so the fields are filled before
    /// use.
    /// </summary>
    void Init() {
        if (bInit) return;
        bInit = true;

        Transform tfMyInfo = transform.FindChild("MyInfo");

        myIconNum = tfMyInfo.FindChild("IconNum").GetComponent<UISprite>();
        myLabRank = tfMyInfo.FindChild("LabRank").GetComponent<UILabel>();
        myLabName = tfMyInfo.FindChild("LabName").GetComponent<UILabel>();
        myLabTrade = tfMyInfo.FindChild("LabTrade").GetComponent<UILabel>();
        myLabNum = tfMyInfo.FindChild("LabNum").GetComponent<UILabel>();

        trState = transform.FindChild("Btn_Shou/bg");

        tweenP = this.GetComponent<TweenPosition>();

        for (int i = 0; i < 10; i++) {
            // Children named Item_LkftRank1 to Item_LkftRank10 map to indexes 0 to 9.
            item_LkftRank[i] = transform.FindChild("Panel/Item_LkftRank" + (i + 1).ToString()).GetComponent<Item_LkftRank>();
        }
    }

    public void Show() {
        Init();
        // 重置状态
        cur_state = 0;
        trState.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));

        // Same position that SetTpPos uses for state 0, so later tweens start from the collapsed
        // spot.
        this.gameObject.transform.localPosition = new Vector3(-484, 35, 0);

        //更新 UI 
        SetRankInfo();
        this.gameObject.SetActive(true);
    }

    void SetRankInfo() {
        SetMyInfo();
        for (int i = 0; i < 10; i++) {
            // Hide every slot first so a shorter list leaves no stale rows, e.g. four entries
            // leave slots 4 to 9 hidden.
            item_LkftRank[i].Hide();
        }
        List<TradeLeagueSkillRank> listData = UnitySingleton<TradeManager>.Instance.TradeLeagueSkillRankList;
        for (int i = 0; i < listData.Count; i++) {
            if (i < 10) {
                item_LkftRank[i].Show(listData[i]);
            }
        }
    }
    void SetMyInfo() {
        TradeLeagueSkillRank listData = UnitySingleton<TradeManager>.Instance.CurrMySkillInfo;
        // Clear both the icon and the label so that only the one chosen by the switch shows.
        myIconNum.gameObject.SetActive(false);
        myLabRank.text = string.Empty;
        myLabName.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
        myLabTrade.text = UnitySingleton<TradeManager>.Instance.myTradeInfo.szFamilyName;
        myLabNum.text = listData.nKillNum.ToString();
        // Rank 0 shows a localized string instead of a number, ranks 1 to 3 show a sprite with an
        // empty label, and any other rank prints its number, e.g. 7 gives "7".
        switch (listData.nRank) {
            case 0:
                myLabRank.text = UnitySingleton<DataManager>.Instance.GetString(532411);
                break;
            case 1:
                myIconNum.spriteName = "fst_font";
                myIconNum.gameObject.SetActive(true);
                break;
            case 2:
                myIconNum.spriteName = "snd_font";
                myIconNum.gameObject.SetActive(true);
                break;
            case 3:
                myIconNum.spriteName = "tth_font";
                myIconNum.gameObject.SetActive(true);
                break;
            default:
                myLabRank.text = listData.nRank.ToString();
                break;
        }
    }

    public void Hide() {
        Init();
        // 重置状态
        cur_state = 0;
        trState.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));

        this.gameObject.transform.localPosition = new Vector3(-484, 35, 0);

        this.gameObject.SetActive(false);
    }

    void FixedUpdate() {
        if (bRefresh) {
            // Cleared before the rebuild so one set of the flag causes one refresh.
            bRefresh = false;
            //更新 UI 
            SetRankInfo();
        }
    }



    /// <summary>
    /// Arrow at -90 means open, 90 means collapsed.
    /// </summary>
    public void CheckState() {
        if (cur_state == 0) {
            cur_state = 1;
            trState.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));

            SetTpPos();
        } else {
            cur_state = 0;

            trState.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            SetTpPos();
        }
    }

    void SetTpPos() {
        // Starts from the current x, so a toggle during a running tween goes on from where the
        // panel is; y stays at 35.
        tweenP.from = new Vector3(this.gameObject.transform.localPosition.x, 35, 0);

        tweenP.to = cur_state == 0 ? new Vector3(-484, 35, 0) : new Vector3(0, 35, 0);

        tweenP.duration = 1f;
        // Rewinds the tween so PlayForward runs again from the new from value.
        tweenP.ResetToBeginning();
        tweenP.PlayForward();
    }
}
