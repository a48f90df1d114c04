/*
 * Checks the byte layout MySerializer gives game messages and that Deserialize reverses it. The
 * cases cover fixed-width strings, a counted byte array read back from a zero-padded buffer, and a
 * fixed 32-byte name. The last test writes length-prefixed messages straight into GameNet's
 * private receive buffer and calls ReadData twice. It checks that a bad header does not make the
 * next read handle earlier messages again.
 */
using System;
using System.Text;
using Xunit;

public class MySerializerTests
{
    [Fact]
    public void LoginMessageHasTheCStructLayoutAndRoundTrips()
    {
        UserLoginInLoginCmd msg = new UserLoginInLoginCmd();
        // The names carry their own terminator into the field, and the round trip gives them back
        // without it.
        msg.pstrName = "player1\0";
        msg.pstrPassword = "secret\0";
        msg.gmaetype = 3;
        msg.mac = new byte[64];
        msg.mac[0] = 0xAB;
        msg.nettype = 1;

        byte[] bytes = MySerializer.Serialize(msg);

        // The asserts put the name at offset 6 and int fields at 70 and 138, so 142 is 138 plus
        // that last four-byte int.
        Assert.Equal(142, bytes.Length);
        Assert.Equal(104, bytes[0]);
        Assert.Equal(30, bytes[1]);
        Assert.Equal("player1", Encoding.UTF8.GetString(bytes, 6, 7));
        Assert.Equal(0, bytes[6 + 7]);
        Assert.Equal(3, BitConverter.ToInt32(bytes, 70));
        Assert.Equal(1, BitConverter.ToInt32(bytes, 138));

        UserLoginInLoginCmd back = MySerializer.Deserialize<UserLoginInLoginCmd>(bytes);
        Assert.Equal("player1", back.pstrName);
        Assert.Equal("secret", back.pstrPassword);
        Assert.Equal(3, back.gmaetype);
        Assert.Equal(64, back.mac.Length);
        Assert.Equal(0xAB, back.mac[0]);
        Assert.Equal(1, back.nettype);
    }

    [Fact]
    public void CountedArrayRoundTripsThroughAPaddedBody()
    {
        // Built through Activator with nonPublic true, so a non-public parameterless constructor
        // is enough.
        MSGS2C_PLAYERDATAANSWER msg = (MSGS2C_PLAYERDATAANSWER)Activator.CreateInstance(typeof(MSGS2C_PLAYERDATAANSWER), true);
        msg.dwCharID = 77;
        msg.num = 3;
        msg.data = new byte[] { 9, 8, 7 };

        byte[] bytes = MySerializer.Serialize(msg);
        Assert.Equal(6 + 1 + 4 + 4 + 3, bytes.Length);
        // Rounds the length up to a multiple of 8, so 18 bytes become 24; the round trip still
        // gives exactly the three counted bytes.
        byte[] padded = new byte[(bytes.Length + 7) & ~7];
        bytes.CopyTo(padded, 0);

        MSGS2C_PLAYERDATAANSWER back = MySerializer.Deserialize<MSGS2C_PLAYERDATAANSWER>(padded);
        Assert.Equal(77u, back.dwCharID);
        Assert.Equal(3, back.num);
        Assert.Equal(new byte[] { 9, 8, 7 }, back.data);
    }

    [Fact]
    public void FamilyLeaderChangeTakesTheFixed32ByteNameOfItsFamily()
    {
        MSGS2C_FAMILY_QUESTCHANGESHAIKH msg = new MSGS2C_FAMILY_QUESTCHANGESHAIKH();
        msg.leaderid = 7;
        msg.szLeaderName = "Bryn";

        byte[] bytes = MySerializer.Serialize(msg);
        Assert.Equal(6 + 1 + 4 + 32, bytes.Length);
        Assert.Equal("Bryn", MySerializer.Deserialize<MSGS2C_FAMILY_QUESTCHANGESHAIKH>(bytes).szLeaderName);
    }

    [Fact]
    public void MessagesBeforeABadHeaderAreNotHandledAgainOnTheNextRead()
    {
        GameNet net = new GameNet();
        byte[] recv = (byte[])typeof(BaseNet).GetField("RecvBuff", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(net);
        GameTimeTimerUserCmd time = new GameTimeTimerUserCmd();
        time.qwGameTime = 1000000000;
        byte[] body = MySerializer.Serialize(time);
        BitConverter.GetBytes(body.Length).CopyTo(recv, 0);
        body.CopyTo(recv, 4);
        // A header of length 0 after the time message.
        BitConverter.GetBytes(0).CopyTo(recv, 4 + body.Length);
        // The 8 extra bytes are the message's own 4-byte length prefix plus the zero-length header
        // after it.
        net.ReadData(8 + body.Length);

        time.qwGameTime = 5000000000;
        body = MySerializer.Serialize(time);
        BitConverter.GetBytes(body.Length).CopyTo(recv, 0);
        body.CopyTo(recv, 4);
        net.ReadData(4 + body.Length);

        // Had the first message been handled again on the second read, ServerTime would be back at
        // 1000000000, outside this range.
        Assert.InRange(Global.ServerTime, 5000000000ul, 5000600000ul);
    }
}
