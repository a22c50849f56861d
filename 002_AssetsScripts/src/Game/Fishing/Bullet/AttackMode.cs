namespace Assets.Scripts.Game.Fishing.Bullet
{
    /// <summary>
    /// 子弹攻击方式：普通直线 / 锁定跟踪
    /// </summary>
    public enum AttackMode
    {
        Nomarl,
        Follow
    }
}
