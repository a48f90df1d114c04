/*
 * On Show, this crystal war info window resolves four blue and red team labels once and opens the
 * window. It then blanks the labels and sends a countdown query to the game server.
 */
using UnityEngine;

public class UICrystalWarInfo : UIWindow
{
    private bool bInit;
    private UILabel LabBlueNum;
    private UILabel LabBlueAsset;
    private UILabel LabRedNum;
    private UILabel LabRedAsset;
    private uint camp1killnum;
    private uint camp2killnum;
    private MSGS2C_PERSONALREWARDCAMPBATTLE resmsg = new MSGS2C_PERSONALREWARDCAMPBATTLE();
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.LabBlueNum = base.transform.FindChild("BlueLabel_").GetComponent<UILabel>();
        this.LabBlueAsset = base.transform.FindChild("BlueLabelAsset_").GetComponent<UILabel>();
        this.LabRedNum = base.transform.FindChild("RedLabel_").GetComponent<UILabel>();
        this.LabRedAsset = base.transform.FindChild("RedLabelAsset_").GetComponent<UILabel>();
        this.bInit = true;
    }
    /// <summary>
    /// Clears all four labels so values from an earlier showing are gone before the query is
    /// serialized and sent over the game connection.
    /// </summary>
    private void InitData()
    {
        this.LabBlueNum.text = this.LabBlueAsset.text = this.LabRedNum.text = this.LabRedAsset.text = string.Empty;
        MSGC2S_QUERYCOUNTDOWNCAMPBATTLE msgobj = new MSGC2S_QUERYCOUNTDOWNCAMPBATTLE();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgobj));
    }
    /// <summary>
    /// Order matters: InitData writes to the labels, so InitCompent must run before it.
    /// </summary>
    public override void Show()
    {
        this.InitCompent();
        base.Show();
        this.InitData();
    }
    public override void Hide()
    {
        base.Hide();
    }
    public void CrystalWarMsg(CmdInfo cmd)
    {
    }
}
