using Assets.Scripts;

/// <summary>
/// 任务数据   resp 20040
/// </summary>
public class PBTask : CPacket
{
    /// <summary>
    /// 任务mysql运行id
    /// </summary>
    public int id;
    /// <summary>
    /// 任务编号
    /// </summary>
    public int taskId;
    /// <summary>
    /// 状态0，未完成，1已领取 2，已完成，3待领取
    /// </summary>
    public int status;
    /// <summary>
    /// 如果是限时任务，剩下秒
    /// </summary>
    public int lessTime;
    /// <summary>
    /// 进度  当前为整个任务的参数进度参数   写在key_值里 第一个为1
    /// </summary>
    public int schedule;
    /// <summary>
    /// 条件描述若是js字符串需要解析
    /// </summary>
    public PBTripleIntStringList[] cond;
    /// <summary>
    /// 额外参数
    /// </summary>
    public string param;
    /// <summary>
    /// 奖励 也是json结构
    /// </summary>
    public string award;

    /// <summary>
    /// Order must match the server: five ints, then cond entries decoded by
    /// PBTripleIntStringList.read, then param and award as strings that hold JSON to be parsed
    /// later.
    /// </summary>
    public override void read(ByteBuf buf)
    {
        this.id = buf.NReadInt();
        this.taskId = buf.NReadInt();
        this.status = buf.NReadInt();
        this.lessTime = buf.NReadInt();
        this.schedule = buf.NReadInt();
        this.cond = buf.NReadObjectS<PBTripleIntStringList>();
        this.param = buf.NReadString();
        this.award= buf.NReadString();
    }


    public override void write(ByteBuf buf)
    {

    }
}
