/// <summary>
/// How a missed reward is bought back (MSGC2S_RETRIEVE_GETREWARD.type): 1 with gems, 2 with gold, as
/// UISendBackSlider's BackType 1 is the gem price.
/// </summary>
public enum RetrieveType
{
    RETRIEVE_T_GEM = 1,
    RETRIEVE_T_GOLD = 2,
}
