namespace com.u3d.bases.consts
{
    /// <summary>
    /// The invite lists of TeamManager.GetCanInvListbytype, as Team_OtherInfo asks for them:
    /// 3 friends, 4 nearby players, 5 guild members.
    /// </summary>
    public enum ConstInviteTeam
    {
        FRIEND = 3,
        AROUND = 4,
        TEAM = 5,
    }
}
