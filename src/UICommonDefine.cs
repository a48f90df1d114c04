/// <summary>
/// Ids shared by the windows and their handlers. KFWD: msgtype of the cross-server answer messages
/// (MSGS2C_MSERVERANSWER), as eMSERVERANSWER (RANKRESULT 1 ... SELECTRESULT 5).
/// </summary>
public class UICommonDefine
{
    public enum KFWD
    {
        eServerAnswer_RankList = 1,
        eServerAnswer_SelfInfo = 2,
        eServerAnswer_Question = 3,
        eServerAnswer_Support = 4,
        eServerAnswer_QA_SelectSuccess = 5,
    }
}
