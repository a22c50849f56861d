/*
 * The values run 0 to 9 with no gaps, so a cannon level of 3 casts to Bullet3 and uses FishNet3.
 */
namespace Assets.Scripts.Game.Fishing.Bullet
{
    /// <summary>
    /// 子弹类型：名字即子弹预设名（Prefab/Bullet/名字），数值即渔网预设序号（Prefab/FishNet/FishNet数值），由炮等级强转
    /// </summary>
    public enum BulletTypeEnum
    {
        Bullet0,
        Bullet1,
        Bullet2,
        Bullet3,
        Bullet4,
        Bullet5,
        Bullet6,
        Bullet7,
        Bullet8,
        Bullet9
    }
}
