/*
 * Plain data holders with public fields and no logic: ConfigJson holds table configuration ids and
 * an amount, and ChipData describes one bet position's chip, total, user, region and remaining sum
 * plus a reconnect flag.
 */
namespace Assets.Scripts.Game.LongHuDou.Configjson
{

    // 各种配置，这边完全等于服务器radis桌子的配置数据
    public class ConfigJson
    {
        public int amount;
        public int chip_id;
        public int game_type;
        public int icontest;
        public int id;
        public int room_id;
  
    }

    // 筹码数据位置结算
    public class ChipData
    {

        public int Chipid;   //筹码ID  
        public int Amount;   //这一位置押注筹码总金额
        public int Userid;   //用户id
        public int Region;   //区域  0.龙 1.和 2.虎围注区域
        public int Sum;      //此次押注剩余的筹码金额
        public bool IsReconnect; // 该筹码是否是重连数据
 
    }
}
