/*
 * Payment result packet, cmd 171 subcmd 1: five ints for type, user, operator, user balance and
 * recharge amount, then status and notice bytes and a 32-unit order ID, in the same order for read
 * and write.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Assets.Scripts
{
    public class User_Payment_Info_ret : CPacket
    {
        public int uType; // 0 android pc, 1 ios  2 微信H5密钥 3 微信H5对称非对称密钥
                          //唯一型数据
        public int userId;      //玩家ID
        public int operatorId;  //操作员ID
        public int UsrDiamond;  //玩家金币
        public int diamond; //充值金币
        public byte paystatus;  //充值状态,0:成功1订单未找到. 2验签失败4重复订单,9充值失败.
        public byte noticeSts;  // 通知
        public string orderId;


        public override void read(ByteBuf buf)
        {
            uType = buf.readInt();
            userId = buf.readInt();
            operatorId = buf.readInt();
            UsrDiamond = buf.readInt();
            diamond = buf.readInt();

            // The two status bytes sit between the ints and the order ID, so their one-byte width
            // sets the order ID's offset.
            paystatus = buf.readByte();
            noticeSts = buf.readByte();  // 公告状态
            // The order ID comes last; its 32-unit width must match the one in write.
            orderId = buf.readString(32);
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(uType);
            buf.writeInt(userId);
            buf.writeInt(operatorId);
            buf.writeInt(UsrDiamond);
            buf.writeInt(diamond);

            buf.writeByte(paystatus);
            buf.writeByte(noticeSts);  // 公告状态
            buf.writeString(orderId, 32);
        }
        public User_Payment_Info_ret()
        {
            cmd = 171;
            subcmd = 1;
        }
    }
}
