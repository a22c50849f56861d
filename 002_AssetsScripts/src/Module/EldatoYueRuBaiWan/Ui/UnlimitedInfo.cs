namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{

    /// <summary>
    /// Unset flags default to false and unset strings to null.
    /// </summary>
    public class SocialMedia //로꿎狼瓊呵겨
    {
        public bool wechatFriends; //북퀘膠橙역疼
        public bool saveQRCode; //괩닸뒈륜냥
        public bool moments; //시慤숭
        public bool commissionRecords; //훙쇱션쏵션쩌
        public string directDetails; //貫쌈慤숌좆
        public string performanceDetails; //寧멕慤숌좆
        public string link; //慤숭졍랙
    }

    /// <summary>
    /// Unset counts default to zero, so a fresh instance reads as zero records on zero pages.
    /// </summary>
    public class PerformancePagination //寧멕롸켬점暠
    {
        public int totalRecords; //貫쌈콘鑒
        public int curPage; //뎠품懃鑒
        public int totalPage; //貫쌈攣爛
        public string url; //謹硼졍랙
    }


    /// <summary>
    /// Each nested member stays null until assigned, so reading a field of myPromotion, teamInfo or
    /// socialMedia without a null check throws NullReferenceException.
    /// </summary>
    public class UnlimitedInfo
    {
        public MyPromotion myPromotion; //榴檄踏쒔狼斤口
        public int myID; //긋돨 ID
        public TeamInfo teamInfo; //뚤狼斤口
        public Financials financials; //목붐斤口
        public BindingInfo bindingInfo; //곬땍斤口
        public string notes; //괏멕
        public CommissionWithdrawal commissionWithdrawal; //훙쇱瓊푯
        public SocialMedia socialMedia; //慤숭
    }

}
