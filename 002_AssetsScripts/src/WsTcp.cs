/*
 * Implements a WebSocket client over a raw TcpClient that carries the game's binary packets. init
 * starts a background thread that resolves the host and connects with a six-second wait;
 * onConnected then sends the HTTP upgrade request and starts an asynchronous read chain. onRead
 * first gathers bytes until the handshake response ends and checks Sec-WebSocket-Accept against
 * the stored key. After that it decodes WebSocket frames and appends Binary payloads to
 * chunkStream, where splitPackets cuts out length-prefixed packets and queues them for getPackets.
 * write sends each outgoing packet as one masked Binary frame, and only once connected reports a
 * verified handshake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Net.Security;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using Assets.Scripts.Manager;

/// <summary>
/// Work runs on the connect thread, on the socket callback threads that run onRead and onWrite, and
/// on whatever threads call write and getPackets; lock (packets) and writeLock are what keep these
/// apart.
/// </summary>
public class WsTcp : ITcp
{
    /// <summary>
    /// Held for the whole of write so two callers cannot interleave their use of outBuffer or their
    /// frame writes on the stream.
    /// </summary>
    object writeLock = new object();
    private TcpClient client;
    private NetworkStream stream;

    private Thread thread;
    private string host;
    private int port;
    private byte[] readBuffer;
    /// <summary>
    /// Holds application bytes taken from Binary frames; its Position, not its Length, marks the
    /// end of the bytes not yet cut into packets, because splitPackets moves leftovers to the front
    /// without truncating.
    /// </summary>
    private MemoryStream chunkStream;
    /// <summary>
    /// Writer and reader share chunkStream and so one Position: frame payloads are appended at the
    /// current end, and splitPackets rewinds before it reads.
    /// </summary>
    private ByteBuf inBuffer;
    /// <summary>
    /// Built once per connection and reused by every write, which is one reason write runs under
    /// writeLock.
    /// </summary>
    private ByteBuf outBuffer;
    /// <summary>
    /// Scratch buffer for one packet body, overwritten from index 0 for each packet before it is
    /// handed to listener.getPacket.
    /// </summary>
    private ByteBuf decodeBuffer;
    private bool handshakeComplete = false;
    private string handshakeKey;
    /// <summary>
    /// Filled by readPacket under lock (packets); packetCount lets getPackets skip the lock when
    /// nothing waits, and unityPackets is the array getPackets hands out.
    /// </summary>
    private FastArray<CPacket> packets;
    private volatile int packetCount;
    private FastArray<CPacket> unityPackets;
    private ITNetEventListener listener;

    #region socket 参数

    /// <summary>
    /// Static, so every WsTcp instance shares one event; onConnected sets it in its finally block
    /// to end the wait in onThreadStart.
    /// </summary>
    private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
    /// <summary>
    /// Source of receive buffers; ReplaceBuffer and ShiftBuffer borrow scratch or larger arrays
    /// from it and give them back.
    /// </summary>
    private WsIBufferManager _bufferManager;
    /// <summary>
    /// Raw bytes from the socket; _receiveBufferOffset counts the valid bytes at its front and is
    /// also where the next BeginRead writes.
    /// </summary>
    private Byte[] _receiveBuffer;
    private int _receiveBufferOffset;
    /// <summary>
    /// The blank line that ends an HTTP header block; the handshake response is complete once it
    /// appears.
    /// </summary>
    internal static readonly byte[] HttpMessageTerminator = System.Text.Encoding.UTF8.GetBytes("\r\n\r\n");
    /// <summary>
    /// Start of the first CR of that terminator, or -1 until it is found.
    /// </summary>
    private int _terminatorIndex = -1;
    /// <summary>
    /// Dictionary keys under which VerifyOpenningHandshakeResponse stores the status code and the
    /// word after it from the status line.
    /// </summary>
    internal const string HttpStatusCodeName = "HttpStatusCode";
    internal const string HttpStatusCodeDescription = "HttpStatusCodeDescription";

    #endregion
    /// <summary>
    /// Any earlier connection is closed and its thread aborted before a new thread starts, so
    /// calling init again reconnects; host, port and listener are stored first because the new
    /// thread reads them.
    /// </summary>
    public void init(string host, int port, ITNetEventListener listener)
    {
        Debug.Log("[note] WSTcp init");
        this.host = host;
        this.port = port;
        this.listener = listener;
        dispose();
        if (thread is not null)
        {
            thread.Abort();
        }

        handshakeComplete = false;
        // Created before the thread starts because onConnected borrows the first receive buffer
        // from it.
        _bufferManager = new WsByteBufferManager(4, 8191);
        thread = new Thread(onThreadStart);
        thread.IsBackground = true;
        thread.Start();
    }

    void onThreadStart()
    {
        try
        {
            // Every buffer is created here, before BeginConnect, so it exists by the time onRead
            // or write can run.
            chunkStream = new MemoryStream();
            inBuffer = new ByteBuf();
            inBuffer.reset(new BWriter(chunkStream), new BReader(chunkStream));
            outBuffer = new ByteBuf();
            outBuffer.reset(new BWriter(new MemoryStream()));
            outBuffer.writeInt(0);//这里的用户4个长度的Int,是为了约定统一长度的数据，协议第一位必须是int型的Package长度
            MemoryStream dStream = new MemoryStream();
            decodeBuffer = new ByteBuf();
            decodeBuffer.reset(new BWriter(dStream), new BReader(dStream));
            packets = new FastArray<CPacket>(100);
            unityPackets = new FastArray<CPacket>(100);
            packetCount = 0;

            Debug.LogWarning("[note] 準備 Tcp 連線：" + host);
            // Dotted IPv4 text is parsed directly; anything else, IPv6 literals included, goes
            // through DNS and uses the first address returned, and an empty list throws into the
            // catch below.
            IPAddress ips;
            if (IsIP(host))
            {
                ips = IPAddress.Parse(host);
            }
            else
            {
                ips = Dns.GetHostEntry(host).AddressList[0];
            }

            //连接超时计算
            TimeoutObject.Reset();
            // The client is created for the resolved address family so that IPv4 and IPv6
            // addresses both connect.
            client = new TcpClient(ips.AddressFamily);
            client.NoDelay = true;
            client.ReceiveTimeout = 6000;
            client.SendTimeout = 6000;
            //开始异步连接
            GameDebug.LogYellow("[note][ws] 開始 Tcp 連線：" + ips + " : " + port);
            client.BeginConnect(ips, port, onConnected, null);

            // WaitOne returns true once onConnected has finished, whether the connect worked or
            // not, so Connected tells the two apart; a failure inside onConnected may be reported
            // both there and here.
            if (TimeoutObject.WaitOne(6000, false))
            {
                if (!client.Connected)
                {
                    string msg = "create conncted error:" + port;
                    GameDebug.LogError(msg);
                    if (listener != null)
                    {
                        listener.getError(msg);
                    }
                }
            }
            else
            {
                // No callback within six seconds: the client is closed and the listener told of
                // the timeout.
                string msg = "[note][ws] conncted timeOut:" + port;
                GameDebug.LogError("连接超时！");
                client.Close();
                if (listener != null)
                {
                    listener.getError(msg);
                }
            }
        }
        catch (Exception ex)
        {
            // Failures before the wait, such as a DNS error, end up here.
            string msg = "create conncted exception:" + port;
            GameDebug.LogError("[error][note][ws] 建立連線失敗：" + msg + "\nException: " + ex?.ToString() + "\nStack: " + ex.StackTrace);
            if (listener != null)
            {
                listener.getError(msg);
            }
        }
    }

    #region HandShake

    private string buildHandshakeKey()
    {
        // The first 16 characters of a GUID string are 16 ASCII bytes, so the key is a
        // 24-character Base64 string encoding a 16-byte value, the size RFC 6455 asks for.
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(System.Guid.NewGuid().ToString().Substring(0, 16)));
    }

    private string buildHandshakeStr()
    {
        // Origin always uses the http scheme and leaves out the port; Host carries the port unless
        // it is 80, e.g. port 8080 gives host:8080.
        string origin = "http://" + host;
        string realHost = host;
        if (port != 80)
        {
            realHost = host + ":" + port;
        }
        // Kept in handshakeKey because VerifyOpenningHandshakeResponse recomputes the expected
        // Accept value from it; each connection gets a new key.
        handshakeKey = buildHandshakeKey();
        return string.Format(
            "GET / HTTP/1.1\r\nUpgrade: WebSocket\r\nConnection: Upgrade\r\nHost: {0}\r\nOrigin: {1}\r\nSec-WebSocket-Key: {2}\r\nSec-WebSocket-Version: 13\r\n\r\n", realHost, origin,
            handshakeKey);
    }

    /// <summary>
    /// Completion callback of BeginConnect.
    /// </summary>
    private void onConnected(IAsyncResult r)
    {
        try
        {
            //回调不成功出错或取消,回调代理为空
            if ( r == null )
            {
                string msg = "can not connect to:" + host + ":" + port;
                GameDebug.LogError(msg);
                if (listener != null)
                {
                    listener.getError(msg);
                }

                return;
            }

            // EndConnect throws if the connect failed, which sends control to the catch.
            client.EndConnect(r);
            GameDebug.Log("connect to======001===:" + host + ":" + port);
            GameDebug.Log("[note] 连接回调 conncted:" + r );
            stream = client.GetStream();
            handshakeComplete = false;

            // A new receive buffer is borrowed and the handshake scan state reset for this
            // connection.
            _receiveBuffer = _bufferManager.BorrowBuffer();
            _receiveBufferOffset = 0;
            _terminatorIndex = -1;

            readBuffer = new byte[client.ReceiveBufferSize];
            //开始异步读取
            stream.BeginRead(_receiveBuffer, _receiveBufferOffset, _receiveBuffer.Length - _receiveBufferOffset, onRead, null);

            var msgHS = buildHandshakeStr();
            var sendBytes = Encoding.UTF8.GetBytes(msgHS);
            stream.BeginWrite(sendBytes, 0, sendBytes.Length, onWrite, null);
        }
        catch (Exception e)
        {
            string msg = "can not connect to:" + host + ":" + port;
            GameDebug.LogError(msg + "\nException: " + e?.ToString() + "\nStack:\n" + e.StackTrace);
            if (listener != null)
            {
                listener.getError(msg);
            }
        }
        finally
        {
            // Always signalled, even after an exception, so onThreadStart stops waiting as soon as
            // the connect attempt has completed.
            TimeoutObject.Set();
        }
    }

    #endregion

    /// <summary>
    /// Stays false until the handshake response has been verified, so write drops packets sent
    /// before then.
    /// </summary>
    public bool connected
    {
        get
        {
            return client != null && client.Client != null && client.Connected && handshakeComplete;
        }
    }

    /// <summary>
    /// Accounts for receiveCount new bytes and, when they fill the buffer, moves the data into one
    /// at least twice as large so the next read always has room. E.g. an 8191-byte buffer holding
    /// 8000 bytes plus 191 read gives 8191, which is not below the length, so a buffer of at least
    /// 16382 bytes replaces it.
    /// </summary>
    private void ReplaceBuffer(WsIBufferManager bufferManager, ref byte[] receiveBuffer, ref int receiveBufferOffset, int receiveCount)
    {
        if (receiveBufferOffset + receiveCount < receiveBuffer.Length)
        {
            receiveBufferOffset = receiveBufferOffset + receiveCount;
            return;
        }

        Byte[] newBuffer = bufferManager.BorrowBuffer();

        // A pooled buffer too small for double the held data goes back, and a plain array of
        // exactly that size is used instead.
        if (newBuffer.Length < (receiveBufferOffset + receiveCount) * 2)
        {
            bufferManager.ReturnBuffer(newBuffer);
            newBuffer = new byte[(receiveBufferOffset + receiveCount) * 2];
        }

        Array.Copy(receiveBuffer, 0, newBuffer, 0, receiveBufferOffset + receiveCount);
        receiveBufferOffset = receiveBufferOffset + receiveCount;
        Byte[] temp = receiveBuffer;
        receiveBuffer = newBuffer;
        // The old buffer goes back to the manager only after its bytes have been copied out.
        bufferManager.ReturnBuffer(temp);
    }

    /// <summary>
    /// Scans the first count bytes for the first CR LF CR LF and reports where it starts; index
    /// stays -1 when none is found, as when count is under four.
    /// </summary>
    private bool FindHttpMessageTerminator(byte[] buffer, int count, out int index)
    {
        index = -1;

        for (int i = 0; i < count; i++)
        {
            // Fewer than four bytes remain from i, so no match can start here or later.
            if (i + HttpMessageTerminator.Length > count)
                break;

            bool match = true;

            for (int j = 0; j < HttpMessageTerminator.Length; j++)
            {
                if (buffer[i + j] != HttpMessageTerminator[j])
                {
                    match = false;
                    break;
                }
            }

            if (match)
            {
                index = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Throws ArgumentNullException or ArgumentOutOfRangeException unless offset lies in 0..Length
    /// and count fits in what remains after it; the optional names only change the parameter name
    /// reported.
    /// </summary>
    private void ValidateBuffer(byte[] buffer, int offset, int count, string bufferParameterName = null, string offsetParameterName = null, string countParameterName = null)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException(string.IsNullOrEmpty(bufferParameterName) ? "buffer" : bufferParameterName);
        }

        if (offset < 0 || offset > buffer.Length)
        {
            throw new ArgumentOutOfRangeException((string.IsNullOrEmpty(offsetParameterName) ? "offset" : offsetParameterName));
        }

        if (count < 0 || count > (buffer.Length - offset))
        {
            throw new ArgumentOutOfRangeException((string.IsNullOrEmpty(countParameterName) ? "count" : countParameterName));
        }
    }

    /// <summary>
    /// Drops the first shiftStart bytes and moves the rest to the front, lowering
    /// sessionBufferCount by shiftStart. When the rest is shorter than the dropped part, source and
    /// target cannot overlap and one copy is enough; otherwise the bytes pass through a borrowed
    /// scratch buffer. E.g. count 100 with shift 70 copies 30 bytes straight to index 0; shift 30
    /// copies 70 out and back.
    /// </summary>
    private void ShiftBuffer(WsIBufferManager bufferManager, int shiftStart, ref byte[] sessionBuffer, ref int sessionBufferCount)
    {
        if (sessionBufferCount - shiftStart < shiftStart)
        {
            Array.Copy(sessionBuffer, shiftStart, sessionBuffer, 0, sessionBufferCount - shiftStart);
            sessionBufferCount = sessionBufferCount - shiftStart;
            return;
        }

        // A pooled scratch buffer too small for the remaining bytes is swapped for a plain array
        // of the needed size.
        Byte[] newBuffer = bufferManager.BorrowBuffer();

        if (newBuffer.Length < sessionBufferCount - shiftStart)
        {
            bufferManager.ReturnBuffer(newBuffer);
            newBuffer = new byte[sessionBufferCount - shiftStart];
        }

        Array.Copy(sessionBuffer, shiftStart, newBuffer, 0, sessionBufferCount - shiftStart);
        Array.Copy(newBuffer, 0, sessionBuffer, 0, sessionBufferCount - shiftStart);
        sessionBufferCount = sessionBufferCount - shiftStart;
        bufferManager.ReturnBuffer(newBuffer);
    }

    private static readonly char[] _headerLineSplitter = { '\r', '\n' };

    /// <summary>
    /// Parses the response headers into a dictionary and accepts the handshake only if
    /// Sec-WebSocket-Accept equals Base64(SHA-1(key plus the RFC 6455 GUID)); the status line is
    /// parsed, but its code is not consulted here.
    /// </summary>
    private bool VerifyOpenningHandshakeResponse(string response)
    {
        var handshakeHttpResponse = new Dictionary<string, string>();

        // Splitting on both CR and LF and dropping empty strings yields one entry per header line.
        // A repeated header name keeps its last value.
        var lines = response.Split(_headerLineSplitter).Where(l => l.Length > 0);

        foreach (var line in lines)
        {
            if (line.StartsWith("HTTP/"))
            {
                // Splitting on spaces keeps only the first word of the reason phrase, e.g.
                // HTTP/1.1 101 Switching Protocols stores 101 and Switching; Add throws on a
                // second status line, which lands in onRead's catch.
                var statusParts = line.Split(new[] { ' ' });

                if (statusParts.Length > 1)
                {
                    handshakeHttpResponse.Add(HttpStatusCodeName, statusParts[1]);

                    if (statusParts.Length > 2)
                    {
                        handshakeHttpResponse.Add(HttpStatusCodeDescription, statusParts[2]);
                    }
                }
            }
            else
            {
                var index = line.IndexOf(':');

                // Header names keep their exact case and are not trimmed, so the lookups below
                // match only the spelling Sec-WebSocket-Accept; values are trimmed.
                if (index != -1)
                {
                    var value = line.Substring(index + 1);
                    var name = line.Substring(0, index);
                    handshakeHttpResponse[name] = value.Trim();
                }
            }
        }

        if (!handshakeHttpResponse.ContainsKey("Sec-WebSocket-Accept"))
        {
            Debug.LogError("handshake failed not found Sec-WebSocket-Accept");
            return false;
        }

        string remoteHandshakeKey;

        using (var sha1 = SHA1.Create())
        {
            // Appending the fixed GUID from RFC 6455 to the key this client sent and hashing the
            // result gives the value a conforming server must send back.
            var rawAnswer = handshakeKey + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
            var rawAnswerBytes = Encoding.UTF8.GetBytes(rawAnswer);
            remoteHandshakeKey = Convert.ToBase64String(sha1.ComputeHash(rawAnswerBytes));
        }

        if (!handshakeHttpResponse["Sec-WebSocket-Accept"].Equals(remoteHandshakeKey))
        {
            Debug.LogError("handshake failed  Sec-WebSocket-Accept not right");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns null whenever count is too short for the whole header, extended length and masking
    /// key included, so the caller waits for more bytes. E.g. bytes 0x82 0x7E 0x01 0x2C give FIN
    /// set, opcode Binary, a 16-bit length of 1*256+44 = 300 and a header Length of 4.
    /// </summary>
    private Header DecodeFrameHeader(byte[] buffer, int offset, int count)
    {
        if (count < MinimumHeaderLength)
            return null;

        var header = new Header()
        {
            IsFIN = (buffer[offset] & FinMask) == FinMask,
            IsRSV1 = (buffer[offset] & Rsv1Mask) == Rsv1Mask,
            IsRSV2 = (buffer[offset] & Rsv2Mask) == Rsv2Mask,
            IsRSV3 = (buffer[offset] & Rsv3Mask) == Rsv3Mask,
            OpCode = (OpCode)(buffer[offset] & OpCodeMask),
            IsMasked = (buffer[offset + 1] & MaskMask) == MaskMask,
            PayloadLength = buffer[offset + 1] & PayloadLenMask,
            Length = MinimumHeaderLength
        };

        // 126 or 127 in the 7-bit field means the real length follows in 2 or 8 big-endian bytes.
        if (header.PayloadLength >= PayloadLenMarker16Bits)
        {
            if (header.PayloadLength == PayloadLenMarker16Bits)
            {
                header.Length += 2;//Length +16bit payload length
            }
            else
            {
                header.Length += 8;//Length +64bit payload length
            }

            //need more data
            if (count < header.Length)
                return null;

            if (header.PayloadLength == PayloadLenMarker16Bits)
            {
                //get 16bits length
                header.PayloadLength = buffer[offset + MinimumHeaderLength] * 256 + buffer[offset + MinimumHeaderLength + 1];
            }
            else
            {
                //get 64bits length
                long payloadLength = 0;

                for (int i = MinimumHeaderLength; i < PayloadLenMarker64BitsLength + MinimumHeaderLength; i++)
                {
                    payloadLength = (payloadLength << 8) | buffer[offset + i];

                    // Checked after each byte, so the length plus header and masking key always
                    // fits in an int; a larger length throws instead of wrapping.
                    if (payloadLength > int.MaxValue - header.Length - MaskingKeyLength)
                        throw new InvalidDataException("WebSocket frame payload length out of range.");
                }

                header.PayloadLength = (int)payloadLength;
            }
        }

        //need more data
        if (header.IsMasked)
        {
            if (count < header.Length + MaskingKeyLength)
                return null;

            header.MaskingKeyOffset = header.Length;
            header.Length += MaskingKeyLength;
        }

        return header;
    }

    /// <summary>
    /// Null means not enough bytes yet, not a malformed frame; a length out of range throws
    /// instead.
    /// </summary>
    private bool TryDecodeFrameHeader(byte[] buffer, int offset, int count, out Header frameHeader)
    {
        frameHeader = DecodeFrameHeader(buffer, offset, count);
        return frameHeader != null;
    }

    #region recv

    /// <summary>
    /// Size of the application packet head; splitPackets relies on NetMessageHead.read using
    /// exactly this many bytes, since it rewinds by this amount.
    /// </summary>
    private int PacketHeadLegth = 4;

    /// <summary>
    /// Reads the body of a packet whose head was just read, lets the listener build a CPacket from
    /// it and queues a clone. Exceptions are logged and swallowed, so splitPackets goes on to the
    /// next packet.
    /// </summary>
    void readPacket(NetMessageHead head, bool bEncrypt)
    {
        try
        {
            head.cmd = head.bMainID;
            head.subcmd = head.bAssistantID;
            int msgSize = head.MsgSize;
            //数据大于0时才解包，因为有些请求不带内容
            if (msgSize > 0)
            {
                // The body is written into decodeBuffer from index 0 and the writer index is
                // rewound, so each packet overwrites the body before it.
                var bytes = inBuffer.readBytes(msgSize);
                decodeBuffer.writerIndex = 0;
                decodeBuffer._writeBytes(bytes, 0, msgSize);

                decodeBuffer.writerIndex = 0;
            }

            // A null result means the listener did not recognise the command; the error is
            // reported and the packet dropped.
            CPacket packet = listener.getPacket(head, decodeBuffer);
            //创建克隆包 是为了保证Assets.Scripts.CPacket.unityCustomData设置正确
            if (packet != null)
            {
                packet = packet.Clone() as CPacket;
                lock (packets)
                {
                    packets.add(packet);
                }

                // Raised after the lock is released; getPackets reads it only as a hint before
                // taking the lock.
                packetCount++;
            }
            else
            {
                string msg = "illegal server cmd: " + head.cmd + " subcmd: " + head.subcmd;
                Debug.LogError(msg);
                if (listener != null)
                {
                    listener.getError(msg);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("读包异常 Exception: " + e?.ToString());

            Debug.LogError("[error][note] 读包异常 Exception: " + e?.ToString());
        }
    }

    /// <summary>
    /// Cuts complete packets out of chunkStream, whose Position marks the end of the buffered
    /// bytes, and moves any incomplete tail to the front. E.g. with 10 bytes buffered and a head
    /// giving MsgSize 3, one 7-byte packet is read and 3 bytes remain, fewer than a head, so they
    /// are copied to index 0 and Position becomes 3.
    /// </summary>
    private void splitPackets()
    {
        try
        {
            int streamPosition = (int)chunkStream.Position;
            int length = streamPosition;
            int lastLength = length;
            if (lastLength < PacketHeadLegth)//小于包头长度最小值时不分包
                return;
            chunkStream.Position = 0;
            NetMessageHead head = null;
            do
            {
                int currPos = (int)chunkStream.Position;
                head = new NetMessageHead();
                head.read(inBuffer);
                // The head is in but the body is not: step back over the head so the partial
                // packet starts at Position.
                if (lastLength - PacketHeadLegth < head.MsgSize)//小于包体长度时不分包
                {
                    chunkStream.Position -= PacketHeadLegth;
                    break;
                }

                readPacket(head, false);
                lastLength -= head.MsgSize + PacketHeadLegth;
                // Position is set from the packet's start, not left where readPacket stopped, so a
                // failed readPacket still steps past exactly one packet.
                chunkStream.Position = currPos + (head.MsgSize + PacketHeadLegth);
            }
            while (lastLength >= PacketHeadLegth);

            var currentPosition = (int)chunkStream.Position;

            // Position now marks the first unconsumed byte; a non-zero value means at least one
            // packet was taken.
            if (currentPosition != 0)
            {
                chunkStream.Position = 0;

                if (currentPosition != length)
                {
                    // GetBuffer exposes the stream's own array, so the leftover bytes are copied
                    // to the front and Position ends just after them; Length is left as it was.
                    chunkStream.Write(chunkStream.GetBuffer(), currentPosition, length - currentPosition);
                }
            }
            else
            {
                // Nothing was consumed, so Position returns to the end of the data for the next
                // append.
                chunkStream.Position = streamPosition;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("解包异常 Exception: " + e);

            Debug.Log("[error][note] 解包异常 Exception: " + e);
        }
    }

    /// <summary>
    /// An unmasked payload is returned as a view into the source buffer at offset plus header
    /// length; a masked one is XORed with the 4-byte key, cycling i % 4, into a new array starting
    /// at 0. onRead rejects masked frames before calling this, so there it always takes the view
    /// path.
    /// </summary>
    private void DecodePayload(byte[] buffer, int offset, Header frameHeader, out byte[] payload, out int payloadOffset, out int payloadCount)
    {
        payload = buffer;
        payloadOffset = offset + frameHeader.Length;
        payloadCount = frameHeader.PayloadLength;

        if (frameHeader.IsMasked)
        {
            payload = new byte[payloadCount];

            for (int i = 0; i < payloadCount; i++)
            {
                payload[i] = (byte)(buffer[payloadOffset + i] ^ buffer[offset + frameHeader.MaskingKeyOffset + i % MaskingKeyLength]);
            }

            payloadOffset = 0;
            payloadCount = payload.Length;
        }
    }

    /// <summary>
    /// Completion callback for every BeginRead: each pass that succeeds posts the next read, and
    /// returning without one ends the chain. The early return covers a client already closed by
    /// dispose.
    /// </summary>
    void onRead(IAsyncResult r)
    {
        if ( client == null || client.Client == null || !client.Connected )
        {
            return;
        }

        try
        {
            if (stream == null)
            {
                throw new Exception("tcp stream == null");
            }

            if (!stream.CanRead)
            {
                throw new Exception("tcp !stream.CanRead");
            }

            int nRead = stream.EndRead(r);
            // Zero bytes means the server closed the connection; the loss is reported and no
            // further read is posted.
            if ( nRead == 0 )
            {
                string str = string.Format("[ws] 失去主机连接: lost connect {0}:{1} isCdn:{2}", host, port, AppConfig.IsCdn);
                GameDebug.LogError(str);
                if (listener != null)
                {
                    listener.getError(str);
                }

                return;
            }

            if (!handshakeComplete)
            {
                // During the handshake, bytes build up until the header block ends; anything after
                // the blank line is kept for frame decoding.
                ReplaceBuffer(_bufferManager, ref _receiveBuffer, ref _receiveBufferOffset, nRead);

                if (!FindHttpMessageTerminator(_receiveBuffer, _receiveBufferOffset, out _terminatorIndex))
                {
                    if (_receiveBufferOffset > 2048)//握手过程中出现携带\r\n\r\n的大数据流
                    {
                        throw new Exception(string.Format("Handshake with remote failed due to receive weird stream.", null));
                    }

                    stream.BeginRead(_receiveBuffer, _receiveBufferOffset, _receiveBuffer.Length - _receiveBufferOffset, onRead, null);
                }
                else
                {
                    // The response text runs through the terminator; ShiftBuffer then removes
                    // exactly those bytes, so frame data that came with it stays at the front of
                    // _receiveBuffer.
                    ValidateBuffer(_receiveBuffer, 0, _terminatorIndex + HttpMessageTerminator.Length);
                    var handshakeResponse = Encoding.UTF8.GetString(_receiveBuffer, 0, _terminatorIndex + HttpMessageTerminator.Length);
                    ShiftBuffer(_bufferManager, _terminatorIndex + HttpMessageTerminator.Length, ref _receiveBuffer, ref _receiveBufferOffset);

                    // connected turns true before listener.onConnected runs, so the listener can
                    // write at once.
                    if (VerifyOpenningHandshakeResponse(handshakeResponse))
                    {
                        GameDebug.Log("[ws] handshake succed" + handshakeResponse);
                        handshakeComplete = true;

                        if (listener != null)
                        {
                            listener.onConnected();
                        }

                        stream.BeginRead(_receiveBuffer, _receiveBufferOffset, _receiveBuffer.Length - _receiveBufferOffset, onRead, null);
                    }
                    else
                    {
                        // A failed check reports the error and posts no further read, which ends
                        // reading on this connection.
                        if (listener != null)
                        {
                            listener.getError(("handshake failed!"));
                        }
                    }
                }
            }
            else
            {
                // Where the next undecoded frame starts within _receiveBuffer.
                int payloadOffset = 0;

                ReplaceBuffer(_bufferManager, ref _receiveBuffer, ref _receiveBufferOffset, nRead);
                payloadOffset = 0;

                while (true)
                {
                    Header frameHeader = default(Header);
                    Byte[] payBuffer = default;
                    int payloadOffset2 = 0, payloadCount = 0;

                    // Stop when the header or its payload is not fully buffered; those bytes wait
                    // for the next read.
                    if (!TryDecodeFrameHeader(_receiveBuffer, payloadOffset, _receiveBufferOffset - payloadOffset, out frameHeader) ||
                                        frameHeader.Length + frameHeader.PayloadLength > (_receiveBufferOffset - payloadOffset))
                    {
                        break;
                    }

                    try
                    {
                        // RFC 6455 forbids masked frames from a server; such a frame is reported
                        // and parsing stops for this batch, though the finally still steps past
                        // it.
                        if (frameHeader.IsMasked)
                        {
                            if (listener != null)
                            {
                                listener.getError("header can not mask!");
                            }

                            break;
                        }

                        DecodePayload(_receiveBuffer, payloadOffset, frameHeader, out payBuffer, out payloadOffset2, out payloadCount);

                        // Only Binary frames reach the packet layer; a frame with any other opcode
                        // is stepped over and dropped.
                        if (frameHeader.OpCode == OpCode.Binary)
                        {
                            Byte[] buffer = new byte[payloadCount];
                            System.Array.Copy(payBuffer, payloadOffset2, buffer, 0, payloadCount);
                            // The payload is copied into a new array and appended at the end of
                            // chunkStream, and splitPackets then queues whatever complete packets
                            // that yields.
                            inBuffer._writeBytes(buffer, 0, payloadCount);
                            splitPackets();
                        }
                    }
                    catch (System.Exception)
                    {
                        if (listener != null)
                        {
                            listener.getError("decode frame failed!");
                        }

                        // Rethrown to the outer catch, which reports again and posts no new read.
                        throw;
                    }
                    finally
                    {
                        // Runs on every exit from the try, so payloadOffset moves past the frame
                        // even when it was skipped or failed.
                        payloadOffset += frameHeader.Length + frameHeader.PayloadLength;
                    }
                }

                try
                {
                    // Consumed frames are dropped from the front of the receive buffer; an
                    // ArgumentOutOfRangeException from the shift is ignored and reading goes on.
                    ShiftBuffer(_bufferManager, payloadOffset, ref _receiveBuffer, ref _receiveBufferOffset);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                }

                stream.BeginRead(_receiveBuffer, _receiveBufferOffset, _receiveBuffer.Length - _receiveBufferOffset, onRead, null);
            }
        }
        catch (SocketException e)
        {
            // A socket error and any other exception are handled the same way: logged, passed to
            // the listener, and no new read is posted.
            string msg = "[ws ]tcp client read errorCode: ";
            Debug.LogError(msg + "\ncode: " + e.ErrorCode + " Exception: " + e);
            if (listener != null)
            {
                listener.getError(msg);
            }
        }
        catch (Exception e)
        {
            string str = "[ws] tcp client read error: "; ;
            Debug.LogError(str + "\nException: " + e);

            if (listener != null)
            {
                listener.getError(str);
            }
        }
    }

    /// <summary>
    /// Completes a BeginWrite from onConnected or write; failures are logged and passed to the
    /// listener, and nothing is retried.
    /// </summary>
    void onWrite(IAsyncResult r)
    {
        try
        {
            stream.EndWrite(r);
        }
        catch (SocketException e)
        {
            string msg = "tcp client write errorCode: ";
            Debug.LogError(msg + "\ncode: " + e.ErrorCode + " Exception: " + e);
            if (listener != null)
            {
                listener.getError(msg);
            }
        }
        catch (Exception e)
        {
            string msg = "tcp  write error: ";
            Debug.LogError(msg + e);

            Debug.LogError("[error][note] tcp  write error:" + e);
            if (listener != null)
            {
                listener.getError(msg);
            }
        }
    }

    /// <summary>
    /// unityPackets is cleared and reused on every call, so the array returned is valid only until
    /// the next call. packetCount is read without the lock as a quick check; the move itself runs
    /// under lock (packets), so readPacket cannot add in between.
    /// </summary>
    public FastArray<CPacket> getPackets()
    {
        unityPackets.clear();
        if (packetCount > 0)
        {
            lock (packets)
            {
                unityPackets.reset(packets);
                packets.clear();
                packetCount = 0;
            }
        }
        return unityPackets;
    }
    #endregion recv

    #region send

    //See http://tools.ietf.org/html/rfc6455#section-5.2
    private byte[] EncodeFrame(OpCode opCode, byte[] payload, int offset, int count, bool isMasked = true, bool isFin = true)
    {
        byte[] buffer;

        if (count < PayloadLenMarker16Bits)
        {
            buffer = new byte[MinimumHeaderLength + (isMasked ? MaskingKeyLength : 0) + count];
            buffer[1] = (byte)count;
        }
        else if (count <= ushort.MaxValue)
        {
            buffer = new byte[MinimumHeaderLength + PayloadLenMarker16BitsLength + (isMasked ? MaskingKeyLength : 0) + count];
            buffer[1] = PayloadLenMarker16Bits;
            buffer[2] = (byte)(count / 256);
            buffer[3] = (byte)(count % 256);
        }
        else
        {
            buffer = new byte[MinimumHeaderLength + PayloadLenMarker64BitsLength + (isMasked ? MaskingKeyLength : 0) + count];
            buffer[1] = PayloadLenMarker64Bits;
            var length = count;

            // The 64-bit length is written big-endian from the last length byte backwards,
            // stopping once the value is used up; the leading bytes stay zero from allocation.
            for (int i = PayloadLenMarker64BitsLength + MinimumHeaderLength - 1; i > MinimumHeaderLength - 1; i--)
            {
                buffer[i] = (byte)(length % 256);
                length = length / 256;

                if (length == 0)
                    break;
            }
        }

        // Byte 0 starts at zero, so without isFin only the opcode bits end up set.
        if (isFin)
        {
            buffer[0] = FinMask;
        }

        //set opcode
        buffer[0] = (byte)(buffer[0] | (byte)opCode);

        if (isMasked)
        {
            buffer[1] = (byte)(buffer[1] | MaskMask);
        }

        // A new random key per frame is placed just before the payload, and each payload byte is
        // XORed with key[i % 4], as RFC 6455 requires for frames a client sends.
        if (isMasked)
        {
            var maskingKeyOffset = buffer.Length - (MaskingKeyLength + count);
            var maskingKey = new byte[MaskingKeyLength];
            _rng.GetBytes(maskingKey);
            for (int i = maskingKeyOffset; i < maskingKeyOffset + MaskingKeyLength; i++)
            {
                buffer[i] = maskingKey[i - maskingKeyOffset];
            }

            if (count > 0)
            {
                var payloadOffset = buffer.Length - count;

                for (int i = 0; i < count; i++)
                {
                    buffer[payloadOffset + i] = (byte)(payload[offset + i] ^ buffer[maskingKeyOffset + i % MaskingKeyLength]);
                }
            }
        }
        else if (count > 0)
        {
            var payloadOffset = buffer.Length - count;
            System.Array.Copy(payload, offset, buffer, payloadOffset, count);
        }

        return buffer;
    }

    /// <summary>
    /// 发送 Tcp 包
    /// </summary>
    /// <param name="packet"></param>
    /// <param name="bEncrypt"></param>
    public void write(CPacket packet, bool bEncrypt)
    {

        // Serialises the packet into outBuffer and sends it as one masked Binary frame; packets
        // are dropped without notice until the handshake is verified.
        lock (writeLock)
        {
            if (!connected)
                return;

            try
            {
                outBuffer.index = 1;
                outBuffer.writeShort(2, (short)packet.cmd);
                packet.write(outBuffer);
                int length = outBuffer.writerLength;
                // The short stored at position 0 is the writer length minus 2, so it leaves out
                // its own two bytes; e.g. a writer length of 14 stores 12. The command sits in the
                // short at position 2.
                int outLength = length - 2;
                outBuffer.writeShort(0, (short)outLength);
                byte[] buffer = outBuffer.getWriterBytes(length);

                string packStr = packet == null ? "Null" : packet.ToString();
                GameDebug.Log($"[ws] [note] 發包, {host}:{port} cmd:{packet.cmd} len:{length} packName:{packet.GetType()} packet:{packStr}");
                byte[] blocks = EncodeFrame(OpCode.Binary, buffer, 0, buffer.Length);
                // Errors in the write itself reach the listener through onWrite; exceptions thrown
                // in this method are only logged.
                stream.BeginWrite(blocks, 0, blocks.Length, onWrite, null);
            }
            catch (Exception e)
            {
                GameDebug.LogError("写入异常:" + e);

                GameDebug.LogError("[error][note] 写入异常:" + e);
            }
        }
    }

    #endregion send

    /// <summary>
    /// 	tcp关闭socket
    /// </summary>
    public void dispose()
    {
        // Acts only while a client exists: it closes the client, nulls the field so a pending
        // onRead returns early, and aborts the connect thread. A second call finds client null and
        // does nothing.
        if (client != null)
        {
            GameDebug.LogYellow("[ws] --------断开连接--------");
            client.Close();
            client = null;
            if (thread != null)
            {
                thread.Abort();
            }
        }
    }

    public static bool IsIP(string ip)
    {
        return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
    }

    /// <summary>
    /// Bit masks for the first two header bytes as laid out in RFC 6455 section 5.2: FIN, three
    /// reserved bits and a 4-bit opcode in byte 0, then the mask bit and the 7-bit length in byte
    /// 1.
    /// </summary>
    const int OpCodeMask = 0x_0F;
    const int Rsv3Mask = 0x_10;
    const int Rsv2Mask = 0x_20;
    const int Rsv1Mask = 0x_40;
    //Final fragment in a message
    const int FinMask = 0x_80;

    const int PayloadLenMask = 0x_7F;
    //Defines whether the payload data is masked
    const int MaskMask = 0x_80;

    /// <summary>
    /// Frame layout sizes: a 4-byte masking key, a 2-byte minimum header, and the 126 and 127
    /// length markers with their 2- and 8-byte extended lengths.
    /// </summary>
    static readonly int MaskingKeyLength = 4;
    const int MinimumHeaderLength = 2;
    const int PayloadLenMarker16BitsLength = 2;
    const int PayloadLenMarker64BitsLength = 8;
    const int PayloadLenMarker16Bits = 126;
    const int PayloadLenMarker64Bits = 127;

    /// <summary>
    /// One shared source of masking keys for every frame EncodeFrame builds.
    /// </summary>
    static readonly RandomNumberGenerator _rng = RandomNumberGenerator.Create();
}
