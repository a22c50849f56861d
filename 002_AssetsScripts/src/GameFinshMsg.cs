/*
 * Decodes a fixed-layout message made of flag and user bytes, several arrays with four entries
 * each, nested byte tables read with readBytess, long score arrays and 20 GCPStruct records,
 * ending with byActionType. Every call passes a constant count rather than a length taken from the
 * data. The layout is therefore static, and byHandCount never changes how much of the buffer
 * byHandCard consumes.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
	public class GameFinshMsg : CPacket
	{
		public  byte byFinishType;
		public  byte byForceUser;
		public  byte[] bIsHu;
		public  byte bZimo;
		public  byte bIsLiuJu;
		public  byte byHuUser;
		public  byte byDianPaoUser;
		public  byte[][] byHuType;
		public  byte[] byHandCount;
		public  byte[][] byHandCard;
		public  int iBase;
		public  long[] i64Point;
		public  long[] i64Money;
		public  long[] i64GangFen;
		public  List<GCPStruct> UserGCPData;
		public  long[] iHuFen;
		public  long[] iGangFen;
		public  byte[][] byLaiZiGang;
		public  int[] iFanshu;
		public  byte byActionType;
		public override void read(ByteBuf buf)
		{
			this.byFinishType = buf.readByte();
			this.byForceUser = buf.readByte();
			this.bIsHu = buf.readBytes(4);
			this.bZimo = buf.readByte();
			this.bIsLiuJu = buf.readByte();
			this.byHuUser = buf.readByte();
			this.byDianPaoUser = buf.readByte();
			this.byHuType = buf.readBytess(4, 20);
			this.byHandCount = buf.readBytes(4);
			this.byHandCard = buf.readBytess(4, 14);
			this.iBase = buf.readInt();
			this.i64Point = buf.readLongs(4);
			this.i64Money = buf.readLongs(4);
			// The 20 GCPStruct records are read in place between i64Money and iHuFen, so any size
			// change in GCPStruct.read shifts every later field.
			this.UserGCPData = buf.readObjectArray<GCPStruct>(20);
			this.iHuFen = buf.readLongs(4);
			this.iGangFen = buf.readLongs(4);
			this.byLaiZiGang = buf.readBytess(4, 4);
			this.iFanshu = buf.readInts(4);
			this.byActionType = buf.readByte();
		}
	}
}
