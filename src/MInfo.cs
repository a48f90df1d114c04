/*
 * Per-field metadata: a reflection FieldInfo with a Length, an order and an isArrayLen flag.
 */
using System.Reflection;

public struct MInfo
{
    public int Length;
    public FieldInfo info;
    public int order;
    public bool isArrayLen;
}
