/*
 * Fills one row of a battle scoreboard with rank, name, kills, deaths and assists. InitComponent
 * binds the five labels on first use. SetData fills them and then activates the row, and Hide
 * deactivates it, so the same row object can be refilled later.
 */
using UnityEngine;

public class Item_TradeBattleM : MonoBehaviour {

    UILabel labRank;
    UILabel labName;
    UILabel labKill;
    UILabel labDeath;
    UILabel labZG;

    bool bInit = false;

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labRank = transform.FindChild("Lab_Rank").GetComponent<UILabel>();
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labKill = transform.FindChild("Lab_Kill").GetComponent<UILabel>();
        labDeath = transform.FindChild("Lab_Dead").GetComponent<UILabel>();
        labZG = transform.FindChild("Lab_Assist").GetComponent<UILabel>();
    }

    public void SetData(TradeBattleMInfo tbm)
    {
        InitComponent();

        labRank.text = tbm.rank.ToString();
        // The name goes through GetPlayerNameWithKnigt together with the knight value cast to int.
        labName.text = UnitySingleton<DataManager>.Instance.GetPlayerNameWithKnigt(tbm.szName, (int)tbm.knight);
        labKill.text = tbm.kills.ToString();
        labDeath.text = tbm.dies.ToString();
        labZG.text = tbm.assists.ToString();

        // Activated only after the labels are filled, so the row is never shown with stale text.
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
