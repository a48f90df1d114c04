/// <summary>
/// cResult of a goods operation (MSGS2C_PLAYERUSEGOOD): 1 is success, as with the other cResult replies (hotkeys).
/// </summary>
public enum GOODSOPRET_RESULT
{
    GOODSOPRET_SUCCESS = 1,
}
