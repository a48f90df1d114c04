/// <summary>
/// msgtype of the speciality messages (MSGS2C_SPEC), the base(...) value of the message each case of OnZhuanjinMsg reads.
/// </summary>
public enum ZHUANJIN
{
    SC_ZHUANJINLEVLEUP = 1,
    SC_ZHUANJINUPGRADE = 2,
    SC_ZHUANFUBEN = 3,
    SC_SAODANGZHUANFUBEN = 4,
}
