/// <summary>
/// How a [Member] with a length is laid out: STRING a fixed-size NUL-padded text, COMPLEX a fixed
/// number of nested records. MySerializer takes the layout from the field type, so this only names it.
/// </summary>
public enum INTERNALTYPE
{
    STRING = 0,
    COMPLEX = 1,
}
