/// <summary>
/// msgtype of the thousand-demon-tower requests (MSGC2S_THOUSAND_*), CMD.cs MSG_C2LOGIC_THOUSAND_*.
/// </summary>
public enum eThousaand_Opt_Type : byte
{
    eThousaand_Request_Enter = 1,
    eThousaand_Request_BeginFight = 2,
    eThousaand_NextLayer = 3,
    eThousaand_Reset = 4,
    eThousaand_Raids = 5,
    eThousaand_Get_Raids_Reward = 6,
}
