namespace Assets.Scripts.Game.DDZPDKCommon
{
    /// <summary>
    /// One slot of a button row. The name is the sprite file name; values up to 6 draw a yellow
    /// button, higher ones a blue one. BT_RATE1-3 are sent as the bid, and BT_NOCALL (above 5)
    /// as BT_TIP_YELLOW, so that must be 0; a yellow hint shares 0 with BT_NONE.
    /// </summary>
    public enum BtnType
    {
        BT_NONE = 0,
        BT_TIP_YELLOW = 0,
        BT_RATE1 = 1,
        BT_RATE2 = 2,
        BT_RATE3 = 3,
        BT_PASS = 4,
        BT_PLAY = 5,
        BT_NOCALL = 6,
        BT_TIP_BLUE = 7,
        BT_NOMORE = 8,
        BT_DOUBLE = 9,
        BT_NO_DOUBLE = 10,
        BT_CLOCK = 11,
        BT_CARDFIRST = 12,
    }
}
