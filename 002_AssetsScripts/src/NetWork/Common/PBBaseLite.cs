/*
 * Defines small packet types that move their public fields to and from a ByteBuf. Each read method
 * takes fields from the buffer in a fixed order, and each write method with a body puts the same
 * fields back in the same order, so the two must change together. Larger types are built from
 * smaller ones: list types hold arrays of element packets, and pair and triple types embed
 * PBTriple, PBIntList, PBIntLong or PlayerBase as nested values. Three types set cmd in their
 * constructor.
 */
namespace Assets.Scripts.NetWork.Common
{
	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBPairListList : CPacket
	{
		/// <summary>
		/// Replaces list with a new array of PBPairList elements decoded from the buffer; write
		/// sends the array back through the matching NWriteObjectS call.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			list = buf.NReadObjectS<PBPairList>();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteObjectS(list);
		}

		public PBPairList[] list;
	} //PBPairListList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBPairIntTriple : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// key comes first and the nested PBTriple follows it; write keeps the same order, and
			// swapping the two lines would misalign every later field.
			key = buf.NReadInt();
			value = buf.NReadObject<PBTriple>();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(key);
			buf.NWriteObject(value);
		}

		public int key;
		public PBTriple value;
	} //PBPairIntTriple

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBPairString : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// Both fields are strings, so swapping their order here or in write would quietly
			// exchange key and value instead of failing.
			key = buf.NReadString();
			value = buf.NReadString();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteString(key);
			buf.NWriteString(value);
		}

		public string key;
		public string value;
	} //PBPairString

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBIntList : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// The whole int array comes from one NReadIntS call, so write must use NWriteIntS to
			// produce a matching layout.
			list = buf.NReadIntS();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteIntS(list);
		}

		public int[] list;
	} //PBIntList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBPairIntIntList : CPacket
	{
		public override void read(ByteBuf buf)
		{
			key = buf.NReadInt();
			// value is a PBIntList, so this pair maps one int key to an int array nested one
			// packet deeper.
			value = buf.NReadObject<PBIntList>();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(key);
			buf.NWriteObject(value);
		}

		public int key;
		public PBIntList value;
	} //PBPairIntIntList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBStringList : CPacket
	{
		public override void read(ByteBuf buf)
		{
			list = buf.NReadStringS();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteStringS(list);
		}

		public string[] list;
	} //PBStringList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBLongList : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// list is assigned on every read, so a reused instance keeps no elements from an
			// earlier decode.
			list = buf.NReadLongS();
		}

		public override void write(ByteBuf buf)
		{
		}

		public long[] list;
	} //PBLongList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBTriple : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// The three ints are read in field order one, two, three; PBTripleList and
			// PBPairIntTriple embed this type, so changing its layout changes theirs too.
			one = buf.NReadInt();
			two = buf.NReadInt();
			three = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(one);
			buf.NWriteInt(two);
			buf.NWriteInt(three);
		}

		public int one;
		public int two;
		public int three;
	} //PBTriple

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBTripleList : CPacket
	{
		public override void read(ByteBuf buf)
		{
			list = buf.NReadObjectS<PBTriple>();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteObjectS(list);
		}

		public PBTriple[] list;
	} //PBTripleList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBTripleLong : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// Four longs are read and written in the order one, two, three, Four; keep both
			// methods aligned when adding or moving a field.
			one = buf.NReadLong();
			two = buf.NReadLong();
			three = buf.NReadLong();
			Four = buf.NReadLong();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(one);
			buf.NWriteLong(two);
			buf.NWriteLong(three);
			buf.NWriteLong(Four);
		}

		public long one;
		public long two;
		public long three;
		public long Four;
	} //PBTripleLong

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBTripleIntLong : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// Two ints come before the long, and write uses the same order; reading the long first
			// would take the wrong values for all three fields.
			one = buf.NReadInt();
			two = buf.NReadInt();
			three = buf.NReadLong();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(one);
			buf.NWriteInt(two);
			buf.NWriteLong(three);
		}

		/// <summary>
		/// These starting values last only until read assigns all three fields; an instance that is
		/// written without being read or filled in sends 1, 2 and 3.
		/// </summary>
		public int one = 1;
		public int two = 2;
		public long three = 3;
	} //PBTripleIntLong

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBTripleString : CPacket
	{
		public override void read(ByteBuf buf)
		{
			one = buf.NReadString();
			two = buf.NReadString();
			three = buf.NReadString();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteString(one);
			buf.NWriteString(two);
			buf.NWriteString(three);
		}

		public string one;
		public string two;
		public string three;
	} //PBTripleString

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class SendDumpInfo : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// list holds one nested PBIntList-style object, a single PBIntLong rather than an
			// array, and rate is read after it.
			list = buf.NReadObject<PBIntLong>();
			rate = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteObject(list);
			buf.NWriteInt(rate);
		}

		public PBIntLong list;
		public int rate;
	} //SendDumpInfo

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBGameChipLimit : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// key comes before the nested PBIntLong, and write mirrors that order.
			key = buf.NReadInt();
			list = buf.NReadObject<PBIntLong>();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(key);
			buf.NWriteObject(list);
		}

		public int key;
		public PBIntLong list;
	} //PBGameChipLimit

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBThreeLongInt : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// A long followed by two ints; PBFourLongInt reads one more int after the same prefix,
			// so the two types cannot stand in for each other.
			one = buf.NReadLong();
			two = buf.NReadInt();
			three = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(one);
			buf.NWriteInt(two);
			buf.NWriteInt(three);
		}

		public long one;
		public int two;
		public int three;
	} //PBThreeLongInt

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBFourLongInt : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// PBSynPlayerLeave decodes its only field, roleLeave, as this type, so this layout is
			// that packet's whole payload.
			one = buf.NReadLong();
			two = buf.NReadInt();
			three = buf.NReadInt();
			four = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(one);
			buf.NWriteInt(two);
			buf.NWriteInt(three);
			buf.NWriteInt(four);
		}

		public long one;
		public int two;
		public int three;
		public int four;
	} //PBFourLongInt

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBFourInt : CPacket
	{
		public override void read(ByteBuf buf)
		{
			param1 = buf.NReadInt();
			param2 = buf.NReadInt();
			param3 = buf.NReadInt();
			param4 = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(param1);
			buf.NWriteInt(param2);
			buf.NWriteInt(param3);
			buf.NWriteInt(param4);
		}

		public int param1;
		public int param2;
		public int param3;
		public int param4;
	} //PBFourInt

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBFourIntList : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// Each element is a PBFourInt, so the array carries groups of four ints.
			list = buf.NReadObjectS<PBFourInt>();
		}

		public override void write(ByteBuf buf)
		{
			buf.NWriteObjectS(list);
		}

		public PBFourInt[] list;
	} //PBFourIntList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBSynTBEnterGame : CPacket
	{
		/// <summary>
		/// The constructor fixes cmd, so every new instance carries this value without the caller
		/// setting it.
		/// </summary>
		public PBSynTBEnterGame()
		{
			cmd = 30200;
		}

		public override void read(ByteBuf buf)
		{
			// role is decoded as a full PlayerBase before the int pos, so pos is read correctly
			// only if PlayerBase consumes exactly its own data.
			role = buf.NReadObject<Assets.Scripts.NetWork.SDModel.PlayerBase>();
			pos = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
		}

		public Assets.Scripts.NetWork.SDModel.PlayerBase role;
		public int pos;
	} //PBSynTBEnterGame

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBSynPlayerLeave : CPacket
	{
		public PBSynPlayerLeave()
		{
			cmd = 30002;
		}

		public override void read(ByteBuf buf)
		{
			roleLeave = buf.NReadObject<PBFourLongInt>();
		}

		public override void write(ByteBuf buf)
		{
		}

		public PBFourLongInt roleLeave;
	} //PBSynPlayerLeave

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBWinAndBet : CPacket
	{
		public override void read(ByteBuf buf)
		{
			// player comes before winAndBet; PBPlayerList reads arrays of this type, so its layout
			// repeats once per entry there.
			player = buf.NReadObject<Assets.Scripts.NetWork.SDModel.PlayerBase>();
			winAndBet = buf.NReadObject<PBPairIntLong>();
		}

		public override void write(ByteBuf buf)
		{
		}

		public Assets.Scripts.NetWork.SDModel.PlayerBase player;
		public PBPairIntLong winAndBet;
	} //PBWinAndBet

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBPlayerList : CPacket
	{
		public PBPlayerList()
		{
			cmd = 30317;
		}

		public override void read(ByteBuf buf)
		{
			// Each element decodes a PlayerBase and then a PBPairIntLong, so one read builds the
			// whole player array.
			list = buf.NReadObjectS<PBWinAndBet>();
		}

		public override void write(ByteBuf buf)
		{
		}

		public PBWinAndBet[] list;
	} //PBPlayerList

	[XLua.LuaCallCSharp]
	[XLua.Hotfix]
	public class PBCalcInfoBase : CPacket
	{
		/// <summary>
		/// Fifteen fields are read in a fixed sequence that mixes ints, a bool, a long, int arrays,
		/// single objects and object arrays. Each read starts where the previous one ended, so
		/// inserting, removing or reordering a line shifts every later field.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			remain_time = buf.NReadInt();
			self_calc = buf.NReadObject<Assets.Scripts.NetWork.LHDAndHH.LHD.PBPairStringLong>();
			banker_calc = buf.NReadObject<Assets.Scripts.NetWork.LHDAndHH.LHD.PBPairStringLong>();
			// top5_calc uses the same pair type as self_calc and banker_calc but is read with the
			// array variant NReadObjectS.
			top5_calc = buf.NReadObjectS<Assets.Scripts.NetWork.LHDAndHH.LHD.PBPairStringLong>();
			chip_info = buf.NReadObject<Assets.Scripts.NetWork.LHDAndHH.LHD.PBChipInfo>();
			waiting = buf.NReadBool();
			bank_info = buf.NReadObject<Assets.Scripts.NetWork.LHDAndHH.LHD.PBBankerInfo>();
			result_history = buf.NReadIntS();
			self_info = buf.NReadObject<Assets.Scripts.NetWork.SDModel.PlayerBase>();
			// player_list is an array of the same PlayerBase type that self_info holds as a single
			// value.
			player_list = buf.NReadObjectS<Assets.Scripts.NetWork.SDModel.PlayerBase>();
			banker_rounds = buf.NReadInt();
			win_rate = buf.NReadIntS();
			shrink_rate = buf.NReadInt();
			totalWinLose = buf.NReadLong();
			showPlayerResult = buf.NReadObjectS<PBPairLong>();
		}

		public override void write(ByteBuf buf)
		{
		}

		public int remain_time;
		public Assets.Scripts.NetWork.LHDAndHH.LHD.PBPairStringLong self_calc;
		public Assets.Scripts.NetWork.LHDAndHH.LHD.PBPairStringLong banker_calc;
		public Assets.Scripts.NetWork.LHDAndHH.LHD.PBPairStringLong[] top5_calc;
		public Assets.Scripts.NetWork.LHDAndHH.LHD.PBChipInfo chip_info;
		public bool waiting;
		public Assets.Scripts.NetWork.LHDAndHH.LHD.PBBankerInfo bank_info;
		public int[] result_history;
		public Assets.Scripts.NetWork.SDModel.PlayerBase self_info;
		public Assets.Scripts.NetWork.SDModel.PlayerBase[] player_list;
		public int banker_rounds;
		public int[] win_rate;
		public int shrink_rate;
		public long totalWinLose;
		public PBPairLong[] showPlayerResult;
	} //PBCalcInfoBase

} //namespace
