/// <summary>
/// msgtype of the question messages (MSGS2C_ASKANSWER), the base(...) value of MSGS2C_ASKANSWERINFO (1) and
/// MSGS2C_ASKANSWERRESULT (2).
/// </summary>
public enum QuestionActivity
{
    SC_questionInfo = 1,
    SC_rightanswerInfo = 2,
}
