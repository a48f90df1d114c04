/// <summary>
/// msgtype of the copy-room messages (MSGS2C_COPYROOM) that OnReCopyRoomMsg switches on, each the base(...) value of
/// the message class its case reads (REENTER 1, INFO 2, FASTRECORD 3, SKILLSCRIPTLIST 5, UPDATESKILLSCRIPT 6,
/// BUYCOUNT 7, UPDATESCORE 8, SPACEMARK 10/11, MGSM_LVTIME 13, NEW_RAIDS_RESULT 15). The payload-less AUTHCOUNT and
/// HIDELIFETIME take the empty CLEARCOOLDOWN 9 and FINALSCOREEND 12; TIMEENDINFO takes START_TIME 14 (2 is LIFETIME's).
/// </summary>
public enum COPYROOM_MESSAGE : byte
{
    ROOMREENTER = 1,
    LIFETIME = 2,
    FASTRECORD = 3,
    EXPROOM = 5,
    EXPROOM_UPDATE = 6,
    PURCHASECOUNT = 7,
    UPDATESTAGE = 8,
    AUTHCOUNT = 9,
    SPACEMARKINFO = 10,
    SPACEMARKANGER = 11,
    HIDELIFETIME = 12,
    UPDATAUPGRADES = 13,
    TIMEENDINFO = 14,
    SWEEP_NEW_RESULT = 15,
}
