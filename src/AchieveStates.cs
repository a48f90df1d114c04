/// <summary>
/// State of a reached achievement in the player's achievement record. It is the reward flag of
/// MSGS2C_ACHIEVEMENT_REACH: 0 finished with the reward not yet taken.
/// </summary>
public enum AchieveStates
{
    eHaveFinish = 0,
}
