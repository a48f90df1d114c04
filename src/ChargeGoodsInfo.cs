/// <summary>
/// An entry of the recharge-guide message (MSGS2C_MISC_RECHARGEGUIDE.data). No code reads an entry, so it has no
/// serialized members.
/// </summary>
public class ChargeGoodsInfo
{
}
