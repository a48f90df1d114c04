/*
 * Server message for a region countdown dialog. Besides ids, time left, an effect flag and a
 * text-table id, it carries raw bytes that strParams turns into text with CONST.MyEncoding.
 */
using System.Text;

//显示场景倒计时对话框的消息
//Server->Client
public class MSGS2C_SHOWREGIONRECOUNTDIALOG : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint mapid;
	[Member(1)]
    public uint regionid;
	[Member(2)]
    public uint internalid;
    [Member(3)]
    public uint timeleft;
    [Member(4)]
    public byte effect;
    //是Text表中的ID
    [Member(5)]
    public uint stringid;
    [Member(6,"data")]
    public int num;
    [Member(7)]
    public byte[] data;

    public MSGS2C_SHOWREGIONRECOUNTDIALOG()
        : base(MSGPARAM.BASEMSG_SENDCUTDOWN)
    {
        timeleft = 0;
        internalid = 0;
        mapid = 0;
        regionid = 0;
        effect = 0;
        stringid = 0;
    }

    public string strParams
    {
        get
        {            
            if (data != null)
            {
                // Decodes only the first num bytes, so num must not exceed data.Length; null data
                // gives an empty string instead.
                return CONST.MyEncoding.GetString(data, 0, num);
            }

            return string.Empty;            
        }
    }
};
