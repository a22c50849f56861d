/*
 * Decodes chat room data. PBChatRoomInfo reads a room id, an array of PBChatRoomUser entries, the
 * lately text and a long time. Each user entry reads id, headIcon, headFrame and name.
 * PBChatPictureString adds nothing to PBString.
 */
using Assets.Scripts;
 


/// <summary>
/// recv: 聊天房间
/// </summary>

public class PBChatRoomUser : CPacket
{
    public long id;

    public int headIcon;

    public int headFrame;

    public string name;
    public override void read(ByteBuf buf)
    {
        this.id = buf.NReadLong();
        this.headIcon = buf.NReadInt();
        this.headFrame = buf.NReadInt();
        this.name = buf.NReadString();
    }

}

public class PBChatPictureString : Assets.Scripts.NetWork.Common.PBString {
}

public class PBChatRoomInfo: CPacket
{
    public string id;

    public PBChatRoomUser[] users;

    public string lately;

    public long time;
    /// <summary>
    /// Tags the room packet with command 40030. The nested user entries set no command.
    /// </summary>
    public PBChatRoomInfo()
    {
        this.cmd = 40030;
    }

    public override void read(ByteBuf buf)
    {
        this.id = buf.NReadString();
        this.users = buf.NReadObjectS<PBChatRoomUser>();
        this.lately = buf.NReadString();
        this.time = buf.NReadLong();
    }
}
