/*
 * Per-player result record read from a ByteBuf in one fixed sequence: four single bytes, five
 * ints, a long, a byte, a long, four ints and two closing longs. It sets no cmd of its own.
 * Settlement reads four of these back to back through readObjectArray, so any change to the order
 * or width of a read call here shifts every record that follows in that list. The calls take no
 * offsets, so their order alone decides which bytes each field receives.
 */
namespace Assets.Scripts
{
	public class CalculateBoard : CPacket
	{
		public  byte bclear;
		public  byte bBestFire;
		public  byte bWinner;
		public  byte bTuhao;
		public  int iZimo;
		public  int iJiePao;
		public  int iDianPao;
		public  int iAnGan;
		public  int iMingGan;
		public  long i64WinMoney;
		public  byte Lotteries;
		public  long sysTime;
		public  int iBase;
		public  int iJushu;
		public  int Hupaicont;
		public  int Gancont;
		public  long DanjuMax;
		public  long PointDesk;
		public override void read(ByteBuf buf)
		{
			this.bclear = buf.readByte();
			this.bBestFire = buf.readByte();
			this.bWinner = buf.readByte();
			this.bTuhao = buf.readByte();
			this.iZimo = buf.readInt();
			this.iJiePao = buf.readInt();
			this.iDianPao = buf.readInt();
			this.iAnGan = buf.readInt();
			this.iMingGan = buf.readInt();
			this.i64WinMoney = buf.readLong();
			this.Lotteries = buf.readByte();
			this.sysTime = buf.readLong();
			this.iBase = buf.readInt();
			this.iJushu = buf.readInt();
			this.Hupaicont = buf.readInt();
			this.Gancont = buf.readInt();
			this.DanjuMax = buf.readLong();
			this.PointDesk = buf.readLong();
		}
	}
}
