using UnityEngine;

/// <summary>
/// An entry of the friend-rebate list; the latest reward result is shared by every entry.
/// </summary>
public class Item_Rebate : MonoBehaviour
{
    public static MSGS2C_INVITECODE_GETREWARDRESULT msg = null;
}
