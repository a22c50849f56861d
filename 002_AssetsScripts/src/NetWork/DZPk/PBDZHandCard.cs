/*
 * Decodes one player's showdown entry: a PBPairLongInt for the player, hand and result cards,
 * winresult, a card type, and pool as a long array. SyncaclResult reads an array of these, one per
 * compared hand.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DZPk{
	public class PBDZHandCard : CPacket{
		public PBPairLongInt        roleInfo;
		public int[]                handCards;		//手牌
		public int[]                resultCards;
		public long                 winresult;
		public int                  cardType;		//牌型
		public long[]               pool;			//结算底池
		public override void read(ByteBuf buf)
		{
		    this.roleInfo = buf.NReadObject<PBPairLongInt>(); 
		    this.handCards = buf.NReadIntS(); 
		    this.resultCards = buf.NReadIntS(); 
		    this.winresult = buf.NReadInt(); 
		    this.cardType = buf.NReadInt(); 
		    // pool uses NReadLongS, the long counterpart of the NReadIntS calls above.
		    this.pool = buf.NReadLongS(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
