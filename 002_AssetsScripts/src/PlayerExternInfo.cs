/*
 * Extended player profile packet (cmd 1, subcmd 0) with share counts, rights, experience, sign-in
 * data, shop stock, client configuration and nickname-change count; read and write walk the fields
 * in the same order, mixing single bytes, ints and fixed-size arrays.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class PlayerExternInfo : CPacket
	{
		public byte nHallShares;		//大厅分享次数
		public byte nJcbyShares;		//鲸场捕鱼分享次数
		public byte nPlayerRight;		//玩家权限
		public int bShowSpeItem;		//是否需要展示特殊物品0：不需要展示1：需要展示
		public int nPlayerExp;		//玩家经验值
		public int nPlayerSvipExp;		//玩家超级VIP经验值
		public int nTotalSignDays;	//签到总天数
		public int bTodaySigned;		//今日是否已签到0：未签到1：已签到
		
		public byte nShops;			//商城库存
		public int[] ShopItems;				//商城库存项
		public byte[] ClientCfg;
		public byte bChgNickNameTimes;
		//备用
		public byte nExt1;
		public byte nExt2;
		public override void read(ByteBuf buf)
		{
            nHallShares = buf.readByte();
			nJcbyShares = buf.readByte();
			nPlayerRight = buf.readByte();
			bShowSpeItem = buf.readInt();
			nPlayerExp = buf.readInt();
			nPlayerSvipExp = buf.readInt();
			nTotalSignDays = buf.readInt();
			bTodaySigned = buf.readInt();
			// nShops is read just before ShopItems but does not set its length.
			nShops = buf.readByte();
			// Always reads 12 ints, whatever nShops holds.
			ShopItems = buf.readInts(12);
			// 24 raw bytes, kept as they are with no decoding here.
			ClientCfg = buf.readBytes(24);
			bChgNickNameTimes = buf.readByte();
			nExt1=buf.readByte();
			nExt2= buf.readByte();
        }
		public override void write(ByteBuf buf)
		{
			buf.writeByte(nHallShares);
			buf.writeByte(nJcbyShares);
			buf.writeByte(nPlayerRight);
			buf.writeInt(bShowSpeItem);
			buf.writeInt(nPlayerExp);
			buf.writeInt(nPlayerSvipExp);
			buf.writeInt(nTotalSignDays);
			buf.writeInt(bTodaySigned);
			buf.writeByte(nShops);
			// The fixed counts 12 and 24 are the same ones read uses, so the arrays must line up
			// with them for both directions to agree.
			buf.writeInts(ShopItems,12);
			buf.writeBytes(ClientCfg,24);
			buf.writeByte(bChgNickNameTimes);
			buf.writeByte(nExt1);
			buf.writeByte(nExt2);
		}

        public PlayerExternInfo()
		{
			cmd = 1;
			subcmd = 0;
		}
	}

}
