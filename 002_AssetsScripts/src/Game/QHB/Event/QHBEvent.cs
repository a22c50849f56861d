/*
 * String keys for the QHB game: QHBConstant holds relative resource paths for prefabs, an image
 * and audio clips, and QHBEvent holds the event type names that QHBGameManager uses with
 * simpleDispatch when it forwards server messages. QHBEvent also builds an EventX from a type, an
 * optional payload and a bubbling flag.
 */
namespace Assets.Scripts.Game.QHB.Event
{
	using Assets.Scripts.Core.foundation;
	using foundation;

	/// <summary>
	/// 常量
	/// </summary>
	public class QHBConstant
    {
        /// <summary>
        /// Paths are relative and have no file extension, so moving or renaming an asset means
        /// changing its string here.
        /// </summary>
        public const string GameStartAnima = "Game/QHB/Prefabs/GameStartAnima";
        public const string GameResultAnima = "Game/QHB/Prefabs/GameResultAnima";
        public const string PlayerWinEffect = "Game/QHB/Prefabs/PlayerWinEffect";
        public const string ShowMyResult = "Game/QHB/Prefabs/ShowMyResult";
        public const string AddCoin = "Game/QHB/Prefabs/AddCoin";
        public const string ResultIndex = "Game/QHB/Image/ResultIndex";
        public const string WaitPanel = "Game/QHB/Prefabs/QHBWaitPanel";
        public const string OpenEffect = "Game/QHB/Prefabs/OpenEffect";
        public const string QHBGameRoot = "Game/QHB/Prefabs/QHBGameRoot";
        public const string AddCoinAudio = "Game/QHB/Audio/addcoin";
        public const string StartAddCoinAudio = "Game/QHB/Audio/start";
        public const string HongBaoComingAudio = "Game/QHB/Audio/hongbaolaile";
        public const string DrumAudio = "Game/QHB/Audio/drum";
    }

	/// <summary>
	/// 事件
	/// </summary>
	public class QHBEvent : EventX
    {
        /// <summary>
        /// A dispatcher and its listeners must use the same constant for an event to reach them.
        /// </summary>
        public const string RoomInfo = "RoomInfo";
        public const string GameStart = "GameStart";
        public const string GameResult = "GameResult";
        public const string AddCoinCallBack = "AddCoinCallBack";
        public const string SynMoneyChange = "SynMoneyChange";
        public const string OnliePlayerList = "OnliePlayerList";

        /// <summary>
        /// data defaults to null and bubbles to false; all three values go straight to EventX.
        /// </summary>
        public QHBEvent(string type, object data = null, bool bubbles = false)
            : base(type, data, bubbles) { }
    }

}
