/// <summary>
/// msgtype of the holy-item messages (MSGS2C_SHENGWU), the base(...) value of the message each case of OnShengwuMsg reads.
/// </summary>
public enum SHENGWU
{
    SC_S2C_SHENGWU_ACTIVATE = 1,
    SC_S2C_SHENGWU_LVUP = 2,
    SC_S2C_SHENGWU_HUANLING = 3,
    SC_S2C_SHENGWU_DECOMPOSE = 4,
}
