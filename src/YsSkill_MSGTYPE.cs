/// <summary>
/// msgtype of the element-skill (rune) messages that OnYsSkillMSG switches on, CMD.cs MSG_LOGIC2C_ELESKILL_* (as eELESKILL).
/// </summary>
public enum YsSkill_MSGTYPE : byte
{
    FSFUSHI = 1,
    FSFENJIE = 2,
    FSZC = 3,
    FSQH = 4,
    FSHD = 5,
    FSJH = 6,
}
