/*
 * Holds the slash-separated paths used to load the game's panels, images, audio and configs,
 * grouped into one nested struct per area. All values are string constants except in BJL, whose
 * paths are static fields that SetPath can rewrite. A full path is a bundle path plus an asset
 * name: if it is passed to ResourceManager's loaders, "Game/DDZ/Prefabs/DeskPanel" becomes bundle
 * "game/ddz/prefabs" and asset "DeskPanel". A value that ends in '/' or in a fragment such as
 * "Chip_" is a prefix and needs a suffix appended before it names an asset.
 */
using System.Threading.Tasks;
using UnityEngine;
using XLua;

/// <summary>
/// XLua's Hotfix attribute marks this class for hotfix injection with the stateless flag.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ResourcePath
{
	/// <summary>
	/// Full paths here fall into the bundles common/chip/image, common/chip/prefab and
	/// common/chip/config, while HH and Prefab are folder prefixes.
	/// </summary>
	public struct ChipCommon
	{
		/// <summary>
		/// "zhanji" is the asset name in bundle common/chip/image, which it shares with ChipSelect;
		/// passed to LoadAtlasSprite, it names the atlas to search.
		/// </summary>
		public const string LHDAtlas = "Common/Chip/Image/zhanji";//路桥资源
		/// <summary>
		/// Passed unchanged, this gives an empty asset name; appending "5" gives bundle
		/// common/chip/hh and asset "5".
		/// </summary>
		public const string HH     = "Common/Chip/HH/";//龙虎图片
		public const string ChipSelect = "Common/Chip/Image/chip_select";
		public const string TexiaoPanel = "Common/Chip/Prefab/TexiaoPanel";
		public const string PlayerPanel = "Common/Chip/Prefab/LHDPlayerPanel";
		/// <summary>
		/// Appending a suffix builds the asset name, e.g. "Chip_" plus "10" gives asset "Chip_10"
		/// in bundle common/chip/prefab.
		/// </summary>
		public const string ChipPrefab = "Common/Chip/Prefab/Chip_";//筹码资源路径公用 筹码

		/// <summary>
		/// A separate double-underscore prefix in the same bundle, so "Chip__10" and "Chip_10" are
		/// different assets.
		/// </summary>
		public const string ChipPrefab2 = "Common/Chip/Prefab/Chip__";

		/// <summary>
		/// Same folder as TexiaoPanel and PlayerPanel, so appending "TexiaoPanel" reproduces that
		/// constant exactly.
		/// </summary>
		public const string Prefab = "Common/Chip/Prefab/";//预设
		public const string Config = "Common/Chip/Config/Chip";
	}

	/// <summary>
	/// Most members point into Common/Lobby; ChongZhiPanel and GameH5Panel point to other folders
	/// and so to other bundles.
	/// </summary>
	public struct Common
    {
		public const string MoneyAmt = "Common/Lobby/Prefab/AddMoneyAmt";
		public const string Boom = "Common/Lobby/Prefab/Boom";
		public const string OtherPlayerPanel = "Common/Lobby/Prefab/OtherPlayerPanel";
		public const string Bullet = "Common/Lobby/Prefab/Bullet";
		public const string MoneyItem = "Common/Lobby/Prefab/MoneyItem";
        //玩家信息
        public const string PlayerInfo = "Common/Lobby/Prefab/PlayerInfoItem";//玩家头像
		/// <summary>
		/// Has the same asset name as Module's settings panel but lives in bundle
		/// common/lobby/prefab, whereas Module's path resolves to common/module/setting.
		/// </summary>
		public const string SettingPanel = "Common/Lobby/Prefab/SettingPanel";
		public const string VipPanel = "Common/Lobby/Prefab/VipPanel";
		/// <summary>
		/// Identical to Module.ChongZhiPanel, so both resolve to bundle common/module/chongzhi and
		/// share one cache entry.
		/// </summary>
		public const string ChongZhiPanel = "Common/Module/ChongZhi/ChongZhiPanel";
		public const string FishGunType = "Common/Lobby/Image/GunType/";
		public const string Person = "Common/Lobby/Image/Person/";//人物
		/// <summary>
		/// Prefix for numbered frame images; appending "3" gives asset "rank_3" in bundle
		/// common/lobby/image/rank.
		/// </summary>
		public const string Rank = "Common/Lobby/Image/Rank/rank_";//头部方框
		public const string AudioSound = "Common/Lobby/Audio/Sound/";
		public const string AudioHall = "Common/Lobby/Audio/Hall/";
		public const string AudioLogin = "Common/Lobby/Audio/Login/";
		/// <summary>
		/// Asset "GreyMaterial" in bundle common/lobby/shader, loadable as a Material through
		/// LoadABMaterial.
		/// </summary>
		public const string CommonGreyShader = "Common/Lobby/Shader/GreyMaterial";
        //H5
        public const string GameH5Panel = "Common/GameH5/Prefabs/GameH5Panel";
	}


	/// <summary>
	/// Mostly Common/Module paths; ActivityPanel instead starts at "Activity", so it resolves to
	/// bundle activity/activity, outside every Common bundle.
	/// </summary>
	public struct Module
    {
		public const string HallImage = "Common/Module/EldatoHall/Image/";
		public const string HallImage2 = "Common/Module/EldatoHall/Image2/";
		/// <summary>
		/// Unlike its three siblings this prefix points to the EldatoErJi folder, so assets built
		/// from it land in bundle common/module/eldatoerji/image.
		/// </summary>
		public const string HallImage3 = "Common/Module/EldatoErJi/Image/";
		public const string HallImage4 = "Common/Module/EldatoHall/Image4/";

		public const string ThirdGameBtnIcon = "Common/Module/EldatoHall/ThirdGameBtnIcon/";//第三方游戏大厅图片
		public const string ThirdSubGameIcon = "Common/Module/EldatoHall/ThirdSubGameIcon/";//第三方游戏列表图片

		public const string LogoPanel = "Common/Module/Logo/LogoPanel";
		/// <summary>
		/// LoginPanel, ChangeAccountPanel and LoginProtocolPanel share bundle common/module/login,
		/// so loading one caches the bundle for the others.
		/// </summary>
		public const string LoginPanel = "Common/Module/Login/LoginPanel";
		public const string ChangeAccountPanel = "Common/Module/Login/ChangeAccountPanel";
		public const string LoginProtocolPanel = "Common/Module/Login/LoginProtocolPanel";
		public const string UserInfoPanel = "Common/Module/UserInfo/UserInfoPanel";
		public const string SmrzPanel = "Common/Module/Smrz/SmrzPanel";
		public const string RechargePanel = "Common/Module/Recharge/RechargePanel";
		public const string RulePanel = "Common/Module/Rule/RulePanel";
        //设置界面
		public const string SettingPanel = "Common/Module/Setting/SettingPanel";
		public const string GoodMannersPanel = "Common/Module/GoodManners/GoodMannersPanel";
		public const string ZhaoDaiLiPanel = "Common/Module/ZhaoDaiLi/ZhaoDaiLiPanel";
		public const string ZhanJiPanel = "Common/Module/ZhanJi/ZhanJiPanel";
		public const string PaiHangBangPanel = "Common/Module/Paihangbang/PaiHangBangPanel";
		/// <summary>
		/// Same folder as ZhanJiPanel, so both load from bundle common/module/zhanji.
		/// </summary>
		public const string HuiFangPanel = "Common/Module/ZhanJi/HuiFangPanel";
		/// <summary>
		/// The three guide panels share bundle common/module/eldatoyuerubaiwan with
		/// YueRuBaiWanPanel and ZhuCePanel.
		/// </summary>
		public const string YinDaoPanel = "Common/Module/EldatoYueRuBaiWan/YinDaoPanel";
		public const string YinDaoPanel2 = "Common/Module/EldatoYueRuBaiWan/YinDaoPanel2";
		public const string YinDaoPanel3 = "Common/Module/EldatoYueRuBaiWan/YinDaoPanel3";
		public const string Task = "Common/Module/Task/TaskPanel";
		public const string TaskZhuLi = "Common/Module/Task/TaskZhuLiPanel";
		public const string TaskShow = "Common/Module/Task/TaskShow";
		public const string TaskGameShow = "Common/Module/Task/TaskGameShow";

		/// <summary>
		/// MessagePanel, MessageLog, WaitPanel, CurrencyChangePanel, H5Panel and JiangLiPanel all
		/// resolve to bundle common/module/common/common.
		/// </summary>
		public const string MessagePanel = "Common/Module/Common/Common/MessagePanel";
		public const string MessageLog = "Common/Module/Common/Common/MessageLog";
		public const string WaitPanel = "Common/Module/Common/Common/WaitPanel";
		public const string CurrencyChangePanel = "Common/Module/Common/Common/CurrencyChangePanel";
		public const string AsyncLoadPanel = "Common/Module/Manager/Loading/AsyncLoadPanel";//异步
		public const string H5Panel = "Common/Module/Common/Common/H5Panel";//H5
		public const string JiangLiPanel = "Common/Module/Common/Common/JiangLiPanel";//奖励
        //首页
		public const string EldatoHallPanel1 = "Common/Module/EldatoHall/Prefabs/EldatoHallPanel1";
		/// <summary>
		/// EldatoHallPanel1 and this panel differ only in their asset names; both share bundle
		/// common/module/eldatohall/prefabs with the six panels that follow.
		/// </summary>
		public const string EldatoHallPanel = "Common/Module/EldatoHall/Prefabs/EldatoHallPanel";
		public const string EldatoHalErJiPanel = "Common/Module/EldatoHall/Prefabs/EldatoHalErJiPanel";
		public const string PersonalInfoPanel = "Common/Module/EldatoHall/Prefabs/PersonalInfoPanel";
		public const string ChangeHeadImagePanel = "Common/Module/EldatoHall/Prefabs/ChangeHeadImagePanel";
		public const string RegisterAccountPanel = "Common/Module/EldatoHall/Prefabs/RegisterAccountPanel";
		public const string RenamePanel = "Common/Module/EldatoHall/Prefabs/RenamePanel";
		public const string LoginByPhone = "Common/Module/EldatoHall/Prefabs/LoginByPhone";
		public const string YueRuBaiWanPanel = "Common/Module/EldatoYueRuBaiWan/YueRuBaiWanPanel";
		public const string PaiHangPanel = "Common/Module/EldatoPaiHang/Prefabs/PaiHangPanel";
		public const string YinHangPanel = "Common/Module/EldatoYinHang/YinHangPanel";
		public const string GongGaoPanel = "Common/Module/EldatoGongGao/GongGaoPanel";
		public const string GongGaoErJiPanel = "Common/Module/EldatoGongGao/GongGaoErJiPanel";
		public const string YueHuanPanel = "Common/Module/EldatoYueHuan/YueHuanPanel";
		public const string DuiHuanBdPanel = "Common/Module/EldatoYueHuan/DuiHuanBdPanel"; 
		public const string ChongZhiPanel2 = "Common/Module/ChongZhi/ChongZhiPanel2";
		/// <summary>
		/// Same string as Common.ChongZhiPanel; ChongZhiPanel2 and ChongVipPanel use the same
		/// bundle.
		/// </summary>
		public const string ChongZhiPanel = "Common/Module/ChongZhi/ChongZhiPanel";
		public const string ZhuCePanel = "Common/Module/EldatoYueRuBaiWan/ZhuCePanel";
		public const string ChongVipPanel = "Common/Module/ChongZhi/ChongVipPanel";
		public const string ChongZhiChatPanel = "Common/Module/ChongZhiChat/Chat/ChongZhiChatPanel";
        /// <summary>
        /// Folder prefix for the chat prefabs: appending "ReceivablesPanel" yields exactly the
        /// ReceivablesPanel constant.
        /// </summary>
        public const string ChongZhiChat = "Common/Module/ChongZhiChat/Chat/";
        public const string ChongZhiChatImg = "Common/Module/ChongZhiChat/ChatImg/";
		public const string ReceivablesPanel = "Common/Module/ChongZhiChat/Chat/ReceivablesPanel";
		public const string ChatRecordPanel = "Common/Module/ChongZhiChat/Chat/ChatRecordPanel";
		public const string NewRechargeRecordPanel = "Common/Module/ChongZhi/NewRechargeRecordPanel";
        //活动
		public const string ActivityPanel = "Activity/Activity/ActivityPanel";
	}

	/// <summary>
	/// All four panels share bundle game/lhd/prefabs, and Prefab is that folder as a prefix.
	/// </summary>
	public struct LHD
	{
		public const string LongHuDouBGPanel = "Game/LHD/Prefabs/LongHuDouBGPanel";
		public const string LHDShowCardPanel = "Game/LHD/Prefabs/LHDShowCardPanel";
		public const string LHDHistroyPanel  = "Game/LHD/Prefabs/LHDHistroyPanel";//路纸
		public const string LHDHistroyScrollPanel = "Game/LHD/Prefabs/LHDHistroyScrollPanel";//LHD 显示路纸内容

		public const string Prefab = "Game/LHD/Prefabs/";
    }

	/// <summary>
	/// Holds only folder prefixes, so an asset name must be appended, e.g. Prefab plus "X" gives
	/// bundle game/csd/prefabs and asset "X".
	/// </summary>
	public struct CSD
	{
		public const string Audio = "Game/CSD/Audio/";
		public const string Prefab = "Game/CSD/Prefabs/";
		public const string Image = "Game/CSD/Image/";
	}

	/// <summary>
	/// All five panels load from the single bundle game/hh/prefabs.
	/// </summary>
	public struct HH
	{
		public const string HHDouBGPanel = "Game/HH/Prefabs/HHDouBGPanel";
		public const string HHShowCardPanel = "Game/HH/Prefabs/HHShowCardPanel";
		public const string HHHistroyPanel = "Game/HH/Prefabs/HHHistroyPanel";
		public const string HHHistroyScrollPanel = "Game/HH/Prefabs/HHHistroyScrollPanel";
		public const string HHResult = "Game/HH/Prefabs/HHResult";
	}

    /// <summary>
    /// UI panels share bundle game/ermj/prefab/ui; the audio prefixes split into three bundles
    /// (sound, me, player), so one clip name maps to a different asset per folder.
    /// </summary>
    public struct ERMJ
    {
		public const string Anim = "Game/ERMJ/Prefab/Anim/";
		public const string DeskPanel = "Game/ERMJ/Prefab/UI/DeskPanel";
		public const string PlayerPanel = "Game/ERMJ/Prefab/UI/PlayerPanel";
		public const string GamePanel = "Game/ERMJ/Prefab/UI/GamePanel";
		public const string ResultPanel = "Game/ERMJ/Prefab/UI/ResultPanel";
		public const string AudioCommon = "Game/ERMJ/Audio/sound/";
		public const string AudioMine = "Game/ERMJ/Audio/me/";
		public const string AudioOther = "Game/ERMJ/Audio/player/";
		public const string PlayerCard = "Game/ERMJ/Image/card_played/";
		public const string HandCard = "Game/ERMJ/Image/card_hand/";
	}

	/// <summary>
	/// The only group built from mutable static fields instead of constants, so its values are
	/// shared state that SetPath can change at run time.
	/// </summary>
	public struct BJL
	{
		/// <summary>
		/// Rewrites RoomPanel, DeskPanel, PlayerPanel, OtherPlayerPanel, ChipPanel, RulePanel and
		/// Prefab, e.g. root "Prefabs2" gives RoomPanel "Game/BJL/Prefabs2/RoomPanel"; each call
		/// replaces the previous root for all readers.
		/// </summary>
		public static void SetPath(string root)
		{
			RoomPanel = "Game/BJL/"+ root +"/RoomPanel";
			DeskPanel = "Game/BJL/" + root + "/DeskPanel";
			PlayerPanel = "Game/BJL/" + root + "/PlayerPanel";
			OtherPlayerPanel = "Game/BJL/" + root + "/OtherPlayerPanel";

			ChipPanel = "Game/BJL/" + root + "/ChipPanel";
			RulePanel = "Game/BJL/" + root + "/RulePanel";

			Prefab = "Game/BJL/" + root + "/";
		}
		/// <summary>
		/// These defaults equal what SetPath("Prefabs") produces.
		/// </summary>
		public static string RoomPanel = "Game/BJL/Prefabs/RoomPanel";
		public static string DeskPanel = "Game/BJL/Prefabs/DeskPanel";
		public static string PlayerPanel = "Game/BJL/Prefabs/PlayerPanel";
		public static string OtherPlayerPanel = "Game/BJL/Prefabs/OtherPlayerPanel";
		public static string ChipPanel = "Game/BJL/Prefabs/ChipPanel";
		public static string RulePanel = "Game/BJL/Prefabs/RulePanel";

		/// <summary>
		/// Image and Audio are not touched by SetPath, so they keep these values for every root.
		/// </summary>
		public static string Image = "Game/BJL/Images/Load/";
		public static string Prefab = "Game/BJL/Prefabs/";
		public static string Audio = "Game/BJL/sound_mp3/";
	}

	/// <summary>
	/// All panels load from bundle game/brnn/prefabs; Image is a prefix needing an appended name.
	/// </summary>
	public struct BRNN
	{
		public const string DeskPanel = "Game/BRNN/Prefabs/DeskPanel";
		public const string PlayerPanel = "Game/BRNN/Prefabs/PlayerPanel";
		public const string CardPanel = "Game/BRNN/Prefabs/CardPanel";
		public const string ChipPanel = "Game/BRNN/Prefabs/ChipPanel";
		public const string RulePanel = "Game/BRNN/Prefabs/BRNNRulePanel";
		public const string RecordPanel = "Game/BRNN/Prefabs/BRNNRecordPanel";
		public const string VictoryPanel = "Game/BRNN/Prefabs/BRNNVictoryPanel";
		public const string Win_LosePanel = "Game/BRNN/Prefabs/BRNNWin_LosePanel";
		public const string TexiaoPanel = "Game/BRNN/Prefabs/TexiaoPanel";
		public const string Image = "Game/BRNN/Images/";
	}

	/// <summary>
	/// The six panels share bundle game/ddz/prefabs, and DDZBTImg is the image folder prefix.
	/// </summary>
	public struct DDZ
    {
		public const string DeskPanel = "Game/DDZ/Prefabs/DeskPanel";
		public const string PlayerPanel = "Game/DDZ/Prefabs/PlayerPanel";
		public const string CardPanel = "Game/DDZ/Prefabs/CardPanel";
		public const string SettlementPanel = "Game/DDZ/Prefabs/SettlementPanel";
		public const string TimerPanel = "Game/DDZ/Prefabs/TimerPanel";
		
		public const string EffectPanel = "Game/DDZ/Prefabs/EffectPanel";
		public const string DDZBTImg  = "Game/DDZ/Image/";
	}

	/// <summary>
	/// The eight panels share bundle game/tgpd/prefabs/game; the remaining members are folder
	/// prefixes for separate bundles.
	/// </summary>
	public struct TGPD
    {
		public const string TGPanel = "Game/TGPD/Prefabs/Game/TGPanel";
		public const string TGHuiHePanel = "Game/TGPD/Prefabs/Game/TGHuiHePanel";
		public const string TGExitPanel = "Game/TGPD/Prefabs/Game/TGExitPanel";
		public const string TGRulePanel = "Game/TGPD/Prefabs/Game/TGRulePanel";
		public const string TGEndTxPanel = "Game/TGPD/Prefabs/Game/TGEndTxPanel";
		public const string TgSetPanel = "Game/TGPD/Prefabs/Game/TgSetPanel";//游戏界面设置界面
		public const string TGMapPanel = "Game/TGPD/Prefabs/Game/TGMapPanel";//游戏规则地图界面
		public const string TGFreePanel = "Game/TGPD/Prefabs/Game/TGFreePanel";//游戏免费旋转


		public const string TgPath = "Game/TGPD/Prefabs/Tg/";//TG游戏图片
		public const string TgImage = "Game/TGPD/Image/TGImage/";
		public const string Image = "Game/TGPD/Image/Ceng/";
		public const string TGTx = "Game/TGPD/Prefabs/Tx/";
		/// <summary>
		/// Audio assets here come from bundle game/tgpd/prefabs/audio, inside the Prefabs tree.
		/// </summary>
		public const string Aduio = "Game/TGPD/Prefabs/Audio/";

	}

    /// <summary>
    /// The five panels share bundle game/pdk/prefabs; ImagePath and Audio are prefixes.
    /// </summary>
    public struct PDK
    {
		public const string PlayerPanel = "Game/PDK/Prefabs/PlayerPanel";
		public const string SettlementPanel = "Game/PDK/Prefabs/SettlementPanel";
		public const string DeskPanel = "Game/PDK/Prefabs/DeskPanel";
		public const string CardPanel = "Game/PDK/Prefabs/CardPanel";
		public const string TimerPanel = "Game/PDK/Prefabs/TimerPanel";
		public const string ImagePath = "Game/PDK/Image/";
		public const string Audio = "Game/PDK/Audio/";
	}

    public struct QHB
    {
		/// <summary>
		/// The asset name here is "QHBPlayerPanel", so Prefab plus "PlayerPanel" would not match
		/// this constant.
		/// </summary>
		public const string PlayerPanel = "Game/QHB/Prefabs/QHBPlayerPanel";
		public const string OnlinePanel = "Game/QHB/Prefabs/OnlinePanel";
		
		public const string Prefab = "Game/QHB/Prefabs/";
		public const string Sprite = "Game/QHB/Sprite/";
		public const string Images = "Game/QHB/Image/";
		public const string Audio = "Game/QHB/Audio/";
	}

	/// <summary>
	/// Uses the same three asset names as MPQZ, but they resolve to bundle game/qznn/prefabs, so
	/// the two never collide in the cache.
	/// </summary>
	public struct QZNN
	{
		public const string PlayerPanel = "Game/QZNN/Prefabs/PlayerPanel";
		public const string SettlementPanel = "Game/QZNN/Prefabs/SettlementPanel";
		public const string DeskPanel = "Game/QZNN/Prefabs/DeskPanel";
	}

	/// <summary>
	/// These resolve to bundle game/mpqz/prefabs, separate from QZNN.
	/// </summary>
	public struct MPQZ
	{
		public const string PlayerPanel = "Game/MPQZ/Prefabs/PlayerPanel";
		public const string SettlementPanel = "Game/MPQZ/Prefabs/SettlementPanel";
		public const string DeskPanel = "Game/MPQZ/Prefabs/DeskPanel";
	}

	/// <summary>
	/// Audio members share bundle common/nn/audio; CardTypeAudio is a prefix, e.g. plus "3" gives
	/// asset "niu_3".
	/// </summary>
	public struct NNCommon
	{
		public const string AudioBg = "Common/NN/Audio/bg";//声音
		public const string GameStartAudio = "Common/NN/Audio/game_start";//声音
		public const string GameLoseAudio = "Common/NN/Audio/game_over";//声音
		public const string GameWinAudio = "Common/NN/Audio/game_win";//声音
		public const string CardTypeAudio = "Common/NN/Audio/niu_";//声音牌型 前缀
		public const string CardPanel = "Common/NN/Prefab/CardPanel";//牌预设
		public const string XiaZhuPanel = "Common/NN/Prefab/XiaZhuPanel";//下注预设
		public const string LiangPanel = "Common/NN/Prefab/LiangPanel";//亮的位置
		/// <summary>
		/// An image folder prefix, not related to the MPQZ struct's panel paths.
		/// </summary>
		public const string MPQZ = "Common/NN/Image/MPQZ/";//牌图片
		public const string CradType = "Common/NN/Image/CradType/";//牌型
	}

	/// <summary>
	/// Card and CardBack share bundle common/poker/prefab; the four fixed clips share
	/// common/poker/audio/common.
	/// </summary>
	public struct PokerCommon
    {
		public const string PokerCard = "Common/Poker/Prefab/Card";
		public const string PokerCardBack = "Common/Poker/Prefab/CardBack";
		public const string PokerImg = "Common/Poker/Image/Card/";
		public const string AudioSound = "Common/Poker/Audio/sound/";
		public const string AudioFemale = "Common/Poker/Audio/female/";
		public const string AudioMale = "Common/Poker/Audio/male/";

		public const string BankerAudio = "Common/Poker/Audio/common/banker";//庄,
		public const string ChoosingAudio = "Common/Poker/Audio/common/choosing";
		public const string SendCardAudio = "Common/Poker/Audio/common/sendcard";
		public const string ShowCardAudio = "Common/Poker/Audio/common/show";
	}

	public struct DZPK
	{
		public const string ChipPool = "Game/DZPK/Prefabs/ChipPool";
		public const string Fire_anima = "Game/DZPK/Prefabs/fire_anima";
		public const string LocalWinEffect = "Game/DZPK/Prefabs/LocalWinEffect";
		public const string RulePanel = "Game/DZPK/Prefabs/RulePanel";
		/// <summary>
		/// Prefix completed by a suffix, e.g. "CardTypeEffect_2", in bundle game/dzpk/prefabs.
		/// </summary>
		public const string CardTypeEffect = "Game/DZPK/Prefabs/CardTypeEffect_";
		public const string CardPrefab = "Game/DZPK/Prefabs/Card";//卡牌预设
		public const string DZPKGameUiPanel = "Game/DZPK/Prefabs/DZPKGameUiPanel";
		public const string DZPKPlayerPanel = "Game/DZPK/Prefabs/DZPKPlayerPanel";
		public const string DZPKQuitGameByServer = "Game/DZPK/Prefabs/DZPKQuitGameByServer";
		public const string Audio = "Game/DZPK/Audio/";
		public const string Image = "Game/DZPK/Image/";
	}

	public struct ZJH
	{
		/// <summary>
		/// Asset "Card" in bundle game/zjh/prefabs, distinct from DZPK's "Card" because the bundles
		/// differ.
		/// </summary>
		public const string CardPrefab = "Game/ZJH/Prefabs/Card";//卡牌预设
		public const string ZjhPanel = "Game/ZJH/Prefabs/ZjhPanel";
		public const string PlayerPanel = "Game/ZJH/Prefabs/ZjhPlayerPanel";
		public const string CardPlayer = "Game/ZJH/Prefabs/ZjhCardPlayer";
		public const string MoneyPanel = "Game/ZJH/Prefabs/ZjhMoneyPanel";
		public const string TxPanel = "Game/ZJH/Prefabs/ZjhTxPanel";
		public const string Audio = "Game/ZJH/Audio/";
		/// <summary>
		/// Same folder as the panels above, so appending "ZjhPanel" reproduces ZjhPanel.
		/// </summary>
		public const string Prefab = "Game/ZJH/Prefabs/";
	}

    /// <summary>
    /// Panels and Chip share bundle game/blackjack/prefabs; Audio and Image are prefixes.
    /// </summary>
    public struct BlackJack
    {
		public const string Audio = "Game/BlackJack/Audio/";
		public const string Image = "Game/BlackJack/Image/";
		public const string Chip = "Game/BlackJack/Prefabs/Chip";
		public const string BlackJackPlayerPanel = "Game/BlackJack/Prefabs/BlackJackPlayerPanel";
		public const string BlackJackDeskPanel = "Game/BlackJack/Prefabs/BlackJackDeskPanel";
		public const string BlackJackCardPanel = "Game/BlackJack/Prefabs/BlackJackCardPanel";
		public const string BlackJackButtonPanel = "Game/BlackJack/Prefabs/BlackJackButtonPanel";
	}

	/// <summary>
	/// Most members are folder prefixes, one bundle each; UI plus "PlayerPanel" equals the
	/// PlayerPanel constant, and the four UI panels share bundle game/fishing/prefab/ui.
	/// </summary>
	public struct Fishing
	{
		public const string Config = "Game/Fishing/Config/";
		public const string GunType = "Game/Fishing/Image/";
		public const string Audio = "Game/Fishing/Audio/";
		public const string UI = "Game/Fishing/Prefab/UI/";//ui的预设文件夹
		public const string TX = "Game/Fishing/Prefab/Tx/";
		public const string Money = "Game/Fishing/Prefab/Money/";
		public const string FishRoute = "Game/Fishing/Prefab/FishRoute/";
		public const string FishNet = "Game/Fishing/Prefab/FishNet/";
		public const string Fish = "Game/Fishing/Prefab/Fish/";
		public const string Bullet = "Game/Fishing/Prefab/Bullet/";

		public const string ChangeGunPanel = "Game/Fishing/Prefab/UI/ChangeGunPanel";
		public const string PlayerPanel = "Game/Fishing/Prefab/UI/PlayerPanel";
		public const string GameTotalPanel = "Game/Fishing/Prefab/UI/GameTotalPanel";
		public const string FishTypePanel = "Game/Fishing/Prefab/UI/FishTypePanel";
	}
}
