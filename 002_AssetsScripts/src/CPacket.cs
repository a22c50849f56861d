/*
 * Base of the packets here: each subclass sets cmd and subcmd in its constructor and overrides
 * read, write or both for its own fields.
 */
using XLua;

namespace Assets.Scripts
{
    public class CPacket : CValue, IEvent
    {
        public int index = 1;
        public int socketTag;
        public object customData;
        public NetMessageHead head;
        public int cmd;
        public int subcmd;
        public int bReserve;
        public float Playtime;
        public int uMessageSize;
    }
}
