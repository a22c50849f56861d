/*
 * Decodes the begin-success reply in this order: state, a LoginRole, game_type, room_type,
 * room_id, a Game array, renameCount and fristLogin. The order must match the incoming byte
 * layout. write emits nothing.
 */
using Assets.Scripts;

public class PBBeginSucc : CPacket
{
    public int state;

    public LoginRole role;

    public int game_type;

    public int room_type;

    public int room_id;

    public Game[] game;

    public int renameCount;

    public int fristLogin;

    public override void read(ByteBuf buf)
    {
        this.state = buf.NReadInt();
        this.role = buf.NReadObject<LoginRole>();
        this.game_type = buf.NReadInt();
        this.room_type = buf.NReadInt();
        this.room_id = buf.NReadInt();
        this.game = buf.NReadObjectS<Game>();
        this.renameCount = buf.NReadInt();
        this.fristLogin = buf.NReadInt();
    }

    public override void write(ByteBuf buf)
    {

    }
}
