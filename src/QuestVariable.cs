/// <summary>
/// Holds one quest counter read from a binary stream; SetData reads current value, final value,
/// name and a description integer, in that fixed order.
/// </summary>
public class QuestVariable
{
    public int m_nCurrentValue;
    public int m_nFinalValue;
    public string m_strVarName;
    public int m_nVarDesc;

    public static QuestVariable SetData(BinarySerializer bin)
    {
        QuestVariable variable = new QuestVariable();
        variable.m_nCurrentValue = bin.ReadInt();
        variable.m_nFinalValue = bin.ReadInt();
        variable.m_strVarName = bin.ReadString();
        variable.m_nVarDesc = bin.ReadInt();
        return variable;
    }
}
