using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.Scripts;
using Assets.Scripts.NetWork;
using Xunit;

namespace Tests
{
    /// <summary>The packet codec as the client's Tcp uses it: frames [u16 size][u16 cmd][N-encoded body] both ways.</summary>
    public class CodecTests
    {
        /// <summary>What Net does on the socket thread: decode by cmd through ServerPackets; errors kept.</summary>
        class Listener : ITNetEventListener
        {
            public readonly ManualResetEventSlim Connected = new ManualResetEventSlim();
            public readonly List<string> Errors = new List<string>();
            public void onConnected() { Connected.Set(); }
            public void getError(string errorMsg) { lock (Errors) Errors.Add(errorMsg); }
            public CPacket getPacket(NetMessageHead head, ByteBuf buf) { return ServerPackets.get(head, buf, SocketType.Lobby); }
        }

        /// <summary>A client Tcp connected to a loopback socket the test holds as the server side.</summary>
        static Tcp Connect(TcpListener server, Listener listener, out Socket peer)
        {
            var tcp = new Tcp();
            tcp.init("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, listener);
            peer = server.AcceptSocket();
            Assert.True(listener.Connected.Wait(3000));
            return tcp;
        }

        static List<CPacket> Receive(Tcp tcp, int count)
        {
            var got = new List<CPacket>();
            for (int i = 0; i < 300 && got.Count < count; i++)
            {
                Thread.Sleep(10);
                var a = tcp.getPackets();
                for (int k = 0; k < a.length; k++) got.Add(a.get(k));
            }
            return got;
        }

        static byte[] Frame(int cmd, params byte[] body)
        {
            int size = body.Length + 2;
            return new[] { (byte)size, (byte)(size >> 8), (byte)cmd, (byte)(cmd >> 8) }.Concat(body).ToArray();
        }

        [Fact]
        public void PacketWrittenWithNWriteReadsBackWithNRead()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var listener = new Listener();
            Socket peer;
            var tcp = Connect(server, listener, out peer);
            try
            {
                tcp.write(new PBChatSendMsg { chatRoomId = "房间1", type = -3, body = "", senderId = 300, sendTime = 1700000000123L, no = 42L }, false);
                var frame = new byte[4096];
                peer.ReceiveTimeout = 3000;
                int n = peer.Receive(frame);
                Assert.Equal(n - 2, frame[0] | frame[1] << 8);
                Assert.Equal(20020, frame[2] | frame[3] << 8);

                // The chat server hands a sent message back as 40020 (a cmd above 32767) with the same body.
                frame[2] = 40020 & 0xff;
                frame[3] = 40020 >> 8;
                peer.Send(frame, n, SocketFlags.None);
                var echo = (PBChatSendMsg)Receive(tcp, 1).Single();
                Assert.Equal(40020, echo.head.cmd);
                Assert.Equal("房间1", echo.chatRoomId);
                Assert.Equal(-3, echo.type);
                Assert.Null(echo.body);
                Assert.Equal(300, echo.senderId);
                Assert.Equal(1700000000123L, echo.sendTime);
                Assert.Equal(42L, echo.no);
            }
            finally { tcp.dispose(); server.Stop(); }
        }

        [Fact]
        public void SplitAndPackedFramesDecodeAndAHighUnknownCmdIsABarePacket()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var listener = new Listener();
            Socket peer;
            var tcp = Connect(server, listener, out peer);
            try
            {
                // 30005 PBSynNotice {raceId: 5, param: ["a", "bc"]}, then an unknown cmd 65000 with no body.
                var bytes = Frame(30005, 0x08, 5, 0x12, 1, (byte)'a', 0x12, 2, (byte)'b', (byte)'c').Concat(Frame(65000)).ToArray();
                peer.Send(bytes, 3, SocketFlags.None);
                Thread.Sleep(50);
                peer.Send(bytes.Skip(3).ToArray());
                var got = Receive(tcp, 2);
                var notice = (PBSynNotice)got[0];
                Assert.Equal(5, notice.raceId);
                Assert.Equal(new[] { "a", "bc" }, notice.param);
                Assert.Equal(typeof(CPacket), got[1].GetType());
                Assert.Equal(65000, got[1].head.cmd);
                Assert.Empty(listener.Errors);
            }
            finally { tcp.dispose(); server.Stop(); }
        }

        [Fact]
        public void WebSocketUpgradeWithARepeatedHeaderConnects()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var listener = new Listener();
            var ws = new WsTcp();
            try
            {
                ws.init("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, listener);
                var peer = server.AcceptSocket();
                peer.ReceiveTimeout = 3000;
                var request = new byte[4096];
                string text = System.Text.Encoding.UTF8.GetString(request, 0, peer.Receive(request));
                string key = text.Split('\n').First(l => l.StartsWith("Sec-WebSocket-Key:")).Substring(18).Trim();
                string accept;
                using (var sha1 = System.Security.Cryptography.SHA1.Create())
                    accept = System.Convert.ToBase64String(sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                // A CDN in front of the server commonly sets two cookies on the upgrade reply.
                peer.Send(System.Text.Encoding.UTF8.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                    "Set-Cookie: a=1\r\nSet-Cookie: b=2\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));
                Assert.True(listener.Connected.Wait(3000), "connected after the upgrade");
                Assert.Empty(listener.Errors);
            }
            finally { ws.dispose(); server.Stop(); }
        }

        /// <summary>A body in the buffer the way Tcp hands it to a packet's read: index 1, leght the body size.</summary>
        static ByteBuf Body(byte[] bytes)
        {
            var stream = new MemoryStream();
            var buf = new ByteBuf();
            buf.reset(new BWriter(stream), new BReader(stream));
            buf._writeBytes(bytes, 0, bytes.Length);
            buf.writerIndex = 0;
            buf.index = 1;
            buf.leght = bytes.Length;
            return buf;
        }

        [Fact]
        public void ArraysOfBoolsAndStringsKeepTheFieldsAfterThemInStep()
        {
            // TestProtobuf's fields 1..9 in order: "x", true, 7, 9, [1, 2], [3], [true, false], ["a", "bc"], an empty object.
            var p = new TestProtobuf();
            p.read(Body(new byte[] { 0x0A, 1, (byte)'x', 0x10, 1, 0x18, 7, 0x20, 9, 0x28, 1, 0x28, 2, 0x30, 3,
                0x38, 1, 0x38, 0, 0x42, 1, (byte)'a', 0x42, 2, (byte)'b', (byte)'c', 0x4A, 0 }));
            Assert.Equal("x", p.test0);
            Assert.Equal(new[] { 1, 2 }, p.test4);
            Assert.Equal(new[] { 3L }, p.test5);
            Assert.Equal(new[] { true, false }, p.test6);
            Assert.Equal(new[] { "a", "bc" }, p.test7);
            Assert.NotNull(p.test8);
        }

        [Fact]
        public void UserRecordsInABatchReadAt1031BytesEach()
        {
            var stream = new MemoryStream();
            var w = new ByteBuf();
            w.reset(new BWriter(stream), new BReader(stream));
            foreach (var id in new[] { 501, 502 })
            {
                foreach (var v in new[] { id, 0, 0, 1000 + id }) w.writeInt(v);
                w.writeLong(20000 + id); w.writeLong(0); w.writeInt(0);
                for (int i = 0; i < 4; i++) w.writeInt(0);
                w.writeString("name" + id, 0x3d); w.writeString("", 0x3d);
                w.writeInt(3);
                foreach (var b in new[] { 12, 2, 1, 0, 0 }) w.writeByte(b);
                w.writeInt(0); w.writeByte(1);
                w.writeString("nick" + id, 0x3d);
                for (int i = 0; i < 7; i++) w.writeInt(0);
                for (int i = 0; i < 5; i++) w.writeString("", 0x3d);
                w.writeByte(0); w.writeString("", 0x80);
                for (int i = 0; i < 5; i++) w.writeInt(0);
                w.writeLong(0); w.writeInt(0); w.writeLong(0);
                for (int i = 0; i < 4; i++) w.writeInt(0);
                w.writeLong(300 + id);
                w.writeString("http://head/" + id, 0x100);
            }
            var bytes = stream.ToArray();
            Assert.Equal(2 * 1031, bytes.Length);
            var list = new UserInfoChangeList { head = new NetMessageHead { MsgSize = bytes.Length } };
            list.read(Body(bytes));
            Assert.Equal(new[] { 501, 502 }, list.UerInfoList.Select(u => u.dwUserID));
            Assert.Equal(new[] { 1501, 1502 }, list.UerInfoList.Select(u => u.dwPoint));
            Assert.Equal(new[] { 20501L, 20502L }, list.UerInfoList.Select(u => u.i64Money));
            Assert.Equal(12, list.UerInfoList[0].bDeskNO);
            Assert.Equal(2, list.UerInfoList[0].bDeskStation);
            Assert.Equal("nick501", list.UerInfoList[0].nickName);
            Assert.Equal(new[] { 801L, 802L }, list.UerInfoList.Select(u => u.i64Chip));
            Assert.Equal("http://head/502", list.UerInfoList[1].szHeadUrl);
        }

        [Fact]
        public void FrameSizeBelowItsCmdIsReportedAsAnError()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var listener = new Listener();
            Socket peer;
            var tcp = Connect(server, listener, out peer);
            try
            {
                peer.Send(new byte[] { 1, 0, 0x45, 0x75 });
                for (int i = 0; i < 300 && listener.Errors.Count == 0; i++) Thread.Sleep(10);
                Assert.Contains("illegal packet size: -1", listener.Errors);
                Assert.Empty(Receive(tcp, 1));
            }
            finally { tcp.dispose(); server.Stop(); }
        }
    }
}
