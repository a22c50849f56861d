/*
 * Lets the player enter two values, an account and a name, to bind or change an Alipay account or
 * bank card used for exchanges. SetInit must run first: it stores the chosen DuiHuanEnum in
 * MyNowType and fills the title, labels, confirm text and help text for that type. Pressing
 * confirm makes OnBtnSure pick a numeric kind from MyNowType and send both input texts to
 * YueHuanMananger.SendPhpSetBdOrGg, with panel removal as the callback. ExchangeType separately
 * maps short wallet key strings to DuiHuanType values cast to int.
 */
namespace Assets.Scripts.Module.EldatoYueHuan.Ui
{
    using Assets.Scripts.Module.EldatoYueHuan.Mananger;
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 兑换绑定界面
    /// </summary>
    public class DuiHuanBdPanel : NBasePanel
    {
        /// <summary>
        /// 本界面标题
        /// </summary>
        public Text TextTitle;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public GameObject BtnX;
        /// <summary>
        /// 确认按钮的文字
        /// </summary>
        public Text SureText;

        /// <summary>
        /// 左一的文字
        /// </summary>
        public Text TextLeft1;
        /// <summary>
        /// 右一的输入框
        /// </summary>
        public InputField FieldRight1;
        /// <summary>
        /// 右一的提示文字
        /// </summary>
        public Text Placeholder1;

        /// <summary>
        /// 左二的文字
        /// </summary>
        public Text TextLeft2;
        /// <summary>
        /// 右二的输入框
        /// </summary>
        public InputField FieldRight2;
        /// <summary>
        /// 右二的提示文字
        /// </summary>
        public Text Placeholder2;

        /// <summary>
        /// 提示文字
        /// </summary>
        public Text TextHelp;
        /// <summary>
        /// 提交绑定按钮
        /// </summary>
        public GameObject BtnSure;

        /// <summary>
        /// Set only by SetInit and read by OnBtnSure to choose the kind code and field order;
        /// before SetInit runs it holds the enum's default value.
        /// </summary>
        public DuiHuanEnum MyNowType;

        /// <summary>
        /// 注册
        /// </summary>
        protected override void OnStart()
        {
            // Both clicks go through UGUIEventTriggerListener on the button GameObjects, so each
            // handler receives the clicked GameObject, which neither handler uses.
            UGUIEventTriggerListener.Get(BtnX).onClick += this.OnBtnX;
            UGUIEventTriggerListener.Get(BtnSure).onClick += this.OnBtnSure;
        }

        protected override void OnInit()
        {
            // Starts the BaseNDoTween scale animation when the panel initialises.
            BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnX(GameObject obj)
        {
            this.RemoveStaticPanel();
        }

        public void SetInit(DuiHuanEnum bdType)
        {
            MyNowType = bdType;
            // Bind and change variants differ only in title and confirm text, and each Alipay or
            // bank-card pair shares its labels and help text, so a wording change must be made in
            // both cases of a pair.
            switch (bdType)
            {
                case DuiHuanEnum.BdZhiFuBao:
                    TextTitle.text = "绑定支付宝";
                    TextLeft1.text = "支付宝账号";
                    TextLeft2.text = "实名制姓名";
                    SureText.text = "绑定";
                    TextHelp.text = "请输入正确的支付宝账号以及支付宝实名制姓名，否则会导致兑换失败哦~";
                    break;
                case DuiHuanEnum.GgZhiFuBao:
                    TextTitle.text = "更改支付宝";
                    TextLeft1.text = "支付宝账号";
                    TextLeft2.text = "实名制姓名";
                    SureText.text = "更改";
                    TextHelp.text = "请输入正确的支付宝账号以及支付宝实名制姓名，否则会导致兑换失败哦~";
                    break;
                case DuiHuanEnum.BdYinHangKa:
                    TextTitle.text = "绑定银行卡";
                    TextLeft1.text = "银行卡账号";
                    TextLeft2.text = "姓名";
                    SureText.text = "绑定";
                    // The help text uses a Unity rich-text color tag, so the debit-card warning
                    // renders in red at full alpha ahead of the normal reminder.
                    TextHelp.text = "<color=#FF0000FF>请务必使用储蓄卡，不要使用信用卡，信用卡无法正常收款~</color>请输入正确的银行卡账号及持卡人姓名，否则会导致兑换失败哦~";
                    break;
                case DuiHuanEnum.GgYinHangKa:
                    TextTitle.text = "更改银行卡";
                    TextLeft1.text = "银行卡账号";
                    TextLeft2.text = "姓名";
                    SureText.text = "更改";
                    TextHelp.text = "<color=#FF0000FF>请务必使用储蓄卡，不要使用信用卡，信用卡无法正常收款~</color>请输入正确的银行卡账号及持卡人姓名，否则会导致兑换失败哦~";
                    break;
                // Other enum values leave every label as it was, while MyNowType is still updated
                // above.
                default:
                    break;
            }
        }

        /// <summary>
        /// 绑定/更换按钮
        /// 【绑定】支付宝或者银行卡
        /// </summary>
        /// <param name="obj"></param>
        private void OnBtnSure(GameObject obj)
        {
            // Bank-card bind or change sends kind 2 with the first field, the card number, then
            // the second field, the holder name; any other type, including both Alipay types,
            // falls to the last branch and sends kind 1.
            if (MyNowType == DuiHuanEnum.GgYinHangKa || MyNowType == DuiHuanEnum.BdYinHangKa)
            {
                // The lambda closes this panel only when the manager invokes it, so a request that
                // never calls back leaves the panel open.
                AlwaySingle<YueHuanMananger>.Instance.SendPhpSetBdOrGg(2, FieldRight1.text, FieldRight2.text, () => RemoveStaticPanel());

            }
            else if (MyNowType == DuiHuanEnum.YinHangKa)
            {
                // For YinHangKa the same kind 2 is sent, but with the two field texts in the
                // opposite order, second field first.
                AlwaySingle<YueHuanMananger>.Instance.SendPhpSetBdOrGg(2, FieldRight2.text, FieldRight1.text, () => RemoveStaticPanel());
            }
            else
            {

                /// 告诉我们的支付宝，真实姓名
                AlwaySingle<YueHuanMananger>.Instance.SendPhpSetBdOrGg(1, FieldRight1.text, FieldRight2.text, () => RemoveStaticPanel());
            }
        }
    }

    public class ExchangeType
    {
        public static string s_alipay = "alipay"; //支付宝
        public static string s_bank = "yhk"; //银行卡
        public static string s_365pay = "pay365"; //365钱包
        public static string s_kdou = "kdou"; //k豆钱包
        public static string s_gopay = "gopay"; //gopay钱包
        public static string s_okpay = "okpay"; //okpay钱包
        public static string s_topay = "topay"; //同付钱包
        public static string s_usdt = "usdt"; //usdt

        /// <summary>
        /// Static initialisers run in textual order, so the string fields are already set when they
        /// become keys; reassigning those public fields later does not change the keys, and
        /// indexing with an unknown key throws while TryGetValue does not.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, int> s_mapDic = new System.Collections.Generic.Dictionary<string, int>()
        {
            { s_alipay, (int)DuiHuanType.AliPay },
            { s_bank, (int)DuiHuanType.BankCard },
            { s_365pay, (int)DuiHuanType.PayThree65 },
            { s_kdou, (int)DuiHuanType.PayK },
            { s_gopay, (int)DuiHuanType.PayGo },
            { s_okpay, (int)DuiHuanType.PayOk },
            { s_topay, (int)DuiHuanType.PayTo },
            { s_usdt, (int)DuiHuanType.USDT },
        };

    }
}
