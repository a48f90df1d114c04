/// <summary>
/// msgtype of the ornament messages (MSGS2C_ORNAMENT), CMD.cs MSG_LOGIC2C_ORNAMENT_UPGRADE; s2c_Null is the header-only read.
/// </summary>
public enum ORNAMENTType : byte
{
    s2c_Null = 0,
    s2c_upgrade = 1,
}
