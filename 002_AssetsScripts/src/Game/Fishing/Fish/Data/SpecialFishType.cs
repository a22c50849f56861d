namespace Assets.Scripts.Game.Fishing.Fish.Data
{
    /// <summary>
    /// 特殊鱼类型，由服务器的 fish_type 强转
    /// </summary>
    public enum SpecialFishType
    {
        Normal,
        YiWangDaJin,
        DaSanYuan,
        DaSiXi,
        Boss
    }
}
