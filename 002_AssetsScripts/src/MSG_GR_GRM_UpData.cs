/*
 * Decodes a control settings block: a flag byte, 3 longs, 4 ints, two single longs, another flag
 * byte, then four int arrays of 20 entries each.
 */
namespace Assets.Scripts
{
	public class MSG_GR_GRM_UpData : CPacket
	{
		public byte bAIWinAndLostAutoCtrl;
		public long[] iAIWantWinMoney;
		public int[] iAIWinLuckyAt;
		public long iReSetAIHaveWinMoney;
		public long iAIHaveWinMoney;
		public byte bWinProbCtrl;
		public int[] dwUserID_win;
		public int[] iProb_win;
		public int[] dwUserID_los;
		public int[] iProb_los;

		public override void read(ByteBuf buf)
		{
			bAIWinAndLostAutoCtrl=buf.readByte();
			iAIWantWinMoney=buf.readLongs(3);
			iAIWinLuckyAt=buf.readInts(4);
			iReSetAIHaveWinMoney=buf.readLong();
			iAIHaveWinMoney = buf.readLong();
			bWinProbCtrl=buf.readByte();
			// Each win or loss list is read as all 20 IDs first, then all 20 values.
			dwUserID_win=buf.readInts(20);
			iProb_win=buf.readInts(20);
			dwUserID_los=buf.readInts(20);
			iProb_los=buf.readInts(20);
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
