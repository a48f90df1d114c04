/*
 * Fills one row of a battle result list from a BattlePlayerRecord, switching the row on and
 * setting its head icon, name, kill, death and assist labels and MVP badge.
 */
using UnityEngine;
public class Item_BattlePRecord : MonoBehaviour
{
    public Item_BattlePRecord()
    {
    }
    public void SetData(BattlePlayerRecord info, bool bMVP)
    {
        gameObject.SetActive(true);
        transform.FindChild("Icon").GetComponent<UISprite>().spriteName = Helper.GetHeadIcon(info.occ, info.occStage);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = info.name;
        transform.FindChild("Lab_Kill").GetComponent<UILabel>().text = info.kills.ToString();
        transform.FindChild("Lab_Dead").GetComponent<UILabel>().text = info.dies.ToString();
        transform.FindChild("Lab_Assist").GetComponent<UILabel>().text = info.assists.ToString();
        transform.FindChild("Icon_MVP").gameObject.SetActive(bMVP);
        // The check mark appears only when the row's roleid equals the main player's ID, marking
        // the viewer's own entry.
        transform.FindChild("check").gameObject.SetActive(info.roleid == UnitySingleton<PlayerManager>.GetInstance().MainPlayerID);
    }
}
