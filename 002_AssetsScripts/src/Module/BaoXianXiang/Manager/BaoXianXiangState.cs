namespace Assets.Scripts.Module.BaoXianXiang.Manager
{
    /// <summary>
    /// Page the safe box shows; the skeleton names none yet.
    /// </summary>
    public enum BaoXianXiangState
    {
    }
}
