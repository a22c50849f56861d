/*
 * Decodes a fixed-layout action prompt from the server. It holds one flag byte per possible action
 * (draw, chi, peng, gang, kan, sao hu, ting, hu and robbing a gang), then fixed-size option
 * tables, then the seat fields. Only read is overridden, so this class decodes the prompt but
 * never serialises it.
 */
namespace Assets.Scripts
{

    public class CPGNotify : CPacket
    {
        public byte byDo;                                       //是否可以操作 rgb 0/1 select; rgb 0 not select
        public byte byUser;                                     //哪一家的提示
        public byte byPs;                                       //推送给谁
        public byte bZhuaPai;                                   //抓牌
        public byte bChi;                                       //吃           
        public byte bPeng;                                      //碰  
        public byte bGang;                                      //岗牌    
        public byte bKan;                                       //砍         
        public byte bSaoHu;                                     //扫胡        
        public byte bTing;                                      //听/叫; handPai by client            m_byTingCanOut          
        public byte bHu;                                        //胡/喇; handPai by client
        public byte bQiangGang;                                 //抢杠          
        public byte bHaveReturn;                                //抢杠胡
        public byte bCanAction;                                 //能不能操作
        public byte[][] m_iChi;                                 //吃牌数据							    
        public byte[] m_iGangData;                              //杠牌数据
        public byte[] m_byTingCanOut;                           //出牌后检测听牌后的听牌数据
        public byte m_byMaxThing;                               //m_byTingCanOut的数量
        public byte[] byHuType;                                 //已经胡的胡牌类型
        public byte[] m_byKan;                                  //砍的牌的数据							
        public byte m_iHuPs;                                    //胡牌的位置
        public byte m_byDianPao;                                //是不是点炮，本方法只用于庄家天胡是否可以直接胡
        public byte byNo;
        public byte byNext;                                     //当前执行玩家 客户端和服务器的座位规则是不同的  服务器逆时针 客户端顺时针 

        /// <summary>
        /// Reads every field straight from the buffer in declaration order, with no length prefix
        /// or check. The order and sizes here must match the sender's layout exactly. Moving,
        /// adding or resizing one read shifts every field after it, and the trailing seat bytes
        /// would then hold the wrong data.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            byDo = buf.readByte();
            byUser = buf.readByte();
            byPs = buf.readByte();
            bZhuaPai = buf.readByte();
            bChi = buf.readByte();
            bPeng = buf.readByte();
            bGang = buf.readByte();
            bKan = buf.readByte();
            bSaoHu = buf.readByte();
            bTing = buf.readByte();
            bHu = buf.readByte();
            bQiangGang = buf.readByte();
            bHaveReturn = buf.readByte();
            bCanAction = buf.readByte();
            // The option tables are always read at full size: chi as 3 by 3, then 8 gang, 14 ting,
            // 20 hu-type and 5 kan entries. This holds however many entries are actually in use.
            m_iChi = buf.readBytess(3, 3);                      //读取吃的数据
            m_iGangData = buf.readBytes(8);                     //读取岗牌的数据
            m_byTingCanOut = buf.readBytes(14);                 //读取能够ting的数据
            // It comes after the full 14-slot ting array, not before it, so the array length never
            // depends on this count.
            m_byMaxThing = buf.readByte();
            byHuType = buf.readBytes(20);                       //读取胡牌数据           
            m_byKan = buf.readBytes(5);                         //读取砍牌数据
            m_iHuPs = buf.readByte();
            m_byDianPao = buf.readByte();
            byNo = buf.readByte();
            byNext = buf.readByte();
        }
    }
}
