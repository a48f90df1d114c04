/// <summary>
/// msgtype of the recharge-activity replies (MSGS2C_PRE) that OnAccumulate switches on, the base(...) value of the
/// message each case reads, else CMD.cs MSG_LOGIC2C_PRE_* by name (SPECIALQUEST_CLEAR 6). The rebate list, whose
/// handler reads nothing, takes PRE_UPDATECOSTRECHARGE 13 (PRE_COSTRECHARGE 11 is the cumulative recharge's).
/// </summary>
public enum ADDPRESUBTYPE
{
    RECVCUMURECHARGE = 1,
    GETCUMURECHARGEREWARD = 2,
    updatecumurecharge = 3,
    EVERQUESTREWARD = 4,
    EVERQUESTTOTALREWARD = 5,
    CLEAREVERQUEST = 6,
    recvcumurechargeactive = 11,
    getcumurechargerewardactive = 12,
    RECHARGEREBATELIST = 13,
    PREPRIVILEGEGOODS = 14,
    PREPRIVILEGEGOODSREWARD = 15,
    updatecumurechargeactive = 17,
    recvcumucost = 18,
    getcumucostreward = 19,
    updatecumucost = 20,
}
