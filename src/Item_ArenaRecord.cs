/*
 * Fills one arena battle record row, then shows it. The row holds the opponent name, a win or lose
 * icon, a class icon, score text with the score change, and how long ago the fight happened.
 */
using UnityEngine;

public class Item_ArenaRecord : MonoBehaviour {


    private bool bInit = false;

    private UILabel labName;
    private UILabel labRank;
    private UILabel labScore;
    private UILabel labTime;
    private UISprite icon1;
    private UISprite icon2;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Labe_Name").GetComponent<UILabel>();
        labRank = transform.FindChild("Labe_Rank").GetComponent<UILabel>();
        labScore = transform.FindChild("Labe_Score").GetComponent<UILabel>();
        labTime = transform.FindChild("Labe_Time").GetComponent<UILabel>();
        icon1 = transform.FindChild("Icon").GetComponent<UISprite>();
        icon2 = transform.FindChild("Icon2").GetComponent<UISprite>();
    }

    public void SetData(ArenaRecord info)
    {
        Init();
        labName.text = info.name;
        labScore.text = info.score.ToString();
        // Only win equal to 1 counts as a win; any other value shows the lose icon.
        icon1.spriteName = info.win == 1 ? "win_icon" : "lose_icon";
        icon2.spriteName = Occupation.GetIcon(info.occ);
        labScore.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150240),info.score);
        // A positive change uses one format. Zero or a negative change uses the other format with
        // the absolute value, so -15 is formatted as 15.
        labScore.text += info.changescore > 0 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(150241), info.changescore) : string.Format(UnitySingleton<DataManager>.Instance.GetString(150242),Mathf.Abs(info.changescore));
        // Global.ServerTime divided by 1000, minus the record time, is the elapsed count passed to
        // GetLastTime. For example, 5,000,000 becomes 5000, and a record time of 4400 leaves 600.
        uint diff = (uint)(Global.ServerTime / 1000) - info.time;
        labTime.text = Helper.GetLastTime(diff);
        gameObject.SetActive(true);
    }
}
