/*
 * Pair of longs under command 30919. read and write both use key-then-value order, so the two
 * directions share one layout.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class YebPBPairLong : CPacket
    {
		public long key;
		public long value;
		public override void read(ByteBuf buf)
		{
			key = buf.NReadLong();
			value = buf.NReadLong();
		}
		public override void write(ByteBuf buf)
        {
            buf.NWriteLong(key);
            buf.NWriteLong(value);
        }
        public YebPBPairLong()
        {
			cmd = 30919;
		}
	}
}
