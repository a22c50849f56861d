/*
 * The values are implicit and run 0 to 3, so RoomType1 is 0.
 */
namespace Assets.Scripts.Game.Fishing.Player
{
    /// <summary>
    /// 捕鱼房间类型（房间 51~54）
    /// </summary>
    public enum RoomType
    {
        RoomType1,
        RoomType2,
        RoomType3,
        RoomType4
    }
}
