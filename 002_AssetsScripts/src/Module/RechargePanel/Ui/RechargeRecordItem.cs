/*
 * One row of the recharge record list, turning the string fields of a RechargeRecordItemData into
 * display text.
 */
namespace Assets.Scripts.Module.RechargePanel.Ui
{
    using System;
    using Assets.Scripts.Core.Common;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using UnityEngine.UI;
    using XLua;

    public class RechargeRecordItemData
    {
        public string LiuShuiHao;
        public string JinE;
        public string diamond;
        public string coin;
        public string classid;
        public string YaoQingMa;
        public string ZhuangTai;
        public string ShiJian;
    }

    [LuaCallCSharp]
    public class RechargeRecordItem : ViewItem
    {
        public Text LiuShuiHao;
        public Text ChongZhiShuLiang;
        public Text JinE;
        public Text YaoQingMa;
        public Text ZhuangTai;
        public Text ShiJian;

        private RechargeRecordItemData _rechargeRecordItemData;

        public override void OnReceived(bool isMine)
        {

        }

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            _rechargeRecordItemData = (RechargeRecordItemData) data;
            // Drops the first character of the serial number, so an empty string throws.
            LiuShuiHao.text = _rechargeRecordItemData.LiuShuiHao.Remove(0,1);

            // Removing three characters from the last '.' cuts a two-decimal value down to its
            // integer part, so "120.00" becomes "120". A value with no '.' throws. Diamond and
            // coin are both cut, even though only one of them is shown.
            string diamond = _rechargeRecordItemData.diamond.Remove(_rechargeRecordItemData.diamond.LastIndexOf('.'), 3);
            string coin = _rechargeRecordItemData.coin.Remove(_rechargeRecordItemData.coin.LastIndexOf('.'), 3);

            // A classid of "1" shows the diamond amount with its label; any other classid shows
            // the coin amount.
            string chongZhi = _rechargeRecordItemData.classid == "1" ? diamond + "钻石" : coin + "金币";
            ChongZhiShuLiang.text = chongZhi;

            JinE.text = _rechargeRecordItemData.JinE.Remove(_rechargeRecordItemData.JinE.LastIndexOf('.'), 3);
            YaoQingMa.text = _rechargeRecordItemData.YaoQingMa;
            ZhuangTai.text = _rechargeRecordItemData.ZhuangTai;
            // ShiJian must parse as a long or long.Parse throws; only the date part of the result
            // is displayed.
            DateTime time = TimeHelp.ConvertStringToDateTime(long.Parse(_rechargeRecordItemData.ShiJian));
            string t = time.ToString("yyyy/MM/dd");
            ShiJian.text = t;

        }
    }
}
