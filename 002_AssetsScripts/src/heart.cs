/*
 * A heartbeat packet with command 99 carrying one long, which read and write handle in the same
 * single-field layout.
 */
using Assets.Scripts;

/// <summary>
/// 发心跳
/// </summary>
public class heart : CPacket
{
    public long _in;



    public override void read(ByteBuf buf)
    {
        this._in = buf.NReadLong();
    }

    public override void write(ByteBuf buf)
    {
        buf.NWriteLong(this._in);
    }

    public heart()
    {
        this.cmd = 99;
    }
}
