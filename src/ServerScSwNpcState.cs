/// <summary>
/// NPC index with 64-bit max and current HP, listed by MSGS2C_MISC_DEVILLACEY_NPC_STATE.
/// </summary>
public class ServerScSwNpcState
{
    [Member(0)]
    public uint nNPCIndex;

    [Member(1)]
    public ulong ulMaxHP;

    [Member(2)]
    public ulong ulHP;
}
