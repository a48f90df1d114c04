using System.IO;

/// <summary>
/// Writes records in the layout BinarySerializer reads back (Goods, PetData and chat data): numbers
/// little-endian at their own size, byte arrays raw. bytes is everything written so far.
/// </summary>
public class SerializeWriter : BinaryWriter
{
    public SerializeWriter(Stream stream) : base(stream)
    {
    }

    public byte[] bytes
    {
        get
        {
            Flush();
            MemoryStream ms = BaseStream as MemoryStream;
            if (ms != null)
                return ms.ToArray();
            long at = BaseStream.Position;
            byte[] all = new byte[BaseStream.Length];
            BaseStream.Position = 0;
            BaseStream.Read(all, 0, all.Length);
            BaseStream.Position = at;
            return all;
        }
    }

    /// <summary>
    /// Empties the stream so the writer can start a new record.
    /// </summary>
    public void Clear()
    {
        Flush();
        BaseStream.SetLength(0);
    }
}
