/*
 * One row of a damage ranking. It looks up its labels and fill bar once, then fills them either
 * from a ranking record scaled against a given top score or from a player ID with a fraction the
 * caller has already computed. The local player's row is yellow and other rows are white, and
 * ShowEmpty blanks the row and hides the rank label.
 */
using UnityEngine;

public class Item_BossHurt : MonoBehaviour 
{
    bool bInit = false;

    UILabel labName;
    UISprite sprValue;
    UILabel labHurt;
    UILabel objRank;

    /// <summary>
    /// Every public method calls this first, so the child lookups happen on first use whichever
    /// method runs first.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labHurt = transform.FindChild("Label_Hurt").GetComponent<UILabel>();
        sprValue = transform.FindChild("SprHurt").GetComponent<UISprite>();
        objRank = transform.FindChild("Label").GetComponent<UILabel>();
    }

    public void ShowEmpty()
    {
        InitComponent();
        labName.text = string.Empty;
        labHurt.text = string.Empty;
        sprValue.fillAmount = 0;
        objRank.gameObject.SetActive(false);
    }

    public void SetData(MyTradeBossInfo tbInfo,int maxScore)
    {
        InitComponent();
        // A zero score is logged when LOG.LogError is set and is drawn as an empty row, not as a
        // zero-length bar.
        if (tbInfo.rolescore == 0)
        {
            if (LOG.LogError)
            {
                Debug.LogError(tbInfo.rolename + " score 0");
            }
            ShowEmpty();
            return;
        }
        labName.text = tbInfo.rolename;
        labHurt.text = tbInfo.rolescore.ToString();
        labName.color = tbInfo.roleID == UnitySingleton<PlayerManager>.Instance.MainPlayerID ? Color.yellow : Color.white;
        objRank.color = labName.color;
        // The bar is this score over the top score: 300 of 1200 gives 0.25. The 1f forces float
        // division.
        sprValue.fillAmount = 1f * tbInfo.rolescore / maxScore;
        objRank.gameObject.SetActive(true);
    }
    public void SetData(uint pID, int hurt, float sliValue)
    {
        InitComponent();
        labName.text = UnitySingleton<DataManager>.Instance.GetPlayerNameInWorldBoss(pID);
        labHurt.text = hurt.ToString();
        labName.color = pID != UnitySingleton<PlayerManager>.Instance.MainPlayerID ? Color.white : Color.yellow;
        objRank.color = labName.color;
        // This fraction was already divided by the top damage, as UIBossHurt does.
        sprValue.fillAmount = sliValue;
        objRank.gameObject.SetActive(true);
    }
}
