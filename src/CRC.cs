/// <summary>
/// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320, as zlib's crc32) of the C2S logic messages
/// (BaseNet.Send). crc carries the running value: start it at 0, and a second call continues the
/// first. The check value of "123456789" is 0xCBF43926.
/// </summary>
public static class CRC
{
    private static readonly uint[] table = MakeTable();

    private static uint[] MakeTable()
    {
        uint[] t = new uint[256];
        for (uint n = 0; n < 256; n++)
        {
            uint c = n;
            for (int k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            t[n] = c;
        }
        return t;
    }

    public static void DataCrc32(byte[] buf, uint len, ref uint crc)
    {
        uint c = ~crc;
        uint n = System.Math.Min(len, (uint)buf.Length);
        for (uint i = 0; i < n; i++)
            c = table[(c ^ buf[i]) & 0xFF] ^ (c >> 8);
        crc = ~c;
    }
}
