/*
 * Maintains one TCP client connection to a server: it frames, encrypts and sends outgoing
 * messages, and it reassembles, decrypts and dispatches incoming ones. Connect resolves the
 * endpoint and starts an asynchronous connect, then ConnectCallback starts a receive loop in which
 * ReceiveCallback hands each chunk to ReadData and re-arms BeginReceive. ReadData collects bytes
 * in RecvCache and decrypts whole 8-byte groups into dataBuff, using RC5 under loginkey while
 * bLoginRecv is set or a 4-byte XOR after SetGatewayInitOK. It then splits dataBuff into frames
 * with ReadHead and ReadBody and answers, handles or queues each message. Outgoing bytes pass
 * through Send or SendNoCRC, which stamp a sequence number, then through SendData, which pads and
 * encrypts them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;


/// <summary>
/// Code checks at runtime whether an instance is a LoginNet or a GameNet to choose which LoginState
/// value to set and which log text to write.
/// </summary>
public class BaseNet
{
    // max 16 bit length
    private const uint PACKET_MAX_SIZE = 65535u;
    /// <summary>
    /// High bit of the 32-bit frame header. SendData sets it on every outgoing frame, and ReadHead
    /// keeps it as part of flags without testing it.
    /// </summary>
    private const uint PACKET_FLAG_ENC = 2147483648u;
    /// <summary>
    /// Header bit tested in ReadData: a frame carrying it is consumed from the stream, but it is
    /// not dispatched.
    /// </summary>
    private const uint PACKET_FLAG_ZIP = 1073741824u;

    /// <summary>
    /// Capacity of RecvCache, and half the capacity of dataBuff. ReadData drops a whole received
    /// chunk if adding it would push cacheLength past this size.
    /// </summary>
    private const int MAX_BUFLEN = 131072;

    /// <summary>
    /// Incremented on each header read; used only in logging.
    /// </summary>
    private uint getIndex = 0;
    /// <summary>
    /// Added to MsgOffset and written into bytes 2–5 of each outgoing message longer than 6 bytes,
    /// then post-incremented. Clear resets it to zero.
    /// </summary>
    private uint sendIndex = 0;
    /// <summary>
    /// Base of the outgoing sequence numbers, set by SetGatewayInitOK. For example, an offset of
    /// 100 gives the stamps 100, 101 and 102 to the first three sends after a Clear.
    /// </summary>
    public uint MsgOffset { private get; set; }
    public string Ip = "127.0.0.1";
    public int Port = 12345;
    /// <summary>
    /// Running total of bytes received in ReceiveCallback plus bytes reported sent in SendCallback.
    /// </summary>
    public ulong msgTotalBytes = 0;
    /// <summary>
    /// When true, ReadData decrypts incoming groups with RC5. It is checked before bGatewayInitOK,
    /// so it takes precedence over the XOR mode.
    /// </summary>
    public bool bLoginRecv = false;
    /// <summary>
    /// Starts true and Clear sets it back to true, so outgoing traffic uses RC5 until
    /// SetHasLogin(false) is called.
    /// </summary>
    private bool bLoginSend = true;
    // 网关初始化是否完成
    private bool bGatewayInitOK = false;
    // RC5密匙
    private List<byte> loginkey;
    /// <summary>
    /// The same key is passed to XOR4_encrypt for both outgoing and incoming data once
    /// bGatewayInitOK is set.
    /// </summary>
    private uint xorKey = 0;

    /// <summary>
    /// Turns on XOR mode for any direction whose RC5 flag is off, and sets the sequence base. Clear
    /// resets the flag but not the key or the offset, so after a reconnect this must be called
    /// again.
    /// </summary>
    public void SetGatewayInitOK(uint key, uint offset)
    {
        bGatewayInitOK = true;
        xorKey = key;
        MsgOffset = offset;
    }

    #region Tcp变量

    private NetState _state;
    /// <summary>
    /// Every frame starts with a 4-byte header read with BitConverter: the low 16 bits give the
    /// body length and the high 16 bits carry the flags.
    /// </summary>
    private const uint HeadSize = 4u;
    private System.Net.IPEndPoint ServerInfo;
    private Socket ClientSocket;
    private int timeOut = 5000;

    /// <summary>
    /// Clear replaces this with a MAX_BUFLEN-sized array. BeginReceive always fills it from index
    /// 0.
    /// </summary>
    private byte[] RecvBuff = new byte[65535];              // 每次从Socket取的数据大小
    private byte[] RecvCache = new byte[MAX_BUFLEN];        // Socket数据缓存不定长，头标识(16 bit dataSize|16 bit Flags)
    public bool IsConnecting = false;
    /// <summary>
    /// Holds decrypted bytes that have not been parsed yet. It is twice the size of RecvCache, so
    /// one full cache can be appended behind leftover data.
    /// </summary>
    private byte[] dataBuff = new byte[MAX_BUFLEN * 2];     // 数据存储，合并包内多包时用到
    /// <summary>
    /// Count of received bytes in RecvCache that are not yet decrypted. In an encrypted mode,
    /// ReadData leaves fewer than 8 of them.
    /// </summary>
    int cacheLength = 0;
    /// <summary>
    /// Count of decrypted bytes in dataBuff that are not yet parsed into frames.
    /// </summary>
    int dataLength = 0;

    int recvBuffSize = 0;
    /// <summary>
    /// Body length of the current frame. It is kept between ReadData calls when a header has been
    /// read but its body has not fully arrived.
    /// </summary>
    int dataSize = 0;

    int encryption = 0;
    /// <summary>
    /// Parser state: 0 means a header is expected and 1 means a body is expected. It persists
    /// across ReadData calls, so a frame can span several received chunks.
    /// </summary>
    byte buffState = 0;

    /// <summary>
    /// Upper 16 bits of the last header read, tested for PACKET_FLAG_ZIP when the body is handled.
    /// </summary>
    uint flags = 0;
    byte[] DataTemp = new byte[4];
    private byte[] temps = new byte[4];
    #endregion
    public BaseNet()
    {
        MsgOffset = 0;
        State = NetState.Null;
        IsConnecting = false;
        bLoginSend = true;
        loginkey = new List<byte>();
        dataLength = 0;
        // The socket created here is replaced by Connect, which builds a new one for the resolved
        // address family.
        Init();
    }

    /// <summary>
    /// Static, so it is shared by every BaseNet instance. Send waits on it after BeginSend, and
    /// SendCallback sets it.
    /// </summary>
    private static ManualResetEvent sendDone = new ManualResetEvent(false);

    public NetState State
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }

    #region TCP相关

    /// <summary>
    /// Chooses whether SendData uses RC5. Passing false leaves the XOR or plain path, depending on
    /// bGatewayInitOK.
    /// </summary>
    public void SetHasLogin(bool islogin)
    {
        bLoginSend = islogin;
    }

    /// <summary>
    /// Resets the parser, the counters and the encryption flags. It leaves loginkey, xorKey,
    /// MsgOffset and the socket untouched.
    /// </summary>
    public void Clear()
    {
        recvBuffSize = 0;

        RecvBuff = new byte[MAX_BUFLEN];

        IsConnecting = false;

        State = NetState.Null;

        getIndex = 0; sendIndex = 0;
        msgTotalBytes = 0;
        bLoginSend = true;
        bLoginRecv = false;
        bGatewayInitOK = false;

        dataLength = 0;
        buffState = 0;
        cacheLength = 0;
        dataSize = 0;
    }
    /// <summary>
    /// 初始化网络
    /// </summary>
    private void Init()
    {
        ClientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
    }

    public bool IsConnect()
    {
        // Socket.Connected reflects the state as of the socket's last operation, not a live check.
        return ClientSocket != null && ClientSocket.Connected;
    }

    public void Connect(string Ip, int Port)
    {
        this.Ip = Ip;
        this.Port = Port;
        // Stores the target address first, because the parameterless Connect reads Ip and Port
        // from the fields.
        Connect();
    }

    public void Connect()
    {
        try
        {
            IsConnecting = true;
            IPAddress ip;
            // A literal address is used directly. Otherwise a blocking DNS lookup runs, and the
            // loop takes only the first address it returns.
            if (IPAddress.TryParse(Ip, out ip))
            {
                ServerInfo = new IPEndPoint(ip, Port);
            }
            else
            {
                IPHostEntry entry = Dns.GetHostEntry(Ip);
                for (int i = 0; i < entry.AddressList.Length; i++)
                {
                    ServerInfo = new IPEndPoint(entry.AddressList[i], Port);
                    break;
                }
            }
            if (this is LoginNet)
            {
                LoginState.SetState(ELoginState.LS_Connecting);
            }
            else if (this is GameNet)
            {
                LoginState.SetState(ELoginState.GS_Connecting);
            }

            // If the lookup returned no addresses, ServerInfo keeps its previous value. If that
            // value is null, the socket creation below throws and the catch path runs.
            if (LOG.Log && ServerInfo != null)
                Debug.Log("开始连接：" + ServerInfo.ToString());
            // The socket is rebuilt with the resolved address family, so both IPv4 and IPv6
            // endpoints can be reached.
            ClientSocket = new Socket(ServerInfo.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // Completion runs ConnectCallback on a thread-pool thread, so IsConnecting stays true
            // until that callback finishes.
            ClientSocket.BeginConnect(ServerInfo, new AsyncCallback(ConnectCallback), ClientSocket);
        }
        catch (System.Exception e)
        {
            IsConnecting = false;
            State = NetState.Error;
            if (this is LoginNet)
            {
                if (LOG.LogError)
                    Debug.LogError("登陆流程：连接登录服务器失败:" + e.ToString());
            }
            else if (this is GameNet)
            {
                if (LOG.LogError)
                    Debug.LogError("登陆流程：连接游戏服务器失败:" + e.ToString());
            }
            if (LOG.LogError)
                Debug.LogError("Error  " + e.ToString());
            // Quit clears the socket and the parser state before the wait UI is shown.
            Quit();
            UnitySingleton<UIManager>.Instance.ShowServerWait(true, 3);
        }
    }

    /// <summary>
    /// Unlike Quit, this does not call Clear or null the field, so the parser and encryption state
    /// survive.
    /// </summary>
    public void Disconnect()
    {
        if (ClientSocket == null)
            return;
        if (ClientSocket.Connected)
            ClientSocket.Disconnect(false);
        ClientSocket.Close();
    }
    public void Quit()
    {
        try
        {
            // Clear also runs in the finally block, so the state is reset even if Shutdown or
            // Close throws.
            State = NetState.Null;
            IsConnecting = false;
            if (ClientSocket == null)
                return;
            if (ClientSocket.Connected)
                ClientSocket.Shutdown(SocketShutdown.Both);
            ClientSocket.Close();
            ClientSocket = null;
            Clear();
        }
        catch (System.Exception e)
        {
            if (LOG.LogError)
                Debug.LogError(e.ToString());
        }
        finally
        {
            Clear();
            ClientSocket = null;
        }
    }

    private void ConnectCallback(IAsyncResult ar)
    {
        try
        {
            // EndConnect throws on a failed connect, which sends control to the catch block and
            // sets State to Error.
            ClientSocket.EndConnect(ar);
            if (IsConnect())
            {
                // Receiving starts before the success state is published, so data that arrives
                // right away is already being read.
                ReceiveAsync();
                if (this is LoginNet)
                {
                    LoginState.SetState(ELoginState.LS_Connect_Success);
                }
                else if (this is GameNet)
                {
                    LoginState.SetState(ELoginState.GS_Connect_Success);
                }
            }
            else
            {
                if (this is LoginNet)
                {
                    LoginState.SetState(ELoginState.LS_Connect_Fail);
                }
                else if (this is GameNet)
                {
                    LoginState.SetState(ELoginState.GS_Connect_Fail);
                }
                if (LOG.LogError)
                    Debug.LogError("Error  没有连接上服务器！");
            }
            IsConnecting = false;
        }
        catch (System.Exception e)
        {
            State = NetState.Error;
            IsConnecting = false;
            if (this is LoginNet)
            {
                LoginState.SetState(ELoginState.LS_Connect_Fail);
            }
            else if (this is GameNet)
            {
                LoginState.SetState(ELoginState.GS_Connect_Fail);
            }
            if (LOG.LogError)
                Debug.LogError("Error  没有连接上服务器:" + e.ToString());
        }
    }

    private void ReceiveAsync()
    {
        try
        {
            ClientSocket.BeginReceive(RecvBuff, 0, RecvBuff.Length, 0,
                new AsyncCallback(ReceiveCallback), ClientSocket);
        }
        catch (System.Exception e)
        {
            if (this is LoginNet)
            {
                if (LOG.LogError)
                    Debug.LogError("登陆流程：接收消息异常:" + e.ToString());
            }
            if (LOG.LogError)
                Debug.LogError(e.ToString());
        }
    }

    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            if (ClientSocket == null)
            {
                if (LOG.LogError)
                    Debug.LogError("ReceiveCallback. ClientSocket is null");
                return;
            }
            if (!ClientSocket.Connected)
            {
                if (LOG.LogError)
                    Debug.LogError((this is GameNet) + " ： ClientSocket is unConnected.");
                return;
            }
            int length = ClientSocket.EndReceive(ar);
            // A zero-length read means the peer closed the connection, so Quit tears everything
            // down.
            if (length > 0)
            {
                msgTotalBytes += (ulong)length;
                ReadData(length);
                // The next receive is posted only after ReadData returns. This keeps a single
                // receive outstanding, so RecvBuff is not overwritten while it is being parsed.
                ClientSocket.BeginReceive(RecvBuff, 0, RecvBuff.Length, 0,
              new AsyncCallback(ReceiveCallback), ClientSocket);
            }
            else
            {
                Quit();
                if (LOG.LogError)
                    Debug.LogError((this is GameNet) + " This ClientSocket is close.");
            }
        }
        catch (System.Exception e)
        {
            if (this is LoginNet)
            {
                if (LOG.LogError)
                    Debug.LogError("登陆流程：接收消息回调异常:" + e.ToString());
            }
            if (LOG.LogError)
                Debug.LogError((this is GameNet) + " Exception " + e);
            Quit();
        }
    }
    /// <summary>
    /// 从socket收到一次数据
    /// </summary>
    /// <param name="len">数据长度</param>
    public void ReadData(int len)
    {
        // On overflow the new chunk is discarded and the cached bytes stay as they were.
        if (cacheLength + len > RecvCache.Length)
        {
            if (LOG.LogError)
                Debug.LogError("Recv Cache Overflow!!!");
            return;
        }
        //  把当前收到的消息 copy 到缓存 RecvCache
        System.Array.Copy(RecvBuff, 0, RecvCache, cacheLength, len);
        // 累加数据长度
        cacheLength += len;

        // Fewer than 8 bytes cannot form a cipher group, so the bytes stay cached until more
        // arrive. The same wait applies in the unencrypted mode.
        if (cacheLength < 8)
        {
            if (LOG.Log)
                Debug.Log("The length is too short. length:   " + cacheLength);
            return;
        }
        //copy 出 有效组
        int length = cacheLength;

        if (bLoginRecv)
        {
            // 登录服务器
            int groups = cacheLength / 8;
            length = groups * 8;
            MyRC5Key pRC5 = new MyRC5Key();
            byte[] initKey = new byte[16];
            // The RC5 key schedule is rebuilt from loginkey on every call.
            initKey = GetKey(loginkey, 16);
            pRC5 = MyRC5.RC5_32_set_key(initKey);
            initKey = null;

            for (int i = 0; i < groups; i++)
            {
                MyRC5.RC5_32_decrypt(ref RecvCache, i * 8, pRC5);
            }
        }
        else if (bGatewayInitOK)
        {
            // 网关
            int groups = cacheLength / 8;
            length = groups * 8;
            // XOR4_encrypt is symmetric, so the same call decrypts.
            MyRC5.XOR4_encrypt(ref RecvCache, length, xorKey);
        }

        System.Array.Copy(RecvCache, 0, dataBuff, dataLength, length);
        dataLength += length;

        // 把缓存的剩余数据放到RecvCache头部
        if (cacheLength - length > 0)
        {
            // Moves the undecrypted tail to the front, so the next chunk is appended right after
            // it.
            System.Array.Copy(RecvCache, length, RecvCache, 0, cacheLength - length);
            cacheLength -= length;
        }
        else
        {
            cacheLength = 0;
        }
        
        // 解析消息

        // 解析目标的开始偏移
        int Offset = 0;
        
        // 取底层消息组
        while (Offset < dataLength)
        {
            // 读数据头
            if (buffState == 0)
            {
                // A header needs 4 bytes. With fewer, the loop stops and buffState stays 0.
                if (Offset + HeadSize > dataLength)
                    break;
                dataSize = ReadHead(ref Offset, out flags);
            }
            // 读数据身
            if (buffState == 1)
            {
                // The body must hold at least the two command bytes read below. When it does not,
                // the header is dropped and parsing stops for this call.
                if (dataSize < 2)
                {
                    if (LOG.LogError)
                        Debug.LogError("数据长度小于2");
                    buffState = 0;
                    break;
                }
                else if (dataSize > MAX_BUFLEN)
                {
                    if (LOG.LogError)
                        Debug.LogError("数据长度大于64K");
                    buffState = 0;
                    break;
                }
                else if (dataSize + Offset > dataLength)
                {
                    break;
                }
                else
                {
                    // This local shadows the dataBuff field and holds only this frame's body.
                    byte[] dataBuff = ReadBody(ref Offset);

                    // ZIP压缩消息，跳过
                    byte[] byteUnCompress = null;
                    uint uLength = 0;
                    bool isUnzipped = false;
                    // Frames with the ZIP flag are consumed but produce no message.
                    if ((flags & PACKET_FLAG_ZIP) > 0)
                    {
                        byteUnCompress = null;
                    }
                    else
                    {
                        byteUnCompress = new byte[dataSize];
                        dataBuff.CopyTo(byteUnCompress, 0);
                        dataBuff = null;
                        uLength = (uint)(dataSize);
                        isUnzipped = true;
                    }
                    if (isUnzipped)
                    {
                        // The first two body bytes select the command and its parameter.
                        byte msghead = byteUnCompress[0];
                        byte msgbody = byteUnCompress[1];
                        // A 0/0 command is answered straight away with a NullUserCmd sent without
                        // a CRC.
                        if (msghead == 0 && msgbody == 0)
                        {
                            NullUserCmd NullMsg = new NullUserCmd();
                            SendNoCRC(MySerializer.Serialize(NullMsg));
                        }
                        else if (msghead == 3 && msgbody == 1)
                        {
                            if (LOG.Log)
                                Debug.LogWarning("//todo Get a DATA_USERCMD");
                        }
                        else if (msghead == 2)
                        {//Time 时间命令
                            CmdInfo info = new CmdInfo(byteUnCompress);
                            OnTimeMessage(info);
                        }
                        else
                        {
                            CmdInfo info = new CmdInfo(byteUnCompress);
                            // Any other command is handed to NetManager's queue, which is called
                            // from this socket callback thread.
                            UnitySingleton<NetManager>.Instance.EnqueueMsg(info);
                        }
                    }
                }
            }
        }
        // Keeps the unparsed tail. For example, with a dataLength of 30 and an Offset of 24, 6
        // bytes move to the front and dataLength becomes 6.
        if (dataLength - Offset > 0)
        {
            System.Array.Copy(dataBuff, Offset, dataBuff, 0, dataLength - Offset);
            dataLength -= Offset;
            TestLog.Print("dataLength :" + dataLength + " .offset:" + Offset);
        }
        else
        {
            dataLength = 0;
        }
    }

    private void OnTimeMessage(CmdInfo cmd)
    {
        // cmd.Param selects the time sub-command. Unknown values are ignored.
        switch (cmd.Param)
        {
            case (byte)CMD.TIME0_TIMER_USERCMD_PARA.PING_TIME:
                {
                    PingMsg(cmd);
                }
                break;
            case (byte)CMD.TIME0_TIMER_USERCMD_PARA.GAMETIME_TIMER:
                {
                    GameTimeTimerUserCmd value = MySerializer.Deserialize<GameTimeTimerUserCmd>(cmd.body);
                    Global.ServerTime = value.qwGameTime;
                    if (LOG.Log)
                        Debug.LogWarning("This is a Time cmd.");

                }
                break;
            case (byte)CMD.TIME0_TIMER_USERCMD_PARA.REQ_GAMETIME_TIMER:
                {
                    UserGameTimeTimerUserCmd ugt = new UserGameTimeTimerUserCmd();
                    ugt.qwGameTime = Global.ServerTime;
                    // The reply always goes through NetManager's GameNet, whichever instance
                    // received the request.
                    UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(ugt));
                    if (LOG.Log)
                        Debug.LogWarning("This is a Request Time cmd.");
                }
                break;
            default:
                break;
        }
    }

    private void PingMsg(CmdInfo cmd)
    {
        stPingTimeTimerUserCmd gameTimeTimer = MySerializer.Deserialize<stPingTimeTimerUserCmd>(cmd.body);
        // The ping time is ServerTime minus the dwTime in the message, so it depends on ServerTime
        // having been set by an earlier GAMETIME_TIMER.
        Global.TimePing = Global.ServerTime - gameTimeTimer.dwTime;
        UnitySingleton<NetManager>.Instance.SetHeartbeat();
    }

    public int ReadHead(ref int offset, out uint flags)
    {
        getIndex++;
        // For example, header bytes 10 00 00 80 read little-endian give 0x80000010: flags become
        // 0x80000000 and the length is 16.
        uint res = BitConverter.ToUInt32(dataBuff, offset);
        // FLAG mask
        flags = res & 0xffff0000;
        // MASK & 0000FFFF PACKET_MAX_SIZE 65535u;
        res = res & PACKET_MAX_SIZE;
        offset += 4;
        // Switches the parser to expect a body. ReadBody switches it back.
        buffState = 1;
        TestLog.Print("ReadHead : " + res);
        return (int)res;
    }

    public byte[] ReadBody(ref int offset)
    {
        // The caller must already have checked that dataSize bytes are available from offset.
        byte[] body = new byte[dataSize];
        System.Array.Copy(dataBuff, offset, body, 0, dataSize);
        offset += dataSize;

        buffState = 0;
        return body;
    }

    private void Send(byte[] buff, int length)
    {
        // With no live socket, the message is dropped. On the map or login scene NetManager is
        // also told the client is offline.
        if (ClientSocket == null || !ClientSocket.Connected)
        {
            if (LOG.LogError)
                Debug.LogError("ClientSocket is null or ClientSocket unConnected.");
            if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP || SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN)
            {
                UnitySingleton<NetManager>.Instance.OnOffline(false);
            }
            return;
        }
        // The lock serializes senders on this instance. Waiting on sendDone inside it makes each
        // caller block until SendCallback runs.
        lock (this)
        {
            try
            {
                byte[] buffer = SendData(buff, buff.Length);

                ClientSocket.BeginSend(buffer, 0, buffer.Length, 0,
                 new AsyncCallback(SendCallback), ClientSocket);

                sendDone.WaitOne();
            }
            catch (System.Exception e)
            {
                if (this is LoginNet)
                {
                    if (LOG.LogError)
                        Debug.LogError("登陆流程：消息发送异常:" + e.ToString());
                }
                if (LOG.LogError)
                    Debug.LogError(e.Message);
                Quit();
            }
        }
    }

    #region test  问题验证
    private byte[] SendData(byte[] buff, int length)
    {
        byte[] buffResult;
        // 消息的长度（长度位） 低16位
        uint flags;
        uint extraFlags = 0;
        // 4 header bytes are added to the message length before padding.
        int len = length + 4;

        // 加密Padding
        // 扩充到8的整数倍
        len = (len + 7) & ~7;
        // 建立一个新的byte[]，这个byte[]的长度是一个定长的BLOCK长度（8的长度）
        buffResult = new byte[len];
        // 加密位(32)
        flags = (uint)(len - 4) | extraFlags;
        // The length written into the header excludes the header itself but includes the padding.
        flags |= PACKET_FLAG_ENC;
        // 把长度位->长度位后面的空间
        BitConverter.GetBytes(flags).CopyTo(buffResult, 0);
        // 讲消息包中的数据部分->长度位后面的空间
        buff.CopyTo(buffResult, 4);

        /*** 把关键的8字节代码加密了 ***/
        // 加密块--按8子字节
        int groups = len / 8;
        // RC5 takes precedence over XOR. With neither flag set, the frame goes out unencrypted.
        if (bLoginSend)
        {
            // 密匙中的有效数--8
            MyRC5Key pRC5;
            byte[] initKey = new byte[16];
            initKey = GetKey(loginkey, 16);
            pRC5 = MyRC5.RC5_32_set_key(initKey);
            initKey = null;

            for (int i = 0; i < groups; i++)
            {
                MyRC5.RC5_32_encrypt(ref buffResult, i * 8, pRC5);//分块加密
            }
        }
        else if (bGatewayInitOK)
        {
            // The XOR covers the header as well as the body, matching ReadData, which decrypts
            // before reading headers.
            MyRC5.XOR4_encrypt(ref buffResult, len, this.xorKey);
        }
        return buffResult;
    }
    #endregion

    public void SendNoCRC(byte[] buff)
    {
        // Stamps MsgOffset plus the current counter into bytes 2–5 when the message is at least 7
        // bytes long. The counter advances even when nothing is stamped.
        temps = BitConverter.GetBytes(MsgOffset + sendIndex++);
        if (buff.Length > 6)
        {
            buff[2] = temps[0];
            buff[3] = temps[1];
            buff[4] = temps[2];
            buff[5] = temps[3];
        }
        Send(buff, buff.Length);
    }
    public void Send(byte[] buff)
    {
        temps = BitConverter.GetBytes(MsgOffset + sendIndex++);
        if (buff.Length > 6)
        {
            buff[2] = temps[0];
            buff[3] = temps[1];
            buff[4] = temps[2];
            buff[5] = temps[3];
        }

        // The message is deserialized only to carry crclen and crc32. The work itself is done on
        // the raw bytes.
        MSGC2LOGIC msg = MySerializer.Deserialize<MSGC2LOGIC>(buff);
        uint t = 0;
        msg.crclen = (uint)buff.Length;
        msg.crc32 = 0;
        // For messages longer than 14 bytes, the total length is written into bytes 10–13 before
        // the CRC is taken, so the CRC covers it.
        if (msg.crclen > 14)
        {
            temps = System.BitConverter.GetBytes(msg.crclen);
            buff[10] = temps[0];
            buff[11] = temps[1];
            buff[12] = temps[2];
            buff[13] = temps[3];

        }
        // The CRC is computed over the whole buffer as it stands, then written into bytes 6–9. For
        // messages of 14 bytes or fewer it is computed but not stored.
        CRC.DataCrc32(buff, msg.crclen, ref t);
        msg.crc32 = t;
        if (msg.crclen > 14)
        {
            temps = System.BitConverter.GetBytes(msg.crc32);
            buff[6] = temps[0];
            buff[7] = temps[1];
            buff[8] = temps[2];
            buff[9] = temps[3];
        }

        Send(buff, buff.Length);
    }

    private void SendCallback(IAsyncResult ar)
    {
        try
        {
            SocketError error;
            int bytesSent = ClientSocket.EndSend(ar, out error);
            msgTotalBytes += (ulong)(bytesSent);
            // sendDone is set on success and in the catch block, so the sender blocked in Send is
            // released either way.
            sendDone.Set();
            TestLog.Print("Socket Send: " + error + ". send bytes: " + bytesSent);
        }
        catch (System.Exception e)
        {
            if (LOG.LogError)
                Debug.LogError("登陆流程：消息发送回调异常:" + e.ToString());
            TestLog.Print("Exception SendCallback: " + e.Data.ToString());
            Quit();
            sendDone.Set();
        }
    }

    /// <summary>
    /// 设置登陆服务器第一次用的key
    /// </summary>
    public void SetUseLoginServerFirstKey()
    {
        // Replaces loginkey with a fixed 16-byte table. GetKey reads it whenever an RC5 schedule
        // is built.
        loginkey.Clear();

        byte[] code = new byte[]
           {
              0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
              0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
           }; 

        if (LOG.Log) Debug.Log("key length" + code.Length);
        for (int i = 0; i < 16; i++)
        {
            loginkey.Add(code[i]);
        }
    }
    /// <summary>
    /// loginkey重合作用
    /// </summary>
    public void SetUseGatewayServerFirstKey()
    {
        // Replaces loginkey with a fixed 16-byte table of the same length as the login one.
        loginkey.Clear();

        byte[] code = new byte[]
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        for (int i = 0; i < 16; i++)
        {
            loginkey.Add(code[i]);
        }
    }

    /// <summary>
    /// 从key列表里读取定长度key
    /// </summary>
    /// <param name="origin">原始密匙</param>
    /// <param name="len">截取的长度</param>
    /// <returns></returns>
    private byte[] GetKey(List<byte> origin, int len)
    {
        // Copies at most len bytes. If origin is shorter, the remaining bytes keep their default
        // value.
        byte[] kb = new byte[len];
        for (int i = 0; i < len; i++)
        {
            if (i >= origin.Count)
                break;
            kb[i] = origin[i];
        }
        return kb;
    }

    /// <summary>
    /// 读取一次消息体(根据数据头长度)
    /// </summary>
    /// <param name="offset"></param>
    /// <returns></returns>
    public byte[] ReadBodyOld(int offset)
    {
        // Reads from RecvBuff using the mode that ReadHeadOld left in encryption, so ReadHeadOld
        // must be called first.
        int len = dataSize - 4;
        if (offset + len > recvBuffSize)
        {
            if (LOG.LogError)
                Debug.LogError("长度不足.  offset:" + offset + " .dataSize:" + dataSize + " .recvBuffSize:" + recvBuffSize);
            return null;
        }
        byte[] dataBuff = null;
        byte[] data = new byte[len];
        int groups = 0;
        if (encryption == 1)
        {
            // Rounds the byte count up to whole 8-byte groups. For example, a len of 13 copies 16
            // bytes and decrypts 2 groups before trimming back to 13.
            groups = (len + 7) & ~7;
            dataBuff = new byte[groups];
            System.Array.Copy(RecvBuff, offset, dataBuff, 0, groups);
            groups = groups / 8;
            MyRC5Key pRC5 = new MyRC5Key();
            byte[] initKey = new byte[16];
            initKey = GetKey(loginkey, 16);
            pRC5 = MyRC5.RC5_32_set_key(initKey);
            initKey = null;
            for (int i = 0; i < groups; i++)
            {
                MyRC5.RC5_32_decrypt(ref dataBuff, i * 8, pRC5);
            }
        }
        else if (encryption == 2)
        {
            if (bGatewayInitOK)
            {
                groups = (len + 7) & ~7;
                dataBuff = new byte[groups];
                System.Array.Copy(RecvBuff, offset, dataBuff, 0, groups);
                MyRC5.XOR4_encrypt(ref dataBuff, groups, this.xorKey);
            }
        }
        else
        {
            System.Array.Copy(RecvBuff, offset, data, 0, len);
            return data;
        }

        System.Array.Copy(dataBuff, 0, data, 0, len);
        dataBuff = null;
        return data;
    }
    /// <summary>
    /// 读取一次消息头(根据偏移位置)
    /// </summary>
    /// <param name="offset"></param>
    /// <returns>包体长度</returns>
    public int ReadHeadOld(int offset, out uint flags)
    {
        // Decrypts one 8-byte group at offset, records the mode in encryption for ReadBodyOld, and
        // saves bytes 4–7 in DataTemp.
        byte[] test = new byte[8];
        System.Array.Copy(RecvBuff, offset, test, 0, 8);
        encryption = 0;

        if (bLoginRecv)
        {
            encryption = 1;
            MyRC5Key pRC5 = new MyRC5Key();
            byte[] initKey = new byte[16];
            initKey = GetKey(loginkey, 16);
            pRC5 = MyRC5.RC5_32_set_key(initKey);
            initKey = null;
            MyRC5.RC5_32_decrypt(ref test, 0, pRC5);
        }
        else if (bGatewayInitOK)
        {
            MyRC5.XOR4_encrypt(ref test, 8, this.xorKey);
            encryption = 2;
        }

        uint v16 = BitConverter.ToUInt32(test, 0);
        // 0xffff0000
        flags = v16 & 0xffff0000;
        // 0000FFFF
        v16 &= PACKET_MAX_SIZE;
        buffState = 1;

        System.Array.Copy(test, 4, DataTemp, 0, 4);

        if (LOG.Log)
            Debug.Log("Next Msg:[" + (++getIndex) + "]. this msg len is:　" + v16);

        return (int)v16;
    }
    #region test
    //版本0
    private void SendTest(byte[] buff, int length)
    {
        if (ClientSocket == null || !ClientSocket.Connected)
        {
            if (LOG.LogError)
                Debug.LogError("ClientSocket is null or ClientSocket unConnected.");
            return;
        }
    }
    #endregion
    #endregion
}
