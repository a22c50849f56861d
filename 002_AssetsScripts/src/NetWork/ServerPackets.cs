/*
 * Turns a received message into a typed packet: get picks a packet class from the numeric code in
 * the header, sets up the shared buffer, and lets that class decode its own fields. The
 * code-to-class table is a long run of independent if statements covering many games. Several
 * codes share one class, and the header stored on the packet is what tells them apart. A code
 * missing from the table still yields a plain CPacket, so callers receive a packet in every case.
 */
using Assets.Scripts.NetWork.BJL;
using Assets.Scripts.NetWork.BRNN;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.CSD;
using Assets.Scripts.NetWork.DDZ;
using Assets.Scripts.NetWork.DZPk;
using Assets.Scripts.NetWork.ERMJ;
using Assets.Scripts.NetWork.Fishing;
using Assets.Scripts.NetWork.LHDAndHH.HH;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.NetWork.MPQZNN;
using Assets.Scripts.NetWork.PDK;
using Assets.Scripts.NetWork.QHB;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.NetWork.TGPD;
using UnityEngine;
using Assets.Scripts.Game.BlackJack;
namespace Assets.Scripts.NetWork
{
    public class ServerPackets
    {
        /// <summary>
        /// Called per incoming message with its parsed header and the buffer that holds its bytes;
        /// for a known code the buffer's index and leght are overwritten before decoding, so
        /// callers should not rely on their earlier values.
        /// </summary>
        public static CPacket get(NetMessageHead head, ByteBuf buf, SocketType type)
        {
            // Stays null until a code matches; null at the end is what selects the fallback
            // branch.
            CPacket pkg = null;
            #region 解析数据包
            // No check uses else, so every comparison runs for every message and a later match
            // replaces an earlier one; codes listed twice, such as 31100, 30200, 30300 and 30317,
            // end up with the instance from their last entry, which is the same class each time
            // here.
            if (head.cmd == 100)
                pkg = new PBGameEnterGame();//进入游戏返回

            if (head.cmd == 30101)
                pkg = new PBLoginSucc();
            // 30901 and 30902 build the same class, so cmd is set on the instance to mark which of
            // the two codes it came under.
            if (head.cmd == 30901)
            {
                pkg = new PBBeginSucc();
                pkg.cmd = 30901;
            }
            if (head.cmd == 30902)
            {
                pkg = new PBBeginSucc();
                pkg.cmd = 30902;
            }
            if (head.cmd == 31100)//进入房间响应
            {
                pkg = new PBGameEnterGameRs();
            }
            if (head.cmd == 30909)
            {
                pkg = new PBChangeHeadFream();
            }
            if (head.cmd == 30103)
            {
                pkg = new PBBindPhone();
            }
            if (head.cmd == 32001)
            {
                pkg = new PBRename();
            }
            if (head.cmd == 30919)
            {
                pkg = new YebPBPairLong();
            }
            if (head.cmd == 30920)
            {
                pkg = new PBTripleLong();
            }
            if (head.cmd == 90001)
            {
                pkg = new PBString();
            }
            if (head.cmd == 30104)
            {
                pkg = new PBPhoneSetPass();
            }
            if (head.cmd == 30915)
            {
                pkg = new BackExitGame();
            }
            // Two codes share one class, so a handler that needs to know which one arrived must
            // read it from pkg.head.
            if (head.cmd == 30913 || head.cmd == 30914)
            {
                pkg = new PBPairLong();
            }
            if (head.cmd == 30905)
            {
                pkg = new PacketMailList();
            }
            if (head.cmd == 30918)
            {
                pkg = new PBStringList();
            }
            if (head.cmd == 31901)
            {
                pkg = new PBPairLongToMoney();
            }
            if (head.cmd == 30916)
            {

                pkg = new PBRankList();
            }
            if (head.cmd == 30005)
            {
                pkg = new PBSynNotice();

            }
            if (head.cmd == 30907)
            {
                pkg = new MailPBLong();
            }
            if (head.cmd == 31900)
            {
                pkg = new PBIntMail();
            }
            if (head.cmd == 20421)
            {
                pkg = new PBTaskList();
            }
            if (head.cmd == 20423)
            {
                pkg = new TaskPBLong();
            }
            if (head.cmd == 20424)
            {
                pkg = new TaskPBInt();
            }
            if (head.cmd == 20425)
            {
                pkg = new TaskPBString();
            }
            if (head.cmd == 30420)
            {
                pkg = new PBTask();
            }         
            if (head.cmd == 36101)
            {
                pkg = new PBLong();
            }
            if (head.cmd == 40010)
            {
                pkg = new PBChatHistory();
            }
            if (head.cmd == 40020)
            {
                pkg = new PBChatSendMsg();
            }
            if (head.cmd == 40030)
            {
                pkg = new PBChatRoomInfo();
            }
            if (head.cmd == 40040)
            {
                pkg = new PBChatLatelyContact(); 
            }
            if (head.cmd == 40050)
            {
                pkg = new PBChatPictureString();
            }
            if (head.cmd == 30401)
            {
                pkg = new PBCaptureFishRommInfo();
            }
            if (head.cmd == 30403)
            {
                pkg = new PBHitRes();
            }
            if (head.cmd == 30404)
            {
                pkg = new PBBornFish();
            }
            if (head.cmd == 30405)
            {
                pkg = new FishNil();
            }
            if (head.cmd == 30402)
            {
                pkg = new PBFireRes();
            }
            if (head.cmd == 30406)
            {
                pkg = new PBCaptrueFishPlayerInfo();
            }
            // PlayerExit and PBControl set these same codes in their own constructors, so the
            // decoded packet's cmd agrees with the header.
            if (head.cmd == 30407)
            {
                pkg = new PlayerExit();
            }
            if (head.cmd == 30400)
            {
                pkg = new PBControl();
            }           
            //进入游戏（明牌抢庄）
            if (head.cmd == 31600)
                pkg = new PBMPQZEnterGameRs();
            //发牌(明牌抢庄)
            if (head.cmd == 31601)
                pkg = new PBDealCard();
            //同步下注(明牌抢庄)
            if (head.cmd == 31602)
                pkg = new PBSynBetCoin();
            //同步亮牌(明牌抢庄)
            if (head.cmd == 31603)
                pkg = new PBSynShowCard();
            //游戏结束(明牌抢庄)
            if (head.cmd == 31604)
                pkg = new PBSynEndMatch();
            //重连发牌(明牌抢庄)	
            if (head.cmd == 31605)
                pkg = new PBDealCard();
            //玩家积分列表(明牌抢庄)
            if (head.cmd == 31606)
                pkg = new PBPairIntLong();

            // PBSynBanker also serves 31702 below, and PBMPQZEnterGameRs serves both 31600 and
            // 31700, so one decoder handles messages from both code ranges.
            if (head.cmd == 31607)
                pkg = new PBSynBanker();


            if (head.cmd == 31700)
                pkg = new PBMPQZEnterGameRs();
            #region 新增抢庄牛牛协议以及结构
            //抢庄倒计时
            if (head.cmd == 31701)
                pkg = new QiangTimer();
            //庄家信息
            if (head.cmd == 31702)
                pkg = new PBSynBanker();
            //下注倒计时
            if (head.cmd == 31703)
                pkg = new XiaZhuTimer();
            //同步下注
            if (head.cmd == 31704)
                pkg = new PBSynBetCoin();
            //发牌
            if (head.cmd == 31705)
                pkg = new PBDealCard();
            //比牌
            if (head.cmd == 31706)
                pkg = new PBSynShowCard();
            //结算
            if (head.cmd == 31707)
                pkg = new PBSynEndMatch();

            #endregion
            //炸金花进入房间响应
            if (head.cmd == 30200)
                pkg = new Assets.Scripts.NetWork.Common.PBSynTBEnterGame();

            //龙虎斗房间信息
            if (head.cmd == 30300)
                pkg = new PBBankerRoomInfo();
            //庄家倒计时
            if (head.cmd == 30301)
                pkg = new PBPairInt();
            //庄家列表
            if (head.cmd == 30303)
                pkg = new PBTripleList();
            // Each result code here, 30313, 30315 and 30307, gets its own result class.
            if (head.cmd == 30313)
                pkg = new PBDragonResult();
            //玩家下注信息 第一次进入房间时
            if (head.cmd == 30316)
                pkg = new PBChipInfoEx();
            //玩家列表
            if (head.cmd == 30317)
                pkg = new PBPlayerList();

            //结果
            if (head.cmd == 30315)
                pkg = new PBRedBlackResult();
            //炸金花进入房间响应
            if (head.cmd == 30200)
                pkg = new Assets.Scripts.NetWork.Common.PBSynTBEnterGame();
            //0x7532 玩家已经离开房间
            if (head.cmd == 30002)
                pkg = new Assets.Scripts.NetWork.Common.PBSynPlayerLeave();
            //龙虎斗房间信息
            if (head.cmd == 30300)
                pkg = new PBBankerRoomInfo();
            //申请上庄
            if (head.cmd == 30302)
                pkg = new PBBankerInfo();
            //结果
            if (head.cmd == 30307)
                pkg = new PBNiu100Result();
            if (head.cmd == 31350)
                pkg = new PBZJHEnterGameRs();

            if (head.cmd == 31301)
                pkg = new PBZJStart();

            if (head.cmd == 31351)
                pkg = new SynOptRs();

            if (head.cmd == 31352)
                pkg = new PBZJHSynEndMatch();

            if (head.cmd == 30201)
                pkg = new PBSynReady();

            if (head.cmd == 31355)
                pkg = new ZjhPBInt();

            if (head.cmd == 31354)
                pkg = new PBLookCardRs();
            if (head.cmd == 31353)
                pkg = new OptCompCard();
          
        


            if (head.cmd == 20840)
                pkg=new CSDRoomInfo();
            if (head.cmd == 20841)
                pkg = new RichesResult();
            if (head.cmd == 31850)
                pkg = new PBDDZEnterGameRs();
            if (head.cmd == 31851)
                pkg = new PBPairLongInt();
            if (head.cmd == 31852)
                pkg = new PBFourLong();
            // 31852 and 31853 share PBFourLong, and 31857 and 31861 share PBThreeLongInt; only
            // pkg.head.cmd tells each pair apart.
            if (head.cmd == 31853)
                pkg = new PBFourLong();
            if (head.cmd == 31854)
                pkg = new PBDDZDealCard();

            if (head.cmd == 31855)
                pkg = new PBDDZSynDiscard();
            if (head.cmd == 31856)
                pkg = new PBDDZSynResult();
            if (head.cmd == 31857)
                pkg = new PBThreeLongInt();
            // PBInt decodes 31858 here and also 20217 and 35002 further down.
            if (head.cmd == 31858)
                pkg = new PBInt();

            if (head.cmd == 31859)
                pkg = new PBPairInt();
            if (head.cmd == 31860)
                pkg = new PBSynDutyChange();
            if (head.cmd == 31861)
                pkg = new PBThreeLongInt();
            if (head.cmd == 31801)
                pkg = new PBRQRoomInfo();

            // The name is fully qualified because the PDK and BlackJack namespaces both declare a
            // PBSynDealCard and both are imported; the 35004 entry below picks the BlackJack one.
            if (head.cmd == 31803)
                pkg = new Assets.Scripts.NetWork.PDK.PBSynDealCard();

            if (head.cmd == 31804)
                pkg = new PBSynDiscard();
            if (head.cmd == 31805)
                pkg = new PBSynResult();

            if (head.cmd == 31807)
                pkg = new PBSynBoomResult();
            // 31750 and 31751 are the codes that QHBPBRoomInfo and QHBPBSynMoneyChange put in cmd,
            // so each packet's cmd matches its header.
            if (head.cmd == 31750)
                pkg = new QHBPBRoomInfo();
            if (head.cmd == 31751)
                pkg = new QHBPBSynMoneyChange();


            if (head.cmd == 31752)
                pkg = new QHBPBHongBaoResult();
            if (head.cmd == 31753)
                pkg = new QHBAddCoinReturn();
            if (head.cmd == 31754)
                pkg = new QHBGameStart();
            if (head.cmd == 33000)
                pkg = new PBMJStart();
            if (head.cmd == 33002)
                pkg = new PBDisCard();
            if (head.cmd == 33003)
                pkg = new PBOperation();
            if (head.cmd == 33004)
                pkg = new PBChowCard();
            if (head.cmd == 33005)
                pkg = new PBPongCard();
            if (head.cmd == 33006)
                pkg = new PBKongCard();
            if (head.cmd == 33007)
                pkg = new PBWin();
            if (head.cmd == 33009)
                pkg = new PBDrawCard();
            if (head.cmd == 33011)
                pkg = new PBDrawGame();
            if (head.cmd == 33012)
                pkg = new PBOnReadyHand();
            if (head.cmd == 33013)
                pkg = new PBOutLine();
            if (head.cmd == 33014)
                pkg = new PBMJReset();
            if (head.cmd == 33015)
                pkg = new PBOnLine();
            if (head.cmd == 33016)
                pkg = new PBMatch();
            if (head.cmd == 33017)
                pkg = new PBTing();
            if (head.cmd == 33018)
                pkg = new PBMJOtherCard();
            if (head.cmd == 33019)
                pkg = new PBAutoCard();
            if (head.cmd == 33020)
                pkg = new PBMultiple();

            if (head.cmd == 34001)
                pkg = new SynOperation();
            if (head.cmd == 34002)
                pkg = new PBEHEnterGameRs(); 
            if (head.cmd == 34003)
                pkg = new SynPublicCard();
            if (head.cmd == 34004)
                pkg = new SyndealRoleCard();
            if (head.cmd == 34005)
                pkg = new SyncaclResult();
            if (head.cmd == 34006)
                pkg = new PBSSynOperation();
            if (head.cmd == 34007)
                pkg = new PBDZPKQuitGame(); 
            // PBTgpdResult decodes a whole nested result, a main round plus an array of further
            // rounds, within its single read call.
            if (head.cmd == 20221)
                pkg = new PBTgpdResult();
            if (head.cmd == 20217)
                pkg = new PBInt(); //奔驰宝马5用这个
            if (head.cmd == 20521)
                pkg = new PBBjlResult();
            // 30317 and 31100 repeat earlier entries; under the last-match rule these lines create
            // the packet, with the same class as before.
            if (head.cmd == 30317)
                pkg = new PBPlayerList();
            if (head.cmd == 31100)
                pkg = new PBGameEnterGameRs();  //竖版
            if (head.cmd == 30520)
                pkg = new PBEnterBjlRs();//视距变换

            if (head.cmd == 30521)
                pkg = new PBEnterBjlDeskRs();//视距变换
            if (head.cmd == 30522)
                pkg = new ChipInfo();//视距变换 
            if (head.cmd == 30523)
                pkg = new PBBjlDeskList();     

            if (head.cmd == 35001)
                pkg = new Assets.Scripts.Game.BlackJack.PBBJEnterGameRs();



            if (head.cmd == 35002)
                pkg = new PBInt();

            if (head.cmd == 35003)
                pkg =new PBSynChipInfo();

            if (head.cmd == 35004)
                pkg = new Assets.Scripts.Game.BlackJack.PBSynDealCard();

            if (head.cmd == 35005)
                pkg = new PBSynAddCard();

            if (head.cmd == 35007)
                pkg = new PBSynsplitCard();

            if (head.cmd == 35008)
                pkg = new PBSynStopCard();

            if (head.cmd == 35009)
                pkg = new PbSynProtect();

            if (head.cmd == 35010)
                pkg = new PBBJSynResult();

            if (head.cmd == 35011)
                pkg = new PBSynBankCard();

            #endregion

            // For a known code the header is attached first, then the buffer is set up and the
            // class decodes its fields.
            if (pkg != null)
            {
                pkg.head = head;                
                // The index is reset rather than continued, so decoding starts at position 1
                // however far earlier code moved the shared buffer.
                buf.index = 1;                
                buf.leght = head.MsgSize;
                // Nested records such as PlayerBase or PBTgpd are decoded inside this one call.
                pkg.read(buf);

                #region 打印之类的

                if (pkg.ToString() == "PBBornFish")
                {
                    var bornFish = (PBBornFish)pkg;
                }
                #endregion
            }
            else//不知道这个包
            {
                // Unknown code: a base CPacket still carries the header, so callers can see the
                // code; its read runs on the buffer without the index and leght setup used for
                // known codes.
                pkg = new CPacket();//返回统一协议
                pkg.head = head;
                pkg.read(buf);
            }

          
            // Either the matched decoder or the fallback CPacket; never null.
            return pkg;
        }




        void FishingNet()
        {
        }
    }
}
