/*
 * Decodes the settlement: one PBDZHandCard per compared hand, the winning position, a timer and
 * the PlayerBase list, in that order. The constructor sets cmd 34005.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;

namespace Assets.Scripts.NetWork.DZPk{
	public class SyncaclResult : CPacket{
		public PBDZHandCard[]       comparecards;	//结算比牌列表
		public long                 winpos;			//当前赢玩家
		public int                  second;			//结算时间
		public PlayerBase[]         role;
		public override void read(ByteBuf buf)
		{
		    // Each PBDZHandCard element decodes its own nested fields before the next element
		    // starts.
		    this.comparecards = buf.NReadObjectS<PBDZHandCard>(); 
		    this.winpos = buf.NReadLong(); 
		    this.second = buf.NReadInt(); 
		    this.role = buf.NReadObjectS<PlayerBase>(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
		}
		
		public SyncaclResult() {
			this.cmd = 34005;
		}
	}
}
