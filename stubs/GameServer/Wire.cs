// Stand-in for the game's login server and gateway: the frame layer (header, padding, RC5 / plaintext / XOR4) of one socket.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>The cipher one direction of a socket uses (protocol.md §1.3).</summary>
    public enum Cipher
    {
        Plain,
        Rc5,
        Xor4,
    }

    /// <summary>
    /// One client socket seen from the server. A frame is a u32 LE header (bits 0..15 the body
    /// length, 16..31 flags) and the body; the client pads every frame to 8 bytes and encrypts it
    /// whole, header included (BaseNet.SendData). The server pads its frames the same way, sets no
    /// flag (ZIP would make the client drop the frame) and encrypts with the game's own MyRC5.
    /// </summary>
    public sealed class Wire : IDisposable
    {
        private const int HeadSize = 4;
        private const uint LengthMask = 0xFFFF;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private readonly MyRC5Key rc5Key = MyRC5.RC5_32_set_key(new byte[16]);
        private uint sendCount;

        public Cipher Receive = Cipher.Rc5;
        public Cipher Send = Cipher.Rc5;
        public uint XorKey;
        public readonly string Name;

        /// <summary>
        /// Listens on the loopback port and serves each client on its own thread, named prefix#n,
        /// until the listener is stopped.
        /// </summary>
        public static TcpListener Listen(int port, string prefix, Action<TcpClient, string> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                int n = 0;
                while (true)
                {
                    TcpClient c;
                    try
                    {
                        c = listener.AcceptTcpClient();
                    }
                    catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                    {
                        return;
                    }
                    string name = prefix + "#" + (++n);
                    new Thread(() => serve(c, name)) { IsBackground = true, Name = name }.Start();
                }
            }) { IsBackground = true, Name = prefix + "-accept" }.Start();
            return listener;
        }

        public Wire(TcpClient client, string name)
        {
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
            Name = name;
        }

        /// <summary>
        /// Reads one frame and returns its body (the message with the client's padding), or null
        /// when the client closed the socket.
        /// </summary>
        public byte[] ReadFrame()
        {
            // Every client frame is a whole number of 8-byte blocks, so the first block holds the
            // header whatever the cipher.
            byte[] first = new byte[8];
            if (!ReadExactly(first, 0, 8))
                return null;
            Decrypt(first, 0, 8);
            uint header = BitConverter.ToUInt32(first, 0);
            int bodyLen = (int)(header & LengthMask);
            int total = HeadSize + bodyLen;
            if (bodyLen < 2)
                throw new InvalidDataException(Name + ": frame body shorter than 2 bytes (header 0x" + header.ToString("X8") + ")");
            int padded = (total + 7) & ~7;
            byte[] frame = new byte[padded];
            Buffer.BlockCopy(first, 0, frame, 0, 8);
            if (padded > 8)
            {
                if (!ReadExactly(frame, 8, padded - 8))
                    return null;
                Decrypt(frame, 8, padded - 8);
            }
            byte[] body = new byte[bodyLen];
            Buffer.BlockCopy(frame, HeadSize, body, 0, bodyLen);
            return body;
        }

        /// <summary>Serializes a game message with MySerializer and sends it as one frame.</summary>
        public void SendMessage(NullUserCmd msg)
        {
            lock (sendLock)
            {
                msg.dwTimestamp = sendCount++;
                SendBytes(MySerializer.Serialize(msg));
            }
        }

        /// <summary>Sends a serialized message as one padded frame with the current send cipher.</summary>
        public void SendBytes(byte[] message)
        {
            int len = (message.Length + HeadSize + 7) & ~7;
            if (len - HeadSize > LengthMask)
                throw new InvalidOperationException(Name + ": message of " + message.Length + " bytes does not fit a frame");
            byte[] frame = new byte[len];
            BitConverter.GetBytes((uint)(len - HeadSize)).CopyTo(frame, 0);
            message.CopyTo(frame, HeadSize);
            lock (sendLock)
            {
                switch (Send)
                {
                    case Cipher.Rc5:
                        for (int i = 0; i < len; i += 8)
                            MyRC5.RC5_32_encrypt(ref frame, i, rc5Key);
                        break;
                    case Cipher.Xor4:
                        MyRC5.XOR4_encrypt(ref frame, len, XorKey);
                        break;
                }
                stream.Write(frame, 0, len);
                stream.Flush();
            }
        }

        private void Decrypt(byte[] buf, int offset, int count)
        {
            switch (Receive)
            {
                case Cipher.Rc5:
                    for (int i = offset; i < offset + count; i += 8)
                        MyRC5.RC5_32_decrypt(ref buf, i, rc5Key);
                    break;
                case Cipher.Xor4:
                    // XOR4 works on 4-byte words aligned to the stream start; every frame is a whole
                    // number of 8-byte blocks, so a block at offset is aligned too.
                    byte[] part = new byte[count];
                    Buffer.BlockCopy(buf, offset, part, 0, count);
                    MyRC5.XOR4_encrypt(ref part, count, XorKey);
                    Buffer.BlockCopy(part, 0, buf, offset, count);
                    break;
            }
        }

        private bool ReadExactly(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n;
                try
                {
                    n = stream.Read(buf, offset, count);
                }
                catch (IOException)
                {
                    return false;
                }
                if (n <= 0)
                    return false;
                offset += n;
                count -= n;
            }
            return true;
        }

        public void Dispose()
        {
            try
            {
                client.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
