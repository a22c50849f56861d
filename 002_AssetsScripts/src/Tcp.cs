/*
 * Connects to a game server over TCP on a background thread and turns the byte stream into packets
 * for the main thread. init starts the thread, which builds the buffers, resolves the host and
 * waits up to six seconds for onConnected. That callback starts an asynchronous read loop in which
 * onRead appends bytes and splitPackets cuts out length-prefixed messages, handing each body to
 * the listener to decode. Decoded packets are queued under a lock and collected by getPackets,
 * while write frames and sends outgoing packets under its own lock. Errors are reported through
 * the listener's getError.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;
using Win32Exception = System.ComponentModel.Win32Exception;
using Assets.Scripts;

/// <summary>
/// tcp req
/// </summary>
public class Tcp:ITcp
{
	/// <summary>
	/// Static, so it is shared by every Tcp instance; it is reset before each connect and set by
	/// onConnected whether the connect succeeds or fails.
	/// </summary>
	private static ManualResetEvent TimeoutObject = new ManualResetEvent(false);
	/// <summary>
	/// IPv4 addresses of the last resolved host. Each connect takes and removes the first one, so
	/// retries rotate through them and the list refills from DNS once it is empty.
	/// </summary>
	private static List<IPAddress>  _ipv4AddressList = new List<IPAddress>();
	private static string _ipv4AddressHost;

	private TcpClient client;
	private NetworkStream stream;
    private Thread thread;

    private string host;
    private int port;
    /// <summary>
    /// Receives each BeginRead and is sized to the socket's receive buffer.
    /// </summary>
    private byte[] readBuffer;
    /// <summary>
    /// Accumulates received bytes. inBuffer writes to and reads from this same stream, and
    /// splitPackets moves unread bytes back to its start.
    /// </summary>
    private MemoryStream chunkStream;
    private ByteBuf inBuffer;
    private ByteBuf outBuffer;
    private ByteBuf decodeBuffer;
    private FastArray<CPacket> packets; //下行包
    /// <summary>
    /// The volatile count lets getPackets skip the lock when nothing is queued.
    /// </summary>
    private volatile int packetCount;
    /// <summary>
    /// Handed to the caller by getPackets and reused on every call.
    /// </summary>
    private FastArray<CPacket> unityPackets;
    private ITNetEventListener listener;
	/// <summary>
	/// Serializes write calls, which all share outBuffer.
	/// </summary>
	private object writeLock = new object();

	/// <summary>
	/// Size of the incoming message head that comes before each body.
	/// </summary>
	private int PacketHeadLegth = 4;

	public void init(string host, int port, ITNetEventListener listener) 
    {
		GameDebug.Log("[note] Tcp init");
		this.host = host;
		this.port = port;
		this.listener = listener;
		// Closes any previous connection before the new thread starts.
		dispose ();
		if (thread != null) 
			thread.Abort();

        thread = new Thread(onThreadStart);
        thread.IsBackground = true;
        thread.Start();
    }

    private void onThreadStart()
    {
        try 
        {
			chunkStream = new MemoryStream();
			inBuffer = new ByteBuf();
			inBuffer.reset(new BWriter(chunkStream), new BReader(chunkStream));
			
			outBuffer = new ByteBuf();
            outBuffer.reset(new BWriter(new MemoryStream()));
			outBuffer.writeInt(0); //PACKET length

			MemoryStream deStream = new MemoryStream();
			decodeBuffer = new ByteBuf();
			decodeBuffer.reset(new BWriter(deStream), new BReader(deStream));

			packets = new FastArray<CPacket>(100);
			unityPackets = new FastArray<CPacket>(100);
			packetCount = 0;

			GameDebug.Log(string.Format("[note tcp] 准备 Tcp 连接：{0}:{1}", host, port));
			IPAddress ip = null;
			if(IsIP(host))
				ip =  IPAddress.Parse(host);
			else
			{
				IPHostEntry ipEntry = Dns.GetHostEntry (host);
				// A new host discards the addresses cached for the old one.
				if(_ipv4AddressHost != host)
				{
					_ipv4AddressList.Clear();
					_ipv4AddressHost = host;
				}
				if(_ipv4AddressList.Count==0)
				{
					foreach (IPAddress item in ipEntry.AddressList) 
					{
						if(item.AddressFamily==AddressFamily.InterNetwork)
						{
							_ipv4AddressList.Add (item);
						}
					}
					GameDebug.LogYellow("[note tcp] 获得 ip："+string.Join(",",_ipv4AddressList));
				}
				ip =_ipv4AddressList[0];
				_ipv4AddressList.RemoveAt (0);
			}

			// Cleared before connecting so that a signal from an earlier attempt cannot end this
			// wait.
			TimeoutObject.Reset(); 
            client = new TcpClient(ip.AddressFamily);
			client.NoDelay = true;
			client.ReceiveTimeout = 6000;
            client.SendTimeout = 6000;

			GameDebug.Log ("[note tcp] 开始 Tcp 连接2：" + ip + " : " + port);
			client.BeginConnect (ip, port, onConnected, null);

			// WaitOne returns true when onConnected signalled within 6000 ms, whether or not the
			// connect worked, so Connected is checked again.
			if (TimeoutObject.WaitOne (6000, false)) 
			{
				if (!client.Connected) 
				{
					string err = "create conncted error:" + port;
					Debug.LogError (err);
					if (listener != null)
						listener.getError (err);
					return;
				}
			} 
			else 
			{
				string err = "conncted timeOut:" + port;
				GameDebug.LogError("[note tcp] 连接超时！");
				client.Close();
				if (listener != null)
					listener.getError (err);
			}

		} 
        catch (System.Exception e) 
        {
			string err = "create conncted exception:" + port;
			GameDebug.LogError("[[note tcp]] 建立连接失败：" + (err + "\nException: " + e + "\nStack: " + e.StackTrace));
			if (listener != null)
				listener.getError(err);
        }
    }

	/// <summary>
	/// 判断Socket是否断开
	/// </summary>
	/// <returns></returns>
	public bool CheckSocketState()
	{
		GameDebug.Log("[note tcp] 开始检测Socket连接状态 !");
		// With no client, this reports true.
		if (client == null)
			return true;
		if (!client.Connected)
		{
			GameDebug.Log("[note tcp] Socket  未连接成功 !");
			return false;
		}

		bool blockingState = true;
		var socket = client.Client;
		bool b = socket.Blocking; try
		{
			byte[] tmp =new byte[1];
			socket.Blocking = false;
			// A zero-byte non-blocking send probes the socket without sending any data.
			socket.Send(tmp, 0, 0);
			blockingState = true;
		}
		catch (SocketException e)
		{
			// 产生 10035 == WSAEWOULDBLOCK 错误，说明被阻止了，但是还是连接的
			if (e.NativeErrorCode.Equals(10035))
				blockingState = true;
			else
				blockingState = false;
		}
		finally
		{
			// Restores the socket's earlier blocking mode, whatever the probe did.
			socket.Blocking = b;
		}
		return blockingState;
	}

    private void onConnected(IAsyncResult r)
    {
        try {
			// EndConnect throws if the connect failed; the catch then reports the failure to the
			// listener.
			client.EndConnect(r);
			Debug.Log("连接回调--------- conncted:" + r);
			//客户端接受默认服务器发送的绑定信息
			stream = client.GetStream();
            readBuffer = new byte[client.ReceiveBufferSize];
			// Starts the read loop, which onRead re-arms after each chunk.
			stream.BeginRead(readBuffer, 0, readBuffer.Length, onRead, null);
			if (listener != null)
				listener.onConnected();
        }
        catch(System.Exception e)
        {
            string err = "can not connect to:" + host +":" + port;
			Debug.LogError(err + "\nException: " + e + "\nStack:\n" + e.StackTrace);
			if (listener != null)
				listener.getError(err);
        }
		finally
		{
			TimeoutObject.Set(); //完成Signal
		}
    }

	public bool connected { get { return client != null && client.Client != null && client.Connected; } }

    private void onRead(IAsyncResult r)
    {
		// Once the client has closed, the callback ends here and the loop stops.
		if (!connected)
			return;
		
        try 
        {
			if (stream == null) 
				throw new Exception("tcp stream == null");
			if (!stream.CanRead) 
				throw new Exception("tcp !stream.CanRead");
			int len = stream.EndRead (r);
			// Zero bytes means the server closed the connection, and the loop is not re-armed.
			if (len == 0) 
			{
				string err = "失去主机连接: lost connect " + host +" : " + port;
				Debug.LogError(err);
				if (listener != null) 
					listener.getError (err);
				return;
			}
			
			// Appends at the current position, after any leftover partial packet.
			inBuffer._writeBytes( readBuffer, 0, len );
			splitPackets();
			
			// Re-armed only on success; any exception notifies the listener and ends reading.
			stream.BeginRead(readBuffer, 0, readBuffer.Length, onRead, null);
        } 
        catch (SocketException e) 
        {
			string err = "tcp client read errorCode: ";
            Debug.LogError(err + "\ncode: " + e.ErrorCode + " Exception: " + e);
			if (listener != null) 
				listener.getError(err);
        } 
        catch (Exception e)
        {
			string err = "tcp client read error: ";
			Debug.LogError(err + "\nException: " + e);
			if (listener != null) 
				listener.getError(err);
        }
    }

    private void splitPackets()
	{
        try
        {
			// The position marks the end of the written data, so it equals the number of buffered
			// bytes.
			int position = (int)chunkStream.Position;
			int writtenLength = position;
			int pieceLength = writtenLength;

			// With fewer bytes than one head, the buffer is left as it is until more bytes arrive.
			if (pieceLength >= PacketHeadLegth)
			{
				/* PACKET join */

				chunkStream.Position = 0;
				while(true)
				{
			    	int beginPos = (int)chunkStream.Position;

					NetMessageHead msg = new NetMessageHead();
					// Reading the head moves the stream forward by PacketHeadLegth bytes, and the
					// rewind below depends on that.
					msg.read(inBuffer);

					// A negative size sets the position back to 0, so the next chunk overwrites
					// the buffered bytes, and parsing of this chunk stops.
					if (msg.MsgSize < 0)
					{
						string err = "illegal packet size: " + msg.MsgSize;
						Debug.LogError(err);
						chunkStream.Position = 0;
						if (listener != null)
							listener.getError(err);
						return;
					}

			        // For example, 10 buffered bytes with a body of 8 would need 12, so parsing
			        // stops here.
			        if (pieceLength - PacketHeadLegth < msg.MsgSize) //包还没完，回退指针到包头，继续读取
			        { 
						chunkStream.Position = chunkStream.Position - PacketHeadLegth; break;
					}
		            //包内容
					readPacket(msg, false); //依次读包
					// pieceLength counts the bytes not yet parsed: 10 buffered bytes with a 3-byte
					// body leave 10 - 7 = 3, which is less than a head, so the loop ends.
					pieceLength -= msg.MsgSize + PacketHeadLegth;
					chunkStream.Position = beginPos + (msg.MsgSize + PacketHeadLegth); //取出数据后指针左移 
					if(pieceLength < PacketHeadLegth)
						break;
				}
				
				int readLength = (int)chunkStream.Position; //最后的指针位置
				if (readLength != 0) //读取了部分数据
				{ 
					chunkStream.Position = 0;
					if (readLength != writtenLength)  //没读完数据，重新写buff
					{ 
						// Copies the unread tail to the start: with 10 written and 7 read, bytes 7
						// to 9 move to 0 to 2 and the position ends at 3, where the next chunk is
						// appended.
						chunkStream.Write (chunkStream.GetBuffer (), readLength, writtenLength - readLength); 
					}
				} 
				else //没读完包，把指针移到末尾
				{ 
					chunkStream.Position = position;
				}
			}
        } 
        catch (Exception e)
        {
			Debug.LogError ("[note tcp]解包异常 Exception: " + e);
        }
    }

	/// <summary>
	/// 读包并记录入列表中
	/// </summary>
    private void readPacket(NetMessageHead head, bool bEncrypt)
    {
		try 
        {
			// cmd and subcmd copy the head's main and assistant IDs for the listener and the error
			// message.
			head.cmd = head.bMainID;
			head.subcmd = head.bAssistantID;

			if(head.cmd != 30100)
				GameDebug.Log("[note tcp]++++readPacket cmd:" + head.cmd+" size:"+head.MsgSize);

			int size = head.MsgSize;
			// With size 0 nothing is copied, so decodeBuffer still holds the previous body's
			// bytes.
			if (size > 0) {
				byte[] packetBytes = inBuffer.readBytes (size);
				decodeBuffer.writerIndex = 0;
				decodeBuffer._writeBytes (packetBytes, 0, size);
				decodeBuffer.writerIndex = 0;			
			}

			// The listener decodes the body into a packet, or returns null, which is reported as
			// an illegal command.
			CPacket packet = listener.getPacket(head, decodeBuffer);
			if (packet != null) {
				// A clone is queued, so the queued packet is a separate object from the one the
				// listener returned.
				packet = packet.Clone() as CPacket;
				// Locked because this runs on the socket callback thread while getPackets drains
				// the list from another thread.
				lock (this.packets) {
					this.packets.add (packet);
				}
				this.packetCount++;
			} else 
			{
				string err = "illegal server cmd: " + head.cmd + " subcmd: " + head.subcmd;
				Debug.LogError(err);
				if (listener != null) 
					listener.getError(err);
			}
        }
        catch (Exception e)
        {
			Debug.LogError("读包异常 Exception: " + e);
        }
    }

    //-----------发包相关-------------------

    public void write(CPacket packet, bool bEncrypt)
    {
			lock (writeLock) {
				if (!connected)
					return;
				try {
					outBuffer.index = 0x01;

					// The command is written as a short at offset 2. After packet.write fills the
					// body, offset 0 gets the total length minus 2, for example 14 for 16 bytes.
					outBuffer.writeShort (0x02, (short)packet.cmd);
					packet.write (outBuffer);

					int len = outBuffer.writerLength;
					int wLen = len - 2;
					outBuffer.writeShort (0x00, (short)wLen);
					byte[] data = outBuffer.getWriterBytes (len);

					string s = packet == null ? "Null" : packet.ToString();
					GameDebug.Log(("[tcp] [note] 發包, host: " + host + ", port: " + port + ", cmd: " 
						+ packet.cmd + ", len: " + len + ", packName: " + packet?.GetType() + ", packet: " + s));
					
					if(packet.cmd != 99)
						GameDebug.LogYellow("[tcp] [note] 發包:"+packet.cmd+"  len:"+len+"  packName:"+packet?.GetType());
					//这行代码是异步写入网表的，写入成功后 会触发onWrite
					stream.BeginWrite(data, 0, data.Length, onWrite, null); 

				} catch (Exception e) {
					Debug.LogError("写入异常:" + e);
					Debug.LogError("[error][note] 写入异常:"+e);
				}
			}
		
       
    }

    private void onWrite(IAsyncResult r)
    {
		try {
			stream.EndWrite(r);
		} catch (SocketException e) {
			string err = "tcp client write errorCode: ";
			Debug.LogError(err + "\ncode: " + e.ErrorCode + " Exception: " + e);
			if (listener != null) 
				listener.getError(err);
		} catch (Exception e)
		{
			string err = "tcp  write error: ";
			Debug.LogError(err + e);
			Debug.LogError("[error][note] tcp  write error:"+e);
			if (listener != null) 
				listener.getError(err);
		}
    }

    public FastArray<CPacket> getPackets()
    {
        // The array returned by the previous call is cleared here, so callers must finish with it
        // before calling again.
        unityPackets.clear();
        if (packetCount > 0)
        {
            lock (packets)
            {
                // Copies the queued packets out and empties the queue in one locked step, so no
                // packet that arrives meanwhile is lost or returned twice.
                this.unityPackets.reset(packets);
                this.packets.clear();
                this.packetCount = 0;
            }
        }
        return unityPackets;
    }

    public void dispose()
    {
		if (client != null) {
			Debug.LogWarning("--------断开连接--------");
			client.Close();
			client = null;
			// The thread is aborted here only when a client exists; init also aborts the old
			// thread after calling dispose.
			if(thread != null)
				thread.Abort();
		}
    }

	public static bool IsIP(string ip) 
	{
		// Matches four dot-separated numbers, each from 0 to 255; any other text, including IPv6
		// text, goes through DNS.
		return System.Text.RegularExpressions.Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
	}
}
