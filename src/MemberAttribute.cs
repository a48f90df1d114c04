/*
 * Defines a field attribute that records a field's serialization order, a fixed Length and whether
 * the field is array-length data; each constructor fills these three values, and Length stays 0
 * unless one is given.
 */
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple=false, Inherited=true)]
public class MemberAttribute : System.Attribute
{
    public int order;
    public int Length;
    public bool IsArrayLength;

    public MemberAttribute(int order)
    {
        this.order = order;
        this.Length = 0;
        this.IsArrayLength = false;
    }
    public MemberAttribute(int order, int Length)
    {
        this.order = order;
        this.Length = Length;
        this.IsArrayLength = false;
    }
    /// <summary>
    /// Marks the field as array-length; the array argument itself is not stored.
    /// </summary>
    public MemberAttribute(int order, string array)
    {
        this.order = order;
        this.Length = 0;
        this.IsArrayLength = true;
    }
    public MemberAttribute(int order, int Length, INTERNALTYPE type)
        : this(order, Length)
    {
    }
    /// <summary>
    /// Only order and Length are kept; type and array are not, so IsArrayLength stays false.
    /// </summary>
    public MemberAttribute(int order, int Length, INTERNALTYPE type, string array)
        : this(order, Length)
    {
    }
}
