/// <summary>
/// Bind points of a role for attaching effects (BaseObject.GetBindPos, the BindPos columns of the
/// skill and buff tables), in the order GetBindPos lists them. Dropped goods fly to bind 2, the
/// chest, and the devil seal sits on bind 3, the feet.
/// </summary>
public enum EBodyPart
{
    EBIND_MIDDLE = 0,
    EBIND_HEAD = 1,
    EBIND_BODY = 2,
    EBIND_ROOT = 3,
    EBIND_HAND_L = 4,
    EBIND_HAND_R = 5,
    EBIND_WPN = 6,
    EBIND_HAND_L_EFFECT = 7,
    EBIND_HAND_R_EFFECT = 8,
}
