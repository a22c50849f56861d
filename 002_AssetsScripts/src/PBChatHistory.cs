/*
 * Receives chat history under command 40010: a room id string followed by an array of
 * PBChatSendMsg entries, read in that order.
 */
using Assets.Scripts;
using Assets.Scripts.NetWork.Common;


/// <summary>
/// recv: 历史记录
/// </summary>
public class PBChatHistory : CPacket
{
    public string id;

    public PBChatSendMsg[] list;
    
    public override void read(ByteBuf buf)
    {
        this.id = buf.NReadString();
        this.list = buf.NReadObjectS<PBChatSendMsg>();
    }

   public PBChatHistory()
    {
        this.cmd = 40010;
    }
  
}
