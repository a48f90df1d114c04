using System;

/// <summary>
/// Reads the records of the player, shape and quest data (NetManager.DeserializeData and
/// their SetBaseInfo/SerializerData readers) front to back from a byte array. Numbers are
/// little-endian; a string is an i32 byte length followed by that many bytes of CONST.MyEncoding
/// (UTF-8), as SerializerHelper.ReadString reads it. Reading past the end throws
/// IndexOutOfRangeException, so a bad count cannot loop on made-up data.
/// </summary>
public class BinarySerializer
{
    private readonly byte[] data;
    private int offset;

    public BinarySerializer(byte[] data)
        : this(data, 0)
    {
    }

    public BinarySerializer(byte[] data, int offset)
    {
        this.data = data ?? new byte[0];
        this.offset = offset;
    }

    private int Take(int size)
    {
        if (offset < 0 || size < 0 || offset + size > data.Length)
            throw new IndexOutOfRangeException("BinarySerializer: reading " + size + " bytes at " + offset + " of " + data.Length);
        int at = offset;
        offset += size;
        return at;
    }

    public byte ReadByte()
    {
        return data[Take(1)];
    }

    public sbyte ReadSbyte()
    {
        return unchecked((sbyte)data[Take(1)]);
    }

    public short ReadShort()
    {
        return BitConverter.ToInt16(data, Take(2));
    }

    public int ReadInt()
    {
        return BitConverter.ToInt32(data, Take(4));
    }

    public uint ReadUInt()
    {
        return BitConverter.ToUInt32(data, Take(4));
    }

    public long ReadLong()
    {
        return BitConverter.ToInt64(data, Take(8));
    }

    public ulong ReadULong()
    {
        return BitConverter.ToUInt64(data, Take(8));
    }

    public float ReadFloat()
    {
        return BitConverter.ToSingle(data, Take(4));
    }

    public string ReadString()
    {
        int len = ReadInt();
        if (len <= 0)
            return string.Empty;
        return CONST.MyEncoding.GetString(data, Take(len), len);
    }
}
