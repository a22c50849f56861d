/*
 * Holds one game entry decoded from the network: id, type, status and weight as integers, then a
 * Room array, in that fixed order. The copy constructor copies the fields, and write emits
 * nothing.
 */
using Assets.Scripts;
/// <summary>  
/// 游戏编号类型信息  
/// </summary> 

public class Game : CPacket
{
    public int id;

    public int type;

    public int status;

    public int weight;

    public Room[] room;

    public Game()
    {

    }
    public Game(Game copyGame)
    {
        this.id = copyGame.id;
        this.type = copyGame.type;
        this.status = copyGame.status;
        this.weight = copyGame.weight;
        // Only the array reference is copied, so the copy and copyGame share one Room array.
        this.room = copyGame.room;
    }

    public override void read(ByteBuf buf)
    {
        this.id = buf.NReadInt();
        this.type = buf.NReadInt();
        this.status = buf.NReadInt();
        this.weight = buf.NReadInt();
        this.room = buf.NReadObjectS<Room>();
    }

    public override void write(ByteBuf buf)
    {


    }
}
