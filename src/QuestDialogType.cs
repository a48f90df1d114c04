/// <summary>
/// The quest state passed with a talk movie (UIManager.AddTalkMovie's qState): 1 is the hand-in
/// dialogue, as Building and UINPCTalk pass it for m_nQuestCanShellTalk.
/// </summary>
public enum QuestDialogType
{
    QUEST_DIALOG_NORMAL = 1,
}
