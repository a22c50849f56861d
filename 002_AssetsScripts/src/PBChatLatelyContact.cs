/*
 * Receives recent chat contacts as one PBChatRoomInfo array, tagged with command 40040.
 */
using Assets.Scripts;


/// <summary>
/// recv: 最近聊天记录
/// </summary>
public class PBChatLatelyContact : CPacket
{
	public PBChatRoomInfo[] list;

    public override void read(ByteBuf buf)
    {
        list = buf.NReadObjectS<PBChatRoomInfo>();
    }

   
    public PBChatLatelyContact()
    {
        this.cmd = 40040;
    }

    

   
}
