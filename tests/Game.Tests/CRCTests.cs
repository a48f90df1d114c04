/*
 * Checks CRC.DataCrc32 against the standard CRC-32 check value for the nine ASCII digits
 * "123456789".
 */
using System.Text;
using Xunit;

public class CRCTests
{
    [Fact]
    public void CheckValueOf123456789()
    {
        uint crc = 0;

        CRC.DataCrc32(Encoding.ASCII.GetBytes("123456789"), 9u, ref crc);

        Assert.Equal(0xCBF43926u, crc);
    }
}
