/*
 * Decodes the desk messages of this card game: the room snapshot, dealing, each discard, bomb
 * settlement and the final result. Every read pulls fields from the ByteBuf in declaration order.
 * The fields mix plain ints, int arrays for cards, and nested PlayerBase, PBHandCard and tuple
 * types. None of these classes sets a command id.
 */
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;

namespace Assets.Scripts.NetWork.PDK
{
	public class PBRQRoomInfo : CPacket
	{
		public int deskState;

		public PlayerBase[] role;

		public PBHandCard lastCards;

		public int countdown;

		public int[] handCards;

		public PBFourLong[] listPos;

		public int[] outCards;

		public int nextOpt;

		public PBPairLongInt[] tuoguan;

		public override void read(ByteBuf buf)
		{
			// Reads nine fields in exactly this order, from the desk state through to the tuoguan
			// pairs.
			deskState = buf.NReadInt();
			role = buf.NReadObjectS<PlayerBase>();
			lastCards = buf.NReadObject<PBHandCard>();
			countdown = buf.NReadInt();
			handCards = buf.NReadIntS();
			listPos = buf.NReadObjectS<PBFourLong>();
			outCards = buf.NReadIntS();
			nextOpt = buf.NReadInt();
			tuoguan = buf.NReadObjectS<PBPairLongInt>();
		}
	}

	public class PBSynBoomResult : CPacket
	{
		public PBTripleLong[] boomsResult;

		public override void read(ByteBuf buf)
		{
			boomsResult = buf.NReadObjectS<PBTripleLong>();
		}
	}

	public class PBSynDealCard : CPacket
	{
		public int nextOpt;

		public int[] handCards;

		public PBFourLong[] listPos;

		public int countdowm;

		public override void read(ByteBuf buf)
		{
			nextOpt = buf.NReadInt();
			handCards = buf.NReadIntS();
			listPos = buf.NReadObjectS<PBFourLong>();
			countdowm = buf.NReadInt();
		}
	}

	public class PBSynDiscard : CPacket
	{
		public int current;

		public PBHandCard handCards;

		public int nextOpt;

		public int countdowm;

		public override void read(ByteBuf buf)
		{
			// current and nextOpt are both ints with the hand object between them, so the hand
			// must be fully consumed before nextOpt is read.
			current = buf.NReadInt();
			handCards = buf.NReadObject<PBHandCard>();
			nextOpt = buf.NReadInt();
			countdowm = buf.NReadInt();
		}
	}

	public class PBSynResult : CPacket
	{
		public PBFourLong[] result;

		public int countdowm;

		public override void read(ByteBuf buf)
		{
			result = buf.NReadObjectS<PBFourLong>();
			countdowm = buf.NReadInt();
		}
	}
}
