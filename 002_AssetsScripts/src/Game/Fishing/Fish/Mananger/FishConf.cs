namespace Assets.Scripts.Game.Fishing.Fish.Mananger
{
    /// <summary>
    /// One fish configuration record; the field names are kept as they are, likely to match the
    /// data they are read from.
    /// </summary>
    public class FishConf
    {
        /// <summary>
        /// 捕捉率
        /// </summary>
        public int capture_rate;

        /// <summary>
        /// 鱼类型
        /// </summary>
        public int fish_type;

        /// <summary>
        /// id
        /// </summary>
        public int id;

        /// <summary>
        /// 所在图层
        /// </summary>
        public int layer;

        /// <summary>
        /// 鱼名
        /// </summary>
        public string name;

        /// <summary>
        /// 鱼速度
        /// </summary>
        public int speed;

        /// <summary>
        /// 倍率
        /// </summary>
        public int times;

        /// <summary>
        /// 鱼类型编号
        /// </summary>
        public int type_id;
    }
}
