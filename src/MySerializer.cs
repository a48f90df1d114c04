/*
 * Packs message objects into bytes and unpacks them by reflection, following their [Member]
 * attributes. Serialize sends the object's runtime type to WriteObject, which walks the type's
 * layout slot by slot into scalar, string, nested-object and array writers. Deserialize mirrors
 * this in ReadObject, with one position passed by ref through every reader. BuildLayout computes
 * each type's slot list once and keeps it in a concurrent cache. A second cache holds the fixed
 * wire sizes of nested classes, used to size unsized arrays when reading. A count member leaves a
 * pending value that the next unsized array in the same class consumes, so slot order matters on
 * both sides.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// Turns a message object into its wire bytes and back. The layout is a packed little-endian C
/// struct described by the [Member] attributes:
/// - base-class members come first; inside each class members go in [Member(order)] order;
/// - (s)byte and bool take 1 byte, (u)short 2, (u)int and float 4, (u)long and double 8, an enum
///   the size of its underlying type; a scalar given a length takes that many bytes;
/// - [Member(i, N)] string: N bytes, UTF-8, NUL-padded; a string without a length is NUL-terminated;
/// - [Member(i, N)] T[]: exactly N elements;
/// - [Member(i, "x")] count: written in its own type; the next array member after it is sized by it
///   (MemberAttribute keeps no name, so the pairing is by order);
/// - an array with neither length nor count is written at its actual length and read up to the
///   fixed-size members after it (so it also takes a padded body's trailing zeros);
/// - a nested class is laid out inline; fields without the attribute are not on the wire.
/// Deserialize tolerates a body longer than the message (padding) and reads zeros past its end.
/// Layouts are cached per type; all methods are thread-safe.
/// </summary>
public static class MySerializer
{
    /// <summary>
    /// Scalar covers primitives and enums; Class is any other non-string, non-array type, laid out
    /// inline.
    /// </summary>
    private enum Kind { Scalar, String, Class, Array }

    /// <summary>
    /// One wire member. Instances are shared by every call through the layout cache, and only tail
    /// is assigned after the layout is built.
    /// </summary>
    private sealed class Slot
    {
        public FieldInfo field;
        public Kind kind;
        public Type type;       // field type (element type for arrays)
        public Kind elemKind;
        public int length;      // fixed length from the attribute (0: none)
        public bool isCount;
        /// <summary>
        /// int.MinValue means "not computed yet", because -1 is a real result meaning the size
        /// varies.
        /// </summary>
        public int tail = int.MinValue; // wire size of the slots after this one (-1: varies), set on first use
    }

    private static readonly ConcurrentDictionary<Type, Slot[]> layouts = new ConcurrentDictionary<Type, Slot[]>();
    /// <summary>
    /// Holds the whole wire size of each nested class type, or -1 when one of its slots varies in
    /// size.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, int> fixedSizes = new ConcurrentDictionary<Type, int>();

    public static byte[] Serialize(object obj)
    {
        MemoryStream ms = new MemoryStream(64);
        // A null object gives an empty array.
        if (obj != null)
            WriteObject(ms, obj.GetType(), obj);
        return ms.ToArray();
    }

    public static byte[] Serialize<T>(T obj)
    {
        // Boxing makes obj.GetType() pick the layout, so the runtime type decides it, not T.
        return Serialize((object)obj);
    }

    public static T Deserialize<T>(byte[] data)
    {
        int pos = 0;
        // A null buffer reads as empty. Scalars then come back zero, strings empty and fixed
        // arrays zero-filled, with no exception thrown.
        return (T)ReadObject(data ?? new byte[0], ref pos, typeof(T));
    }

    #region layout
    private static Slot[] GetLayout(Type type)
    {
        return layouts.GetOrAdd(type, BuildLayout);
    }

    private static Slot[] BuildLayout(Type type)
    {
        List<Type> chain = new List<Type>();
        // Insert(0) puts the root base first. For class B : A the chain is [A, B], so A's members
        // precede B's.
        for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            chain.Insert(0, t);
        List<Slot> slots = new List<Slot>();
        foreach (Type t in chain)
        {
            List<KeyValuePair<MemberAttribute, FieldInfo>> fields = new List<KeyValuePair<MemberAttribute, FieldInfo>>();
            // DeclaredOnly picks up each field once, at the class that declares it, and non-public
            // fields are included.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                MemberAttribute attr = f.GetCustomAttribute<MemberAttribute>(false);
                if (attr != null)
                    fields.Add(new KeyValuePair<MemberAttribute, FieldInfo>(attr, f));
            }
            // Equal order numbers fall back to the metadata token, which keeps the order stable
            // between them.
            fields.Sort((a, b) => a.Key.order != b.Key.order ? a.Key.order.CompareTo(b.Key.order) : a.Value.MetadataToken.CompareTo(b.Value.MetadataToken));
            foreach (KeyValuePair<MemberAttribute, FieldInfo> kv in fields)
            {
                // A negative Length counts as no length, and IsArrayLength marks a count member.
                Slot s = new Slot { field = kv.Value, length = Math.Max(0, kv.Key.Length), isCount = kv.Key.IsArrayLength };
                Type ft = kv.Value.FieldType;
                if (ft.IsArray)
                {
                    s.kind = Kind.Array;
                    s.type = ft.GetElementType();
                    s.elemKind = KindOf(s.type);
                }
                else
                {
                    s.kind = KindOf(ft);
                    s.type = ft;
                }
                slots.Add(s);
            }
        }
        return slots.ToArray();
    }

    private static Kind KindOf(Type t)
    {
        if (t == typeof(string))
            return Kind.String;
        if (t.IsPrimitive || t.IsEnum)
            return Kind.Scalar;
        return Kind.Class;
    }

    /// <summary>
    /// Char takes one byte here, so only its low byte goes on the wire. A primitive not listed,
    /// such as IntPtr, throws when the layout is first sized or written.
    /// </summary>
    private static int ScalarSize(Type t)
    {
        if (t.IsEnum)
            t = Enum.GetUnderlyingType(t);
        switch (Type.GetTypeCode(t))
        {
            case TypeCode.Boolean: case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Char: return 1;
            case TypeCode.Int16: case TypeCode.UInt16: return 2;
            case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Single: return 4;
            case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Double: return 8;
        }
        throw new NotSupportedException("MySerializer: unsupported field type " + t);
    }

    /// <summary>Wire size of one element of type t, or -1 when it varies.</summary>
    private static int FixedSize(Type t, Kind kind)
    {
        if (kind == Kind.Scalar)
            return ScalarSize(t);
        if (kind == Kind.String)
            return -1;
        // Strings of unknown size return -1 above. Array elements never carry a length, so a
        // string element always varies.
        return fixedSizes.GetOrAdd(t, ComputeFixedSize);
    }

    private static int ComputeFixedSize(Type t)
    {
        // A nested class has a fixed size only when every one of its slots does.
        return SpanSize(GetLayout(t), 0);
    }

    /// <summary>Wire size of the slots from index start on, or -1 when it varies.</summary>
    private static int SpanSize(Slot[] slots, int start)
    {
        int size = 0;
        for (int i = start; i < slots.Length; i++)
        {
            Slot s = slots[i];
            int n;
            if (s.kind == Kind.Array)
            {
                int e = FixedSize(s.type, s.elemKind);
                // Only an array with a length and fixed-size elements is fixed. For example,
                // [Member(0, 4)] int[] is 16 bytes, while a counted array is -1.
                n = s.length > 0 && e >= 0 ? s.length * e : -1;
            }
            else if (s.kind == Kind.String)
                n = s.length > 0 ? s.length : -1;
            else if (s.kind == Kind.Scalar)
                n = Math.Max(ScalarSize(s.type), s.length);
            else
                n = FixedSize(s.type, s.kind);
            // One varying slot makes the whole span vary.
            if (n < 0)
                return -1;
            size += n;
        }
        return size;
    }

    private static object NewInstance(Type t)
    {
        try
        {
            // The true argument allows a non-public parameterless constructor. Without one,
            // GetUninitializedObject gives zeroed fields, and field initialisers do not run.
            return Activator.CreateInstance(t, true);
        }
        catch (MissingMethodException)
        {
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
    #endregion

    #region write
    private static void WriteObject(MemoryStream ms, Type type, object obj)
    {
        // -1 means no count is waiting. A count slot sets it, and the next unsized array clears
        // it.
        long pending = -1;
        foreach (Slot s in GetLayout(type))
        {
            object value = s.field.GetValue(obj);
            switch (s.kind)
            {
                case Kind.Scalar:
                    WriteScalar(ms, s.type, value, s.length);
                    if (s.isCount)
                        pending = Math.Max(0, ToInt64(value));
                    break;
                case Kind.String:
                    WriteString(ms, (string)value, s.length);
                    break;
                case Kind.Class:
                    // A null nested object is written as a fresh instance, so its bytes still take
                    // their place in the layout.
                    WriteObject(ms, s.type, value ?? NewInstance(s.type));
                    break;
                case Kind.Array:
                    Array arr = (Array)value;
                    int count;
                    // A fixed length wins over a pending count, which stays for a later unsized
                    // array.
                    if (s.length > 0)
                        count = s.length;
                    else if (pending >= 0)
                    {
                        // The count member's value, not the array's length, decides how many
                        // elements go out. For example, count 3 with a 5-element array writes 3,
                        // and count 5 with 3 elements adds 2 default ones.
                        count = (int)pending;
                        pending = -1;
                    }
                    else
                        count = arr == null ? 0 : arr.Length;
                    WriteArray(ms, s, arr, count);
                    break;
            }
        }
    }

    private static void WriteArray(MemoryStream ms, Slot s, Array arr, int count)
    {
        int have = arr == null ? 0 : arr.Length;
        // Byte arrays are written in one block, then zero-filled up to count.
        if (s.type == typeof(byte))
        {
            int n = Math.Min(have, count);
            if (n > 0)
                ms.Write((byte[])arr, 0, n);
            for (int i = n; i < count; i++)
                ms.WriteByte(0);
            return;
        }
        for (int i = 0; i < count; i++)
        {
            // Missing elements are written as null: a zero scalar, an empty NUL-terminated string,
            // or a default instance.
            object e = i < have ? arr.GetValue(i) : null;
            if (s.elemKind == Kind.Scalar)
                WriteScalar(ms, s.type, e, 0);
            else if (s.elemKind == Kind.String)
                WriteString(ms, (string)e, 0);
            else
                WriteObject(ms, s.type, e ?? NewInstance(s.type));
        }
    }

    private static void WriteScalar(MemoryStream ms, Type t, object value, int length)
    {
        int size = ScalarSize(t);
        ulong bits = 0;
        if (value != null)
        {
            if (value is float)
                bits = (uint)BitConverter.SingleToInt32Bits((float)value);
            else if (value is double)
                bits = (ulong)BitConverter.DoubleToInt64Bits((double)value);
            else if (value is bool)
                bits = (bool)value ? 1ul : 0ul;
            else if (value is char)
                bits = (char)value;
            else
                bits = (ulong)ToInt64(value);
        }
        // Bytes are written low first: the int 0x01020304 goes out as 04 03 02 01.
        for (int i = 0; i < size; i++)
            ms.WriteByte((byte)(bits >> (8 * i)));
        // A length above the natural size pads with zero bytes. A smaller length is ignored.
        for (int i = size; i < length; i++)
            ms.WriteByte(0);
    }

    private static void WriteString(MemoryStream ms, string value, int length)
    {
        byte[] bytes = CONST.MyEncoding.GetBytes(value ?? string.Empty);
        if (length <= 0)
        {
            // Without a length, the text is cut at the first embedded NUL and followed by one zero
            // byte.
            int n = Array.IndexOf(bytes, (byte)0);
            ms.Write(bytes, 0, n < 0 ? bytes.Length : n);
            ms.WriteByte(0);
            return;
        }
        // When the encoded text is as long as length or longer, the extra bytes are dropped and no
        // terminator is written.
        int copy = Math.Min(bytes.Length, length);
        ms.Write(bytes, 0, copy);
        for (int i = copy; i < length; i++)
            ms.WriteByte(0);
    }

    private static long ToInt64(object value)
    {
        // ulong is reinterpreted unchecked, so values above long.MaxValue keep their bits. Floats
        // truncate toward zero, so a count of 2.9 gives 2.
        if (value is ulong)
            return unchecked((long)(ulong)value);
        if (value is bool)
            return (bool)value ? 1 : 0;
        if (value is float || value is double)
            return (long)Convert.ToDouble(value);
        return Convert.ToInt64(value);
    }
    #endregion

    #region read
    private static object ReadObject(byte[] data, ref int pos, Type type)
    {
        // Fields without [Member] keep their constructor values, or zeros when there is no
        // parameterless constructor.
        object obj = NewInstance(type);
        long pending = -1;
        Slot[] slots = GetLayout(type);
        for (int index = 0; index < slots.Length; index++)
        {
            Slot s = slots[index];
            switch (s.kind)
            {
                case Kind.Scalar:
                    object v = ReadScalar(data, ref pos, s.type, s.length);
                    if (s.isCount)
                        pending = Math.Max(0, ToInt64(v));
                    // The field gets the raw value read. Only the pending copy is clamped to at
                    // least 0.
                    s.field.SetValue(obj, v);
                    break;
                case Kind.String:
                    s.field.SetValue(obj, ReadString(data, ref pos, s.length));
                    break;
                case Kind.Class:
                    s.field.SetValue(obj, ReadObject(data, ref pos, s.type));
                    break;
                case Kind.Array:
                    int count;
                    if (s.length > 0)
                        count = s.length;
                    else
                    {
                        // Readers can move pos past the end of the data, so the remainder is
                        // clamped at 0.
                        int remain = Math.Max(0, data.Length - pos);
                        int elem = FixedSize(s.type, s.elemKind);
                        // For example, pending 10 with 4-byte elements and 20 bytes left reads 5
                        // elements. When the element size varies, each element is assumed to take
                        // at least one byte.
                        if (pending >= 0)
                        {
                            // A count larger than what the body can hold is cut to what is there.
                            count = (int)Math.Min(pending, remain / Math.Max(1, elem));
                            pending = -1;
                        }
                        else if (elem > 0)
                        {
                            // No size and no count: the array takes what the members after it leave.
                            if (s.tail == int.MinValue)
                                s.tail = SpanSize(slots, index + 1);
                            // For example, 26 bytes left, a tail of 6 and 4-byte elements read
                            // (26-6)/4 = 5 elements, and the last 6 bytes go to the later members.
                            // A varying tail counts as 0, so the array takes everything left.
                            count = Math.Max(0, remain - Math.Max(0, s.tail)) / elem;
                        }
                        else
                            count = -1;
                    }
                    s.field.SetValue(obj, ReadArray(data, ref pos, s, count));
                    break;
            }
        }
        return obj;
    }

    /// <summary>count -1: elements of varying size up to the end of data.</summary>
    private static Array ReadArray(byte[] data, ref int pos, Slot s, int count)
    {
        if (s.type == typeof(byte))
        {
            byte[] bytes = new byte[count];
            int n = Math.Max(0, Math.Min(count, data.Length - pos));
            if (n > 0)
                Buffer.BlockCopy(data, pos, bytes, 0, n);
            // pos moves by the full count even past the data's end, so later members keep their
            // offsets and read as zero.
            pos += count;
            return bytes;
        }
        List<object> items = new List<object>();
        // A negative count loops until pos reaches the end of the data; otherwise the loop runs
        // exactly count times.
        for (int i = 0; count < 0 ? pos < data.Length : i < count; i++)
        {
            if (s.elemKind == Kind.Scalar)
                items.Add(ReadScalar(data, ref pos, s.type, 0));
            else if (s.elemKind == Kind.String)
                items.Add(ReadString(data, ref pos, 0));
            else
                items.Add(ReadObject(data, ref pos, s.type));
        }
        // CreateInstance with the element type gives the field a typed array, such as int[],
        // rather than object[].
        Array arr = Array.CreateInstance(s.type, items.Count);
        for (int i = 0; i < items.Count; i++)
            arr.SetValue(items[i], i);
        return arr;
    }

    private static object ReadScalar(byte[] data, ref int pos, Type t, int length)
    {
        int size = ScalarSize(t);
        ulong bits = 0;
        for (int i = 0; i < size; i++)
        {
            int p = pos + i;
            // Bytes beyond the data read as zero. For example, an int at pos 2 of a 4-byte buffer
            // takes only two real bytes.
            if (p >= 0 && p < data.Length)
                bits |= (ulong)data[p] << (8 * i);
        }
        // pos advances by the larger of the natural size and length, even past the end of the
        // data.
        pos += Math.Max(size, length);
        Type u = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
        object v;
        switch (Type.GetTypeCode(u))
        {
            case TypeCode.Boolean: v = bits != 0; break;
            case TypeCode.Byte: v = (byte)bits; break;
            case TypeCode.SByte: v = unchecked((sbyte)bits); break;
            case TypeCode.Char: v = (char)bits; break;
            case TypeCode.Int16: v = unchecked((short)bits); break;
            case TypeCode.UInt16: v = (ushort)bits; break;
            case TypeCode.Int32: v = unchecked((int)bits); break;
            case TypeCode.UInt32: v = (uint)bits; break;
            case TypeCode.Single: v = BitConverter.Int32BitsToSingle(unchecked((int)bits)); break;
            case TypeCode.Int64: v = unchecked((long)bits); break;
            case TypeCode.UInt64: v = bits; break;
            // Only Double reaches this default, since ScalarSize has already thrown for any other
            // type.
            default: v = BitConverter.Int64BitsToDouble(unchecked((long)bits)); break;
        }
        // Enum.ToObject turns the underlying value back into the field's enum type.
        return t.IsEnum ? Enum.ToObject(t, v) : v;
    }

    private static string ReadString(byte[] data, ref int pos, int length)
    {
        // A pos past the end gives an empty string.
        int start = Math.Min(pos, data.Length);
        int limit = length > 0 ? Math.Min(data.Length, pos + length) : data.Length;
        int end = start;
        while (end < limit && data[end] != 0)
            end++;
        string s = CONST.MyEncoding.GetString(data, start, end - start);
        // A fixed string always moves pos by length, wherever its NUL falls. For example, length
        // 16 over "abc" and zeros gives "abc" and pos + 16. A terminated string moves past its
        // NUL.
        pos = length > 0 ? pos + length : end + 1;
        return s;
    }
    #endregion
}
