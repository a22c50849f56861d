/*
 * Decodes the result message for code 20221 as a tree of records. The top record holds four ints,
 * one main PBTgpd round and an array of further PBTgpd rounds. Each round holds column and stepUp
 * plus arrays of PBFourInt items, cleared cells and cell moves. Everything is read in declaration
 * order, so each nested read must consume exactly its own bytes.
 */
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.TGPD
{
	public class PBTgpdResult:CPacket
	{
		public int step;
		public int current_gold;
		public int gold;
		public int freeCount;
		public PBTgpd result;
		public PBTgpd[] frees;

		public override void read(ByteBuf buf)
		{
			this.step=buf.NReadInt();
			this.current_gold=buf.NReadInt();
			this.gold=buf.NReadInt();
			this.freeCount=buf.NReadInt();
			// A single nested round is read with NReadObject, not the array form, and comes before
			// the frees array.
			this.result=buf.NReadObject<PBTgpd>();
			this.frees=buf.NReadObjectS<PBTgpd>();
		}
	}

	public class PBTgpd:CPacket
	{
		public int column;
		public int stepUp;
		public PBFourInt[] item;
		public PBCellClean[] cellClean;
		public PBCellMove[] move;

		public override void read(ByteBuf buf)
		{
			this.column=buf.NReadInt();
			this.stepUp=buf.NReadInt();
			this.item=buf.NReadObjectS<PBFourInt>();
			this.cellClean=buf.NReadObjectS<PBCellClean>();
			this.move=buf.NReadObjectS<PBCellMove>();
		}
	}

	public class PBCellClean:CPacket
	{
		public int gold;
		public PBFourInt[] item;

		/// <summary>
		/// Each cleared-cell entry is a gold amount followed by its own array of PBFourInt items.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			this.gold=buf.NReadInt();
			this.item=buf.NReadObjectS<PBFourInt>();
		}
	}

	public class PBCellMove:CPacket
	{
		public int pos;
		public int order;
		public int moveTo;

		public override void read(ByteBuf buf)
		{
			this.pos=buf.NReadInt();
			this.order=buf.NReadInt();
			this.moveTo=buf.NReadInt();
		}
	}


}
