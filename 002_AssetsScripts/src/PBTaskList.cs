/*
 * Receives a task list as one PBTask array; write emits no bytes.
 */
using Assets.Scripts;


/// <summary>
/// 任务列表   recv 20042
/// </summary>
public class PBTaskList : CPacket
{
    public PBTask[] tasks;

    public override void read(ByteBuf buf)
    {
        this.tasks = buf.NReadObjectS<PBTask>();
    }

    public override void write(ByteBuf buf)
    {
   
    }

    
}
