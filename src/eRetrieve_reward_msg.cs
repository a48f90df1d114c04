/// <summary>
/// msgtype of the retrieve requests (MSGC2S_RETRIEVE_*), CMD.cs MSG_C2LOGIC_RETRIEVE_GETREWARD.
/// </summary>
public enum eRetrieve_reward_msg : byte
{
    eRetrieve_reward_msg_single = 1,
}
