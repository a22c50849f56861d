namespace Assets.Scripts.Module.EldatoHall.Mananger
{
    /// <summary>
    /// Server game ids (Game.id). 2, 13, 15, 17, 23, 26 and 28 are the ids the game code checks;
    /// 5 is the game whose panels the hall scales to 0.75 as the fishing game does. The code names
    /// no id for the others, so they get free numbers from 40 on.
    /// </summary>
    public enum GameRoomType
    {
        BaiRenNiuNiu = 2,       //百人牛牛
        BuYu = 5,               //捕鱼
        LongHuDou13 = 13,       //龙虎斗
        HongHei = 15,           //红黑
        DouDiZhu = 17,          //斗地主
        BaiJiaLe = 23,          //百家乐
        ErRenMaJiang = 26,      //二人麻将
        PaoDeKuai = 28,         //跑得快
        MingPaiNiuNiu = 40,     //明牌牛牛
        QiangZhuangNiuNiu,      //抢庄牛牛
        LanmelinShenDao,
        QiangHongBao,           //抢红包
        ZhaJinHua,              //扎金花
        Tgpd,
        Dzpk,                   //德州扑克
        BlackJack,              //21点
        SiRenLaDeng,
        Bsdh,
        LKHB,
        Bzzw,
    }
}
