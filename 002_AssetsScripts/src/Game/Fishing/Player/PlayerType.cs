/*
 * Local, LocalPlayer and RealPerson share one value, so comparisons cannot tell them apart.
 */
namespace Assets.Scripts.Game.Fishing.Player
{
    /// <summary>
    /// 开炮者类型：本地玩家（Local、LocalPlayer、RealPerson 为同一值）、机器人、其他玩家
    /// </summary>
    public enum PlayerType
    {
        Local = 0,
        LocalPlayer = Local,
        RealPerson = Local,
        Robot = 1,
        Other = 2
    }
}
