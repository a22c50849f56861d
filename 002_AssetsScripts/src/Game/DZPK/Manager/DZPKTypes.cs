namespace Assets.Scripts.Game.DZPK.Manager
{
    /// <summary>
    /// Hand rank from the server, Type1 (royal flush) to Type10 (high card). Royal is the last
    /// value with an effect prefab and sound.
    /// </summary>
    public enum CardType
    {
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
        Type4 = 4,
        Type5 = 5,
        Type6 = 6,
        Type7 = 7,
        Type8 = 8,
        Type9 = 9,
        Type10 = 10,
        Royal = Type10,
    }

    /// <summary>
    /// The server's gamestate: waiting for the next hand, blinds/pre-flop, then the three board
    /// rounds.
    /// </summary>
    public enum DZPKGameState
    {
        WaitforNext = 0,
        FirstAdd = 1,
        Game1 = 2,
        Game2 = 3,
        Game3 = 4,
    }

    /// <summary>
    /// A seat's state as the server sends it. 0 is no hand (three spellings are used); the blinds
    /// are posted as 6.
    /// </summary>
    public enum DZPKPlayerState
    {
        NullState = 0,
        Null = NullState,
        NULL = NullState,
        AddCoin = 1,
        Follow = 2,
        Rang = 3,
        Drop = 4,
        Allin = 5,
        FirstAdd = 6,
    }

    /// <summary>
    /// Blind tier, from the hall's room types 301-304.
    /// </summary>
    public enum RoomType
    {
        Room1 = 1,
        Room2 = 2,
        Room3 = 3,
        Room4 = 4,
    }

    /// <summary>
    /// Operations the server allows in its operation list. Up (check) is the one the client
    /// looks for, the same number as the Rang state.
    /// </summary>
    public enum BetOperation
    {
        Up = 3,
    }
}
