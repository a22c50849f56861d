namespace Assets.Scripts.Game.QHB.Manager
{
    /// <summary>
    /// Table state, cast from the server's deskState.
    /// </summary>
    public enum GameStateEnum
    {
        Wait = 0,
        Playing = 1
    }

    /// <summary>
    /// Room rule, cast from Room.roomType; rule 4 allows one add and shows the lucky/thanks result.
    /// </summary>
    public enum GameRoomWanFaEnum
    {
        RoomWanFa4 = 4
    }
}
