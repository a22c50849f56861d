/*
 * A chat message packet with command 20020, also decoded as the elements of PBChatHistory. read
 * and write use the same field order: room id, type, body, senderId, sendTime, no. A change to one
 * must be mirrored in the other.
 */
using Assets.Scripts;

public class PBChatSendMsg : CPacket
{
	public string chatRoomId;

    public int type;

    public string body;

    public int senderId;

    public long sendTime;

    public long no;

    /// <summary>
    /// Each long is read as one value, and the strings use the ByteBuf string format.
    /// </summary>
    public override void read(ByteBuf buf)
    {
    
        this.chatRoomId = buf.NReadString();
        this.type = buf.NReadInt();
        this.body = buf.NReadString();
        this.senderId = buf.NReadInt();
        this.sendTime = buf.NReadLong();
        this.no = buf.NReadLong();

    }

    public override void write(ByteBuf buf)
    {
        buf.NWriteString(this.chatRoomId);
        buf.NWriteInt(this.type);
        buf.NWriteString(this.body);
        buf.NWriteInt(this.senderId);
        buf.NWriteLong(this.sendTime);
        buf.NWriteLong(this.no);
    }

    public PBChatSendMsg()
    {
        this.cmd = 20020;
    }
}
