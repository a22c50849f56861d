/*
 * Decodes a full state snapshot in one fixed-layout pass. It reads version ints, timing bytes and
 * the base long, then four-entry flag arrays, 20 GCPStruct records, nested hand, out and hidden
 * tables, an inline CPGNotify and trailing counters. Every array length is a constant in the call,
 * not a value taken from the buffer. Count fields such as byArHandPaiCount and byMenPaiLeft
 * therefore never change how much the tables consume.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
	public class GameStation_Base : CPacket
	{
		public  int iVersion;
		public  int iVersion2;
		public  byte byGameStation;
		public  byte byAutoTime;
		public  byte byBeginTime;
		public  byte byOutTime;
		public  byte byThinkTime;
		public  long i64Base;
		public  bool bIsSuperUser;
		public  byte[] bUserIsCutNet;
		public  byte[] bUserAgree;
		public  byte byNtStation;
		public  byte m_byNowOutStation;
		public  byte byLastOutStation;
		public  byte m_byOtherOutPai;
		public  byte m_byThingDoing;
		public  byte[] m_bistuoguan;
		public  byte[] m_bTing;
		public  List<GCPStruct> m_UserGCPData;
		public  byte[][] m_byArHandPai;
		public  byte[] byArHandPaiCount;
		public  byte[][] m_byArOutPai;
		public  byte[][] m_byHidePai;
		public  int ibeginIndex;
		public  int iEndIndex;
		public  byte bAutoBegin;
		public  byte byRestTime;
		public  CPGNotify tagNotify;
		public  byte byBackcount;
		public  byte byFrontCount;
		public  byte byBeginUser;
		public  byte byBeginDunCount;
		public  byte byMenPaiLeft;
		public  byte[][] byLaiZiGang;
		public  byte ByLaiZiPi;
		public  byte[] byShaizi;
		public  long[] i64AllFen;
		public override void read(ByteBuf buf)
		{
			this.iVersion = buf.readInt();
			this.iVersion2 = buf.readInt();
			this.byGameStation = buf.readByte();
			this.byAutoTime = buf.readByte();
			this.byBeginTime = buf.readByte();
			this.byOutTime = buf.readByte();
			this.byThinkTime = buf.readByte();
			this.i64Base = buf.readLong();
			// bIsSuperUser is the only field in this packet read with readBoolean, and all other
			// flags stay bytes.
			this.bIsSuperUser = buf.readBoolean();
			this.bUserIsCutNet = buf.readBytes(4);
			this.bUserAgree = buf.readBytes(4);
			this.byNtStation = buf.readByte();
			this.m_byNowOutStation = buf.readByte();
			this.byLastOutStation = buf.readByte();
			this.m_byOtherOutPai = buf.readByte();
			this.m_byThingDoing = buf.readByte();
			this.m_bistuoguan = buf.readBytes(4);
			this.m_bTing = buf.readBytes(4);
			this.m_UserGCPData = buf.readObjectArray<GCPStruct>(20);
			this.m_byArHandPai = buf.readBytess(4, 14);
			this.byArHandPaiCount = buf.readBytes(4);
			// The out table uses width 60 while the hand and hidden tables use 14, the same widths
			// as the out list and hand arrays in OutCardResultMsg and UserActionResultMsg.
			this.m_byArOutPai = buf.readBytess(4, 60);
			this.m_byHidePai = buf.readBytess(4, 14);
			this.ibeginIndex = buf.readInt();
			this.iEndIndex = buf.readInt();
			this.bAutoBegin = buf.readByte();
			this.byRestTime = buf.readByte();
			// tagNotify is decoded inline, so whatever readObject consumes for CPGNotify decides
			// where byBackcount begins.
			this.tagNotify = buf.readObject<CPGNotify>();
			this.byBackcount = buf.readByte();
			this.byFrontCount = buf.readByte();
			this.byBeginUser = buf.readByte();
			this.byBeginDunCount = buf.readByte();
			this.byMenPaiLeft = buf.readByte();
			this.byLaiZiGang = buf.readBytess(4, 4);
			this.ByLaiZiPi = buf.readByte();
			this.byShaizi = buf.readBytes(2);
			this.i64AllFen = buf.readLongs(4);
		}
	}
}
