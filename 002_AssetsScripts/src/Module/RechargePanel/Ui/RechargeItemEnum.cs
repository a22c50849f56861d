namespace Assets.Scripts.Module.RechargePanel.Ui
{
    /// <summary>
    /// Left-hand tabs of the recharge panel: diamonds, coins, and the order record.
    /// </summary>
    public enum RechargeItemEnum
    {
        Ms,
        Money,
        Recharge,
    }

    /// <summary>
    /// What a right-hand package buys.
    /// </summary>
    public enum RechargetRightItemEunm
    {
        Money,
        Masonry,
    }
}
