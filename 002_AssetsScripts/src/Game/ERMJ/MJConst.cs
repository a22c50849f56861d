/*
 * Builds a static lookup from integer hand-type codes to labels of the form "name_N番", pairing a
 * winning-hand name with its fan count. InitHuType must run before huType is read, since the field
 * stays null until then.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Game.ERMJ
{
    public class MJConst
    {
        /// <summary>
        /// Null until InitHuType runs; readers must not use it earlier.
        /// </summary>
        public static Dictionary<int, string> huType;

        public static void InitHuType()
        {
            // A fresh dictionary on each call means repeated calls rebuild the table instead of
            // throwing on keys already present.
            huType = new Dictionary<int, string>();
            // Dictionary.Add throws ArgumentException if any code below appears twice, so each
            // code must stay unique when entries are added.
            huType.Add(22529, "大四喜_88番");
            huType.Add(22530, "大三元_88番");
            huType.Add(22531, "九莲宝灯_88番");
            huType.Add(22538, "四杠_88番");
            huType.Add(22535, "连七对_88番");
            huType.Add(22536, "天和_88番");
            huType.Add(22537, "地和_88番");
            huType.Add(22540, "人和_88番");
            huType.Add(22539, "百万石_88番");
            huType.Add(16385, "小四喜_64番");
            huType.Add(16386, "小三元_64番");
            huType.Add(16389, "字一色_64番");
            huType.Add(16387, "四暗刻_64番");
            huType.Add(16388, "一色双龙会_64番");
            huType.Add(12289, "一色四同顺_48番");
            huType.Add(12292, "一色四节高_48番");
            huType.Add(8193, "一色四步高_32番");
            huType.Add(8195, "三杠_32番");
            huType.Add(8194, "混幺九_32番");
            // Entries run roughly from the highest fan count down to 1, though the codes within a
            // group are not in numeric order.
            huType.Add(6148, "七对_24番");
            huType.Add(6150, "清一色_24番");
            huType.Add(6147, "一色三同顺_24番");
            huType.Add(6149, "一色三节高_24番");
            huType.Add(4097, "清龙_16番");
            huType.Add(4098, "一色三步高_16番");
            huType.Add(4100, "三暗刻_16番");
            huType.Add(4102, "天听_16番");
            huType.Add(3073, "大于5_12番");
            huType.Add(3074, "小于5_12番");
            huType.Add(3075, "三风刻_12番");
            huType.Add(2049, "妙手回春_8番");
            huType.Add(2050, "海底捞月_8番");
            huType.Add(2051, "杠上开花_8番");
            huType.Add(2052, "抢杠和_8番");
            huType.Add(1539, "碰碰和_6番");
            huType.Add(1541, "混一色_6番");
            huType.Add(1542, "全求人_6番");
            huType.Add(1540, "双暗杠_6番");
            huType.Add(1538, "双箭刻_6番");
            huType.Add(1025, "全带幺_4番");
            huType.Add(1027, "不求人_4番");
            huType.Add(1026, "双明杠_4番");
            huType.Add(1028, "和绝张_4番");
            huType.Add(1031, "立直_4番");
            huType.Add(515, "箭刻_2番");
            huType.Add(514, "圈风刻_2番");
            huType.Add(513, "门风刻_2番");
            huType.Add(521, "门前清_2番");
            huType.Add(516, "平和_2番");
            huType.Add(517, "四归一_2番");
            huType.Add(519, "双暗刻_2番");
            huType.Add(520, "暗杠_2番");
            huType.Add(518, "断幺_2番");
            huType.Add(273, "二五八将_1番");
            huType.Add(275, "幺九头_1番");
            huType.Add(272, "报听_1番");
            huType.Add(257, "一般高_1番");
            huType.Add(258, "连六_1番");
            huType.Add(259, "老少副_1番");
            huType.Add(274, "幺九刻_1番");
            huType.Add(261, "明杠_1番");
            huType.Add(262, "边张_1番");
            huType.Add(263, "坎张_1番");
            huType.Add(264, "单调将_1番");
            // Unknown codes are simply absent, so lookups should use TryGetValue or ContainsKey
            // rather than the indexer.
            huType.Add(265, "自摸_1番");
        }
    }
}
