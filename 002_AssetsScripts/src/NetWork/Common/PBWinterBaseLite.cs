/*
 * Decodes packets built from pairs and int arrays. PBSynDutyChange nests a PBListLongInt, which
 * holds an array of PBPairLongInt, and PBHandCard reads a pair, an int array, another pair and an
 * int, in that order.
 */
namespace Assets.Scripts.NetWork.Common
{
	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBListLongInt : CPacket
	{
		public override void read(ByteBuf buf)
		{
			pbList = buf.NReadObjectS<PBPairLongInt>();
		}

		public override void write(ByteBuf buf)
		{
		}

		public PBPairLongInt[] pbList;
	} //PBListLongInt

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBHandCard : CPacket
	{
		public override void read(ByteBuf buf)
		{
			roleInfo = buf.NReadObject<PBPairLongInt>();
			handCards = buf.NReadIntS();
			twoCard = buf.NReadObject<PBPairInt>();
			cardType = buf.NReadInt();
		}

		public PBPairLongInt roleInfo;
		public int[] handCards;
		public PBPairInt twoCard;
		public int cardType;
		public PBFourLongInt listPos;
	} //PBHandCard

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBSynDutyChange : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// The two int arrays sit on either side of the nested dutys object, and lordcoin is
			// read last; this order must match the incoming layout.
			surplusCard = buf.NReadIntS();
			dutys = buf.NReadObject<PBListLongInt>();
			selfCards = buf.NReadIntS();
			lordcoin = buf.NReadInt();
		}

		public int[] surplusCard;
		public PBListLongInt dutys;
		public int[] selfCards;
		public int lordcoin;
	} //PBSynDutyChange

} //namespace
