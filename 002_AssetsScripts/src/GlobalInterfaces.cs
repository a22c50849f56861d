/*
 * Shared contracts for lifecycle singletons, packet reading and networking. An ITcp is initialised
 * with a host, a port and an ITNetEventListener, which turns each message head and ByteBuf into a
 * CPacket. The ITcp then hands the queued packets back through getPackets. WsIBufferManager lends
 * byte arrays and takes them back, singly or in batches.
 */
using System.Collections.Generic;
using Assets.Scripts;
using XLua;

public interface ICsSingleton
{
    void Awake();
    void Start();
    void Update();
    void OnDestroy();
    void OnApplicationQuit();
}

public interface IEncoder
{
    byte random();
}

/// <summary>
/// Marks an object that travels as event data (packets).
/// </summary>
public interface IEvent
{
}

public interface IFsThing
{
    void CreateSomeThing();
    void DestroySomeThing();
}

public interface IPacketListener
{
    void didSend(CPacket packet);
    void didReach(CPacket packet);
}

public interface IReadable
{
    void read(ByteBuf buf);
}

public interface ITNetEventListener
{
    void onConnected();
    void getError(string errorMsg);
    CPacket getPacket(NetMessageHead head, ByteBuf buf);
}

public interface ITcp
{
    void dispose();
    void init(string host, int port, ITNetEventListener listener);
    bool connected { get; }
    FastArray<CPacket> getPackets();
    void write(CPacket packet, bool bEncrypt);
}

public interface Runnable
{
    void run();
}

public interface WsIBufferManager
{
    byte[] BorrowBuffer();
    void ReturnBuffer(byte[] buffer);
    void ReturnBuffers(IEnumerable<byte[]> buffers);
    void ReturnBuffers(params byte[][] buffers);
}

/// <summary>
/// PackAsTable makes xLua pass this struct to Lua as a plain table with fields x and y, instead of
/// as userdata.
/// </summary>
[GCOptimize(OptimizeFlag.PackAsTable)]
public struct PushAsTableStruct
{
    public int x;
    public int y;
}
