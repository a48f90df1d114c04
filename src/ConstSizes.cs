/// <summary>
/// Wire sizes of the relation messages; a family name is a 32-byte field like the others.
/// </summary>
public partial class Const
{
    public const int MAX_NAMESIZE = 32;
}
