/*
 * Defines the binary messages exchanged with the logon and room servers. Each class's read fills
 * its fields from a ByteBuf and its write puts fields into one, and its constructor stamps the cmd
 * and subcmd pair that tags the message. The order of the buf calls and each string count fix the
 * wire layout, so both sides must agree call for call. Many request classes write only a few key
 * fields while their read takes the fuller reply, so one class serves both directions. Some
 * request and reply classes share one cmd and subcmd pair, and a few constructors set neither.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

namespace Assets.Scripts
{
	//gate ---> client
	//登陆成功
	public class MSG_GP_R_LogonResult : CPacket
	{
		//用户 I D
		public int 		dwUserID;			
		//游戏权限
		public int 		dwGamePower;							
		//管理权限
		public int 		dwMasterPower;	
		//安全级别
		public int 		dwMobile;
		//游戏帐号
		public int    	dwAccID;
		//上次三I P
		public int      dwLastLogonIP;
		//本次登录IP地址，此处由服务器得到
		public int      dwNowLogonIP;
		//登陆类型
		public int     	iLogonType;
		//头像ID
		public int     	bLogoID; 
		//是否为男人
		public byte    	bBoy;
		//玩家名字
		public string	szName;
		//TCM SN Code
		public string   TML_SN;
		//玩家密码
		public string	szMD5Pass;
		//目标(昵称)
		public string 	nickName;
		//拥有金额
		public long  	i64Money;
		//用户银行
		public long 	i64Bank;
		//钻石
		public int iJewels;
		//奖券
		public int iLotteries;
		//会员积分
		public int      dwFascination;
		//签名
		public string	szSignDescr;
		//真实名字
		public string	szRealName;
		//身份证
		public string	szIDCardNo;
		//手机
		public string	szMobileNo;
		//qq号码
		public string	szQQNum;
		//国家
		public string	szAdrNation;
		//省份
		public string	szAdrProvince;
		//城市
		public string	szAdrCity;
		//邮政编码
		public string	szZipCode;
		//电子邮箱
		public string	szEmail;
		//目前地点
		public string	szAddress;
		//文化程度
		public string	szSchooling;
		//个人主页
		public string	szHomePage;
		//座机
		public string	szTelNo;
		//MSN ID
		public string	szMSNID;
		//文件　地址
		public string   szHeadUrl;		
		//乱斗时间
		public int      dwTimeIsMoney;
		//会员时间
		public int      iVipTime;
		//双倍时间
		public int      iDoublePointTime;
		//保护时间
		public int      iProtectTime;
		//是否登陆是提示公告
		public byte     bLoginBulletin;
		//锁定机器
		public int     iLockMathine;
		//绑定手机
		public int iBindMobile;
		//加友方式
		public int iAddFriendType;
		//换房间限制
		public int iCutRoomID;
		/// <summary>
		/// Fields are taken strictly in this sequence, and each readString count is part of the
		/// layout. Inserting, dropping or resizing any call shifts every later field and garbles
		/// the rest of the reply.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			dwUserID = buf.readInt();
			dwGamePower = buf.readInt();
			dwMasterPower = buf.readInt();
			dwMobile = buf.readInt();
			dwAccID = buf.readInt();
			dwLastLogonIP = buf.readInt();
			dwNowLogonIP = buf.readInt();
			iLogonType = buf.readInt();
			bLogoID = buf.readInt();
			// bBoy is a single byte between int fields, so a wider read here would eat into szName
			// and misalign everything after it.
			bBoy = buf.readByte();
			szName = buf.readString(61);
			TML_SN = buf.readString(128);
			szMD5Pass = buf.readString(50);
			nickName = buf.readString(32);
			// Money and bank are 64-bit longs, unlike the int balances around them, so they must
			// stay readLong.
			i64Money = buf.readLong();
			i64Bank = buf.readLong();
			iJewels = buf.readInt();
			iLotteries = buf.readInt();
			dwFascination = buf.readInt();
			szSignDescr = buf.readString(128);
			szRealName = buf.readString(20);
			szIDCardNo = buf.readString(36);
			szMobileNo = buf.readString(50);
			szQQNum = buf.readString(20);
			szAdrNation = buf.readString(50);
			szAdrProvince = buf.readString(50);
			szAdrCity = buf.readString(50);
			szZipCode = buf.readString(10);
			szEmail = buf.readString(50);
			szAddress = buf.readString(128);
			szSchooling = buf.readString(20);
			szHomePage = buf.readString(128);
			szTelNo = buf.readString(20);
			szMSNID = buf.readString(50);
			szHeadUrl = buf.readString(256);
			dwTimeIsMoney = buf.readInt();
			iVipTime = buf.readInt();
			iDoublePointTime = buf.readInt();
			iProtectTime = buf.readInt();
			bLoginBulletin = buf.readByte();
			iLockMathine = buf.readInt();
			iBindMobile = buf.readInt();
			iAddFriendType = buf.readInt();
			iCutRoomID = buf.readInt();
		}
		/// <summary>
		/// Left empty because this reply is only decoded on the client.
		/// </summary>
		public override void write(ByteBuf buf)
		{

		}

		/// <summary>
		/// cmd 100 with subcmd 5 tags this reply; the name logon request below uses cmd 100 with
		/// subcmd 1.
		/// </summary>
		public MSG_GP_R_LogonResult()
		{
			cmd = 100;
			subcmd = 5;

		}
	}
	//登陆 By Name
	//client ---> LogonSvr
	public class MSG_GP_S_LogonByNameStruct:CPacket
	{
		//登陆强制与否
		public byte		bForced;		
		//房间版本
		public int     uRoomVer;
		//登陆用户名
		public string	szName;
		//TCM SN Code
		public string   TML_SN;
		//登陆密码(加密)
		public string	szMD5Pass;
		//机器码
		public string	szMathineCode;
		//CPUID
		public string   szCPUID;
		//硬盘ID
		public string   szHardID;
		//身份证头 +Token
		public string   szIDcardNo;
		//手机验证码
		public string   szMobileVCode;
		//是否排队
		public int  	gsqPs;
		public int iUserID;
		public override void read(ByteBuf buf)
		{
			bForced = buf.readByte();
			uRoomVer = buf.readInt();
			szName = buf.readString(64);
			TML_SN = buf.readString(128);
			szMD5Pass = buf.readString(52);
			szMathineCode = buf.readString(64);
			szCPUID = buf.readString(24);
			szHardID = buf.readString(64);
			szIDcardNo = buf.readString(64);
			szMobileVCode = buf.readString(8);
			// The two trailing ints follow ten string and scalar fields, so their position depends
			// on every count above.
			gsqPs = buf.readInt();
			iUserID = buf.readInt();
		}
		/// <summary>
		/// This write uses exactly the order and counts of read (64, 128, 52, 64, 24, 64, 64, 8),
		/// so a written struct reads back field for field. Change both methods together.
		/// </summary>
		public override void write(ByteBuf buf)
		{
			buf.writeByte(bForced);
			buf.writeInt(uRoomVer);
			buf.writeString(szName, 64);
			buf.writeString(TML_SN, 128);
			buf.writeString(szMD5Pass, 52);
			buf.writeString(szMathineCode, 64);
			buf.writeString(szCPUID, 24);
			buf.writeString(szHardID, 64);
			buf.writeString(szIDcardNo, 64);
			buf.writeString(szMobileVCode, 8);
			buf.writeInt(gsqPs);
			buf.writeInt(iUserID);
		}

		public MSG_GP_S_LogonByNameStruct()
        {
			cmd = 100;
			subcmd = 1;
        }
	}
	public class MSG_GP_S_Registert:CPacket
    {
		//手机 0 ：否 1：是
		public byte byFromPhone;
		//是否快速登陆
		public byte byFastRegister;
		//硬盘ID
		public string szHardID;
		//用户名
		public string szUserName;
		//登陆密码
		public string szPass;
		//登陆次数
		public int LogonTimes;
		//微信名
		public string szWeiXinName;
		//是否是男生
		public byte bBoy;
		//头像
		public string szHeadUrl;
		//微信唯一id
		public string szUionID;
		//代理名称
		public string szAgentName;
		//推广用户id
		public int iTGUserID;
        /// <summary>
        /// The register layout mixes single bytes and counted strings: two flag bytes, three
        /// 64-count strings, an int, then the WeChat name, a byte, URL, union id, agent name and a
        /// final int.
        /// </summary>
        public override void read(ByteBuf buf)
        {
			byFromPhone = buf.readByte();
			byFastRegister = buf.readByte();
			szHardID = buf.readString(64);
			szUserName = buf.readString(64);
			szPass = buf.readString(64);
			LogonTimes = buf.readInt();
			szWeiXinName = buf.readString(50);
			bBoy = buf.readByte();
			szHeadUrl = buf.readString(256);
			szUionID = buf.readString(64);
			szAgentName = buf.readString(100);
			iTGUserID = buf.readInt();
		}
        /// <summary>
        /// This write mirrors read call for call, so the two stay interchangeable only while they
        /// change in step.
        /// </summary>
        public override void write(ByteBuf buf)
        {
			buf.writeByte(byFromPhone);
			buf.writeByte(byFastRegister);
			buf.writeString(szHardID, 64);
			buf.writeString(szUserName, 64);
			buf.writeString(szPass, 64);
			buf.writeInt(LogonTimes);
			buf.writeString(szWeiXinName, 50);
			buf.writeByte(bBoy);
			buf.writeString(szHeadUrl, 256);
			buf.writeString(szUionID, 64);
			buf.writeString(szAgentName, 100);
			buf.writeInt(iTGUserID);
        }
        public MSG_GP_S_Registert()
        {
			cmd = 99;
			subcmd = 0;
		}
    }
	//获取 W A N IP  and Port
	//LplSvr  --->  client
	public class MSG_GP_MSERVER_DATA:CPacket
	{
		//Mserver ID
		public int 	uMserverID;
		//端口
				public int 		uPort;
		//IP
		public string	chServerIP;		 
		/// <summary>
		/// The port is an int placed ahead of the IP text, which is read with a count of 32.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			uMserverID = buf.readInt();
			uPort = buf.readInt();
			chServerIP = buf.readString(32);
		}
        public MSG_GP_MSERVER_DATA()
        {
			cmd = 102;
			subcmd = 0;
		}
    }
	//获取房间信息
	//GameSvr --->  client
	public class MSG_GP_SR_GetRoomStruct : CPacket
	{
		//游戏ID；2
		public int			uKindID;
		//游戏名字ID；6
		public int		uNameID;						
		// 每个房间信息；1264( （green 240+red192 )*4+4）    过渡房间结构(绿色是原版，红色是小溪过渡)
		public List<ComRoomInfo> ComRoomInfoList;
		/// <summary>
		/// The two leading ints account for the 8 taken from head.MsgSize, and the remainder
		/// divided by 242 gives how many ComRoomInfo entries follow. For example, a size of 492
		/// gives (492 - 8) / 242 = 2 entries. A size of 500 also gives 2, because integer division
		/// drops the leftover 8.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			uKindID = buf.readInt();
			uNameID = buf.readInt();
			ComRoomInfoList = buf.readObjectArray<ComRoomInfo>((head.MsgSize - 8) / 242);
		}

		/// <summary>
		/// Sends only the two ids; the room list exists only in the decoded reply.
		/// </summary>
		public override void write(ByteBuf buf)
		{
			buf.writeInt(uKindID);
			buf.writeInt(uNameID);
		}
		public MSG_GP_SR_GetRoomStruct()
		{
			cmd = 101;
			subcmd = 3;

		}
	}

	//购买桌子
	//client ---> server
	public class MSG_GP_S_BUY_DESK : CPacket
	{
		//玩家ID
		public int		iUserID;
		//玩家钻石总数
		public int		iJewels;
		//游戏名称
		public string	szGameName;
		//俱乐部ID
		public int		m_uClubID;
		//房间属性
		public byte		m_uDeskProperty;
		//规则信息
		public string	szRule;
		public override void read(ByteBuf buf)
		{
		}
		/// <summary>
		/// Only the encode side is filled in. The game name and rule strings use counts 15 and 40,
		/// and the desk property goes out as one byte.
		/// </summary>
		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeInt(iJewels);
			buf.writeString(szGameName, 15);
			buf.writeInt(m_uClubID);
			buf.writeByte(m_uDeskProperty);
			buf.writeString(szRule, 40);
		}
		/// <summary>
		/// cmd 136, subcmd 0 is the same pair used by MSG_GP_S_BUY_DESK_RES, so request and reply
		/// carry identical tags.
		/// </summary>
		public MSG_GP_S_BUY_DESK()
		{
			cmd = 136;
			subcmd = 0;
		}
	}
	//购买桌子
	//server ---> client
	public class MSG_GP_S_BUY_DESK_RES : CPacket
	{
		//玩家ID
		public int 		iUserID;
		//执行结果   0：成功 1：没用足够钻石 2：系统繁忙
		public int 		iResult;
		//房间ID
		public int 		iRoomID;
		//桌子ID
		public int		iDeskID;
		//桌子密码
		public string	szPassWord;
		//密码字符串长度
		public int		iPassWordLen;
		//玩家剩余钻石数
		public int 		iJewels;
		//游戏名称ID
		public int		iGameNameID;
		//玩家积分
		public int      iUserPoint;
		/// <summary>
		/// The desk password arrives as a count-20 string, followed by iPassWordLen as its own int.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iResult = buf.readInt();
			iRoomID = buf.readInt();
			iDeskID = buf.readInt();
			szPassWord = buf.readString(20);
			iPassWordLen = buf.readInt();
			iJewels = buf.readInt();
			iGameNameID = buf.readInt();
			iUserPoint = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{

		}

		public MSG_GP_S_BUY_DESK_RES()
		{
			cmd = 136;
			subcmd = 0;

		}
	}
	//进入VIP房间游戏
	//client ---> server
	public class MSG_GP_S_ENTER_VIPDESK : CPacket
	{
		//玩家 I D
		public int		iUserID;	
		//房间密码
		public string	szInputPassWord;
		public override void read(ByteBuf buf)
		{
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeString(szInputPassWord, 20);
		}
		/// <summary>
		/// cmd 136, subcmd 1 is shared with MSG_GP_S_ENTER_VIPDESK_RES, in the same way as the
		/// buy-desk pair.
		/// </summary>
		public MSG_GP_S_ENTER_VIPDESK()
		{
			cmd = 136;
			subcmd = 1;
		}
	}
	//进入VIP房间游戏
	//server ---> client
	public class MSG_GP_S_ENTER_VIPDESK_RES : CPacket
	{
		//玩家 I D
		public int		iUserID;	
		//房间ID
		public int		iRoomID;
		//桌子ID
		public int		iDeskID;
		//桌子密码
		public String	szPass;
		//房间简要信息
		public ComRoomInfo		RoomInfo;
		//玩家积分
		public int		iUserPoint;
		/// <summary>
		/// RoomInfo is decoded in place by readObject between the password and iUserPoint. Whatever
		/// ComRoomInfo consumes therefore decides where iUserPoint begins.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iRoomID = buf.readInt();
			iDeskID = buf.readInt();
			szPass = buf.readString(20);
			RoomInfo = buf.readObject<ComRoomInfo>();
			iUserPoint = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{

		}

		public MSG_GP_S_ENTER_VIPDESK_RES()
		{
			cmd = 136;
			subcmd = 1;

		}
	}
	//VIP创房费用
	//client ---> server
	public class MSG_GP_S_VIP_DESK_CONFIG : CPacket
	{
		//玩家ID
		public int 		iUserID;
		//游戏名称D（10：斗地主， 11：斗牛 ）
		public int		iGameID;
		public override void read(ByteBuf buf)
		{
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeInt(iGameID);
		}
		/// <summary>
		/// cmd 136, subcmd 2; the matching reply class below sets no tags in its constructor.
		/// </summary>
		public MSG_GP_S_VIP_DESK_CONFIG()
		{
			cmd = 136;
			subcmd = 2;
		}
	}
	//VIP创房费用
	//server ---> client
	public class MSG_GP_S_VIP_DESK_CONFIG_RES : CPacket
	{
		//玩家 I D
		public int 		iUserID;
		//游戏名称D（10：斗地主， 11：斗牛 ）
		public int		iGameID;
		//预留 iGameCount
		public int[]	iGameCount;
		//对应2、3局消耗的钻石
		public int[]	iJewels;
		/// <summary>
		/// Two arrays of five ints each follow the ids, iGameCount first, so ten ints come after
		/// iGameID.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iGameID = buf.readInt();
			iGameCount = buf.readInts(5);
			iJewels = buf.readInts(5);
		}
		public override void write(ByteBuf buf)
		{

		}

		/// <summary>
		/// Sets no cmd or subcmd, unlike the request class.
		/// </summary>
		public MSG_GP_S_VIP_DESK_CONFIG_RES()
		{
		}
	}
	/// <summary>
	/// 获取记录请求(160, 1)
	/// </summary>
	public class MSG_GP_GetTotalRecordSheetRes : CPacket
	{
		//游戏名称
		public int	iNameID;
		//游戏名称
		public string szGameName;
		//桌子密码
		public string szDeskPassWord;
		//玩家1昵称
		public string[] szNickName;
		//玩家1ID
		public int[] iUserID;
		//玩家1得分
		public int[] iScore;
		//游戏开始时间
		public long i64PlayTime;
		//总局数
		public int iTotalGameCount;
		//有效局数
		public int iAcctualGameCount;
		//俱乐部ID
		public int ClubID;
		//房间属性
		public byte DeskProperty;
		//游戏类型 0 无类型 1 金币场 3 百人场 17象棋
		public byte PlayKind;
		//是否是是房主
		public bool isMater;
		//房主ID
		public int MasterID;
		//房费
		public int iFee;
		/// <summary>
		/// Player data comes as three arrays of length four in turn: four nickname strings of count
		/// 50, then four user ids, then four scores. isMater is taken with readBoolean between the
		/// two property bytes and MasterID.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			iNameID = buf.readInt();
			szGameName = buf.readString(20);
			szDeskPassWord = buf.readString(20);
			szNickName = buf.readStringS(4, 50);
			iUserID = buf.readInts(4);
			iScore = buf.readInts(4);
			i64PlayTime = buf.readLong();
			iTotalGameCount = buf.readInt();
			iAcctualGameCount = buf.readInt();
			ClubID = buf.readInt();
			DeskProperty = buf.readByte();
			PlayKind = buf.readByte();
			isMater = buf.readBoolean();
			MasterID = buf.readInt();
			iFee = buf.readInt();
		}

		/// <summary>
		/// 玩家ID
		/// </summary>
		public int userId;
		/// <summary>
		/// This write is a request layout, not the mirror of read. It sends userId, iNameID, ClubID
		/// and the two property bytes, and userId is never filled by read.
		/// </summary>
		public override void write(ByteBuf buf)
		{
			buf.writeInt(userId);
			buf.writeInt(iNameID);
			buf.writeInt(ClubID);
			buf.writeByte(DeskProperty);
			buf.writeByte(PlayKind);
		}
		/// <summary>
		/// 获取记录请求(160, 1)
		/// </summary>
		public MSG_GP_GetTotalRecordSheetRes()
		{
			// Uses cmd 160, subcmd 1, the same pair as MSG_GP_TotalRecordSheetRes, which decodes a
			// list of these objects.
			cmd = 160;
			subcmd = 1;

		}
	}

	/// <summary>
	/// 获取记录请求(160, 1)
	/// </summary>
	public class MSG_GP_TotalRecordSheetRes : CPacket
	{
		//报文头
		public MSG_Send_hdr hdrl;
		//战绩列表
		public List<MSG_GP_GetTotalRecordSheetRes> TotalRecordSheetRes;
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int userId;
		/// <summary>
		/// 游戏Id
		/// </summary>
		public int iNameID;
		/// <summary>
		/// 俱乐部ID
		/// </summary>
		public int ClubID;
		/// <summary>
		/// 房间属性
		/// </summary>
		public byte DeskProperty;
		/// <summary>
		/// 页数(第几页：1 第2页：2 ...)
		/// </summary>
		public byte Page;
		public override void read(ByteBuf buf)
		{
			// A header object comes first, then the record list with MSG_GP_GetTotalRecordSheetRes
			// as element type. Unlike the room list above, no element count is passed here.
			hdrl = buf.readObject<MSG_Send_hdr>();
			TotalRecordSheetRes = buf.readObjectArray<MSG_GP_GetTotalRecordSheetRes>();
		}

		public override void write(ByteBuf buf)
		{
			// Matches the single-record write for the first four fields but ends with Page where
			// that one sends PlayKind.
			buf.writeInt(userId);
			buf.writeInt(iNameID);
			buf.writeInt(ClubID);
			buf.writeByte(DeskProperty);
			buf.writeByte(Page);
		}
		/// <summary>
		/// 获取记录请求(160, 1)
		/// </summary>
		public MSG_GP_TotalRecordSheetRes()
		{
			cmd = 160;
			subcmd = 1;

		}
	}
	/// <summary>
	/// 获取玩家的钻石数(193,1)
	/// </summary>
	public class MSG_GP_GetUserJewels : CPacket
	{
		/// <summary>
		/// 玩家ID
		/// </summary>
		public int UserID;
		/// <summary>
		/// 到账钻石数量
		/// </summary>
		public int iJewels;
		/// <summary>
		/// 执行结果(0：成功)
		/// </summary>
		public int result;
		/// <summary>
		/// 到账金币数量
		/// </summary>
		public int money;
		public override void read(ByteBuf buf)
		{
			// The reply is four ints in this order, while the request sent by write carries UserID
			// alone.
			UserID = buf.readInt();
			iJewels = buf.readInt();
			result = buf.readInt();
			money = buf.readInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.writeInt(UserID);
		}
		/// <summary>
		/// 获取玩家的钻石数(193,1)
		/// </summary>
		public MSG_GP_GetUserJewels()
		{
			// cmd 193, subcmd 1 serves both the request and the decoded reply through this one
			// class.
			cmd = 193;
			subcmd = 1;

		}
	}
	/// <summary>
	/// 回放请求
	/// </summary>
	public class MSG_GP_RET_SHARE_VIDEOFILEURL : CPacket
	{
		//成功=0、失败：1
		public byte bRetCode;
		//用户ID
		public int uUserID;
		//战绩ID
		public int uSheetID;
		//文件URL
		public string chFileUrl;
		/// <summary>
		/// bRetCode is one byte ahead of the two ints. The file URL uses count 300, the largest
		/// string count among these messages.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			bRetCode = buf.readByte();
			uUserID = buf.readInt();
			uSheetID = buf.readInt();
			chFileUrl = buf.readString(300);
		}

		/// <summary>
		/// Sets no cmd or subcmd and overrides no write, so it is only decoded.
		/// </summary>
		public MSG_GP_RET_SHARE_VIDEOFILEURL()
		{
		}
	}
	/// <summary>
	/// 获取切换房间信息(139,0)
	/// </summary>
	public class MSG_GP_S_GET_CUTNETROOMINFO : CPacket
	{
		//用户 I D
		public int iUserID;
		public override void read(ByteBuf buf)
		{
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
		}
		public MSG_GP_S_GET_CUTNETROOMINFO()
		{
			cmd = 139;
			subcmd = 0;
		}
	}
	/// <summary>
	/// 获取切换房间信息
	/// </summary>
	public class MSG_GP_S_GET_CUTNETROOMINFO_RES : CPacket
	{
		//玩家 I D
		public int		iUserID;	
		//房间ID
		public int		iRoomID;
		//桌子ID
		public int		iDeskID;
		//桌子密码
		public String	szPass;
		//房间简要信息
		public ComRoomInfo		RoomInfo;
		/// <summary>
		/// Same layout as the start of MSG_GP_S_ENTER_VIPDESK_RES, but it stops after RoomInfo with
		/// no trailing iUserPoint.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iRoomID = buf.readInt();
			iDeskID = buf.readInt();
			szPass = buf.readString(20);
			RoomInfo = buf.readObject<ComRoomInfo>();
		}
		public override void write(ByteBuf buf)
		{
		}

		/// <summary>
		/// 获取切换房间信息
		/// </summary>
		public MSG_GP_S_GET_CUTNETROOMINFO_RES()
		{
		}
	}
	//微信获取url返回
	public class MSG_GP_GetWeiXinUrl : CPacket
	{
		public int UserID;
		public int result;
		public string HeadUrl;
		public string szNickName;
		/// <summary>
		/// The reply starts with two ints, then the head URL (256) and nickname (50); the request
		/// side only sends UserID.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			UserID = buf.readInt();
			result = buf.readInt();
			HeadUrl = buf.readString(256);
			szNickName = buf.readString(50);
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(UserID);
		}
		public MSG_GP_GetWeiXinUrl()
		{
			// cmd 160, subcmd 3, alongside the record messages that use cmd 160, subcmd 1.
			cmd = 160;
			subcmd = 3;
		}
	}
	/// <summary>
	/// 获取钻石换金币信息(211,1)，这个协议用来兑换金币
	/// </summary>
	public class MSG_GR_JewelToMoney : CPacket
	{
		//钻石兑换金币 用户ID
		public int dwuserID;
		//兑换钻石数
		public int JewelNumber;
		//转成金币后的数量
		public int newMoney;
		//兑换结果 1真实原因，2能量不足，3传递参数错误，4修改数据库金币失败,5转化后的值生成失败（原因：输入的值＊进行中间过程转换，范围变化导致基本类型本身缘由），6
		public int uResult;
		/// <summary>
		/// The reply repeats the two request fields first, then adds newMoney and uResult, so read
		/// starts with the same two ints that write sends.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			dwuserID = buf.readInt();
			JewelNumber = buf.readInt();
			newMoney = buf.readInt();
			uResult = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwuserID);
			buf.writeInt(JewelNumber);
		}
		public MSG_GR_JewelToMoney()
		{
			cmd = 211;
			subcmd = 1;
		}
	}
	/// <summary>
	/// 获取新增实名认证信息(210,1)
	/// </summary>
	public class MSG_GR_RealName : CPacket
	{
		//用户ID
		public int dwUserID;
		//姓名
		public string realName;
		//身份证号
		public string zjNumber;
		//用户钻石
		public int Jewels;
		/// <summary>
		/// 实名认证状态 0:默认 1：已认证 2：实名认证错误 3：没找到该用户 4 数据库未匹配 5 身份已经认证
		/// </summary>
		public short result;
		/// <summary>
		/// result is read as a short, narrower than the int fields, and it closes the reply. The
		/// request sends the id and both strings with the same count of 50 that the reply reads.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			dwUserID = buf.readInt();
			realName = buf.readString(50);
			zjNumber = buf.readString(50);
			Jewels = buf.readInt();
			result = buf.readShort();
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwUserID);
			buf.writeString(realName, 50);
			buf.writeString(zjNumber, 50);
		}
		public MSG_GR_RealName()
		{
			cmd = 210;
			subcmd = 1;
		}
	}
}
