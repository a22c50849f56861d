/*
 * Data holder for the time string at which commission withdrawal becomes available.
 */
namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class CommissionWithdrawal
    {
        public string availableTime;   //收益提取可用时间
    }
}
