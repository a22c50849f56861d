/*
 * Defines the event carrying type, data and bubbles for this game, plus string constants naming
 * its event types. The constant values are the exact strings that listeners and dispatchers use,
 * sometimes as literals: TexiaoPanel subscribes to "GameStartAmt", "GameStopAmt" and
 * "GameWaitFor", and PlayerPanel dispatches "PlayerInformation". Changing a value here does not
 * update those literals.
 */
using foundation;

namespace Assets.Scripts.Game.BRNN.Event
{
	public class BRNNEvent : EventX
	{
		public BRNNEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
		{
		}

		public const string RefreshBetsSum = "RefreshBetsSum";

		public const string RefreshThisSum = "RefreshThisSum";

		public const string BetsEvent = "BetsEvent";

		public const string RefreshSettlement = "RefreshSettlement";

		public const string RefreshBtnIsOn = "RefreshBtnIsOn";

		public const string RefreshShowSettlement = "RefreshShowSettlement";

		public const string CollectingChips = "CollectingChips";

		public const string GameStartAmt = "GameStartAmt";

		public const string GameStopAmt = "GameStopAmt";

		public const string GameWaitFor = "GameWaitFor";

		public const string RefreshSetZhuang = "RefreshSetZhuang";

		public const string RefreshSetChipSelect = "RefreshSetChipSelect";

		public const string RefreshRecoveryChip = "RefreshRecoveryChip";

		public const string RefreshBtnIsOn_ = "RefreshBtnIsOn_";

		public const string PlayerInformation = "PlayerInformation";
	}
}
