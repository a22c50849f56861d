/*
 * Reads the communication header at the start of an incoming buffer: a total size and main ID via
 * HReadShort, then resets the buffer's position and length so the body is read next.
 */
using UnityEngine;

namespace Assets.Scripts
{
	/************************************

	communication Head

	****************************************/
	public class NetMessageHead : CPacket
	{

		public int MsgSize;/// <summary>消息总大小</summary>
		public int bMainID; /// <summary>处理主类型</summary>
		public int bAssistantID;/// <summary>辅助处理类型</summary>
		public int bHandleCode;/// <summary>数据包处理代码</summary>
		public int _Reserve;/// <summary>保留字段</summary>

		public override void read(ByteBuf buf)
		{
			this.MsgSize = buf.HReadShort();
            this.bMainID = buf.HReadShort();
			// Takes 2 off the size before it becomes the buffer length; a size of 40 gives a
			// length of 38.
			this.MsgSize -= 2;
			buf.index=1;//固定为1
            buf.leght = this.MsgSize;
		}
		public override void write(ByteBuf buf)
		{
			// Writes both fields with writeInt, unlike the HReadShort calls in read.
			buf.writeInt(MsgSize);
			buf.writeInt(bMainID);
		}
		public NetMessageHead()
		{
			cmd = 1;
			subcmd = 1;
		}
	}

}
