/// <summary>
/// MSGC2S_MISC_SAFE_LOCK.nType: 1 set, 2 change and 3 clear are sent as numbers (UILockSet,
/// UILockChange, UILockClear); locking is the next, 4.
/// </summary>
public enum MSGENUMMISC
{
    MSG_MISC_SAFE_LOCK_LOCK = 4,
}
