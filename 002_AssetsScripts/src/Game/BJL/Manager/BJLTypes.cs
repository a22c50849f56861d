/*
 * Identifiers for BJL sounds and panels, each enum numbered consecutively from zero. The audio
 * members keep their lowercase and underscore spelling, so ToString on them returns exactly these
 * names.
 */
namespace Assets.Scripts.Game.BJL.Manager
{
    public enum BJLAudioType
    {
        point_ = 0,
        start = 1,
        stop = 2,
        alert = 3,
        banker = 4,
        banker_8 = 5,
        banker_9 = 6,
        banker_add = 7,
        banker_pair = 8,
        banker_win = 9,
        bet = 10,
        click = 11,
        countdown = 12,
        flipcard = 13,
        player = 14,
        player_8 = 15,
        player_9 = 16,
        player_add = 17,
        player_pair = 18,
        player_win = 19,
        tie = 20,
        win_bet = 21,
        win_game = 22,
        papa = 23,
    }

    public enum BJLPanelType
    {
        /// <summary>
        /// Default is zero, which is the value of an unset BJLPanelType.
        /// </summary>
        Default = 0,
        Roompanel = 1,
        Game = 2,
        SetPanel = 3,
        RulePanel = 4,
        Online = 5,
        Card = 6,
        Chip = 7,
        player = 8,
    }
}
