/*
 * Holds the widgets of a boss reward result window. It has five ranking rows, each with a name
 * label, a damage label, a rank frame and a reward item, plus labels for the player's own damage
 * and reward. InitCompent resolves them once, and Hide only defers to the base window.
 */
using UnityEngine;

public class UIBossRewardResult : UIWindow
{
    private bool bInit;
    private UIDragControl dragC;
    private UILabel labMyHurt;
    private UILabel labRank;
    private UILabel labBtn;
    private UILabel[] labName = new UILabel[5];
    private UILabel[] labHurt = new UILabel[5];
    private ItemBossReward[] rewards = new ItemBossReward[5];
    private GameObject[] objRank = new GameObject[5];
    private int myRank = -1;
    /// <summary>
    /// Rows use zero-based child names (Label_Name0 to Label_Name4, rank0 to rank4), while reward
    /// items are numbered from 1, hence the i + 1 offset. The reward items sit under the Panel drag
    /// control, so dragC must be resolved before the loop.
    /// </summary>
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.dragC = base.transform.FindChild("Panel").GetComponent<UIDragControl>();
        this.labBtn = base.transform.FindChild("Btn_ExitActive/Label").GetComponent<UILabel>();
        for (int i = 0; i < 5; i++)
        {
            this.labName[i] = base.transform.FindChild("LabName/Label_Name" + i).GetComponent<UILabel>();
            this.labHurt[i] = base.transform.FindChild("LabHurt/Label_Hurt" + i).GetComponent<UILabel>();
            this.objRank[i] = base.transform.FindChild("fream/rank" + i).gameObject;
            this.rewards[i] = this.dragC.transform.FindChild("Grid/ItemBossReward" + (i + 1)).GetComponent<ItemBossReward>();
        }
        this.labMyHurt = base.transform.FindChild("Label_MyHurt").GetComponent<UILabel>();
        this.labRank = base.transform.FindChild("Label_MyReward").GetComponent<UILabel>();
    }
    public void ShowBossResult()
    {
    }
    public override void Hide()
    {
        base.Hide();
    }
}
