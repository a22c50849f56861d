/*
 * Decodes two integers followed by a string array. param2 starts at 2, but read always overwrites
 * it. write emits nothing.
 */
using Assets.Scripts;

public class PBTripleIntStringList : CPacket
{
    public int param1;

    public int param2 = 2;

    public string[] param3;

    public override void read(ByteBuf buf)
    {
        this.param1 = buf.NReadInt();
        this.param2 = buf.NReadInt();
        this.param3 = buf.NReadStringS();
    }

    public override void write(ByteBuf buf)
    {

    }
}
