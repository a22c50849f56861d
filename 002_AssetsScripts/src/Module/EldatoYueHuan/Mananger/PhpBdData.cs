/*
 * Plain data holders for withdrawal channel binding. PhpBdData keeps one bound account string,
 * download link and minimum amount per payment channel as separate fields. DxBdChannel and
 * DxBdData express the same idea as a list of channel records, plus the shared withdrawable
 * amount, remaining bet volume and USDT rate that the panel displays.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Module.EldatoYueHuan.Mananger
{
    public class PhpBdData
    {
        public string alipay;
        public int alipay_min;
        public string yhk;
        public int yhk_min;
        public string pay365;
        public string pay365_download;
        public int pay365_min;
        public string kdou;
        public string kdou_download;
        public int kdou_min;
        
        public string gopay;
        public string gopay_download;
        public int gopay_min;

        public string okpay; 
        public string okpay_download;
        public int okpay_min;
        
        public string topay; 
        public string topay_download;
        public int topay_min;
        
        public string usdt; 
        public string usdt_download;
        public int usdt_min;

        //可提现额度统计
        public string withdrawable_amount;
        //剩余打码量
        public string remaining_bet_volume;

        //---新提现
        public string[] pay_switch; //加载的渠道'gopay''pay365''alipay''yhk''kdou''okpay接'
        public string usdt_rmb;
    }

    public class DxBdChannel
    {
        public string name;
        public string btnName; //BtnName
        public string title;
        public string bind;
        public string download;
        public int min;
    }
    public class DxBdData
    {
        //可提现额度统计
        public string withdrawable_amount;
        //剩余打码量
        public string remaining_bet_volume;
        public string usdt_rmb;

        /// <summary>
        /// Read by the panel to build one button per entry in list order; the first entry becomes
        /// the default selection.
        /// </summary>
        public List<DxBdChannel> channels;
    }
}
