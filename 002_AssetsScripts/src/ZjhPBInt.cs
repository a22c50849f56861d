/*
 * PBInt subclass with its own value field, read and written as a single int. It sets no command
 * id.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class ZjhPBInt : PBInt
    {
		public int value;
		public override void read(ByteBuf buf)
		{
			value = buf.NReadInt();
		}
		public override void write(ByteBuf buf)
        {
            buf.NWriteInt(value);
        }
	}
}
