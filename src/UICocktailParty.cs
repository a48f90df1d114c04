/*
 * Shows the running tip and accumulated experience of a guild wine party. Network code can place a
 * message in the static upMsg; FixedUpdate applies it once and clears it. Updates are ignored
 * unless the current server scene is the family region.
 */
using UnityEngine;

public class UICocktailParty : MonoBehaviour {

    public static MSGS2C_FAMILY_WINEDATA upMsg = null;

    private UILabel labTip = null;

    private UILabel labExp = null;

    private bool bInit = false;

    private void InitComponet()
    {
        if (bInit == true)
            return;

        bInit = true;
        labTip = gameObject.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labExp = gameObject.transform.FindChild("Lab_Exp").GetComponent<UILabel>();
        strBase = UnitySingleton<DataManager>.Instance.GetString(100378);
    }

    string strBase = "";

    /// <summary>
    /// The parameter hides the static upMsg, so inside this method upMsg is the argument.
    /// rewardfactor is multiplied by 100 for display; for example, a factor of 2 shows as 200.
    /// </summary>
    public void SetData(MSGS2C_FAMILY_WINEDATA upMsg)
    {
        InitComponet();
        if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_FAMILY)
        {
            return;
        }
        labTip.text = string.Format(strBase, (upMsg.rewardfactor * 100).ToString());
        labExp.text = Helper.GetNumShowString(upMsg.cumuexp);
    }

    void FixedUpdate()
    {
        if (upMsg != null)
        {
            SetData(upMsg);
            upMsg = null;
        }
    }
}
