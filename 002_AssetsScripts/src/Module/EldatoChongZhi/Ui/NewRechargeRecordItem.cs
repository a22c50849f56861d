/*
 * A scroll-list row that renders one recharge Record: payment way with icon, order id, time,
 * status and amount, plus buttons to copy the order id or contact support about it.
 * RefreshChildData casts the data to Record and keeps it in MyUrlData, which both button handlers
 * read later, so a refresh must come before either click. Awake fills every text with a
 * placeholder until data arrives. Rows of type 1 open a support panel prefilled with the order id;
 * other types jump to a chat by service_id.
 */
using System;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.EldatoGongGao.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.WeiXin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class NewRechargeRecordItem : ViewItem
    {
        public Image RechargeTypeimg;
        public Text RechargeType;
        public Text RechargeID;
        public Text RechargeTime;
        public Text RechargeState;
        public Text RechargeMoney;
        public GameObject BtnCopy;
        public GameObject BtnContact;

        /// <summary>
        /// Icons are taken by index 0 to 3, so the array needs at least four entries; index 3 is
        /// used for every record whose type is not 1.
        /// </summary>
        public Image[] RechargeImage;
        private Record MyUrlData;
        // Use this for initialization
        private void Awake()
        {
            // Placeholder text shown until RefreshChildData supplies a record.
            RechargeType.text = "无数据";
            RechargeID.text = "无数据";
            RechargeTime.text = "无数据";
            RechargeState.text = "无数据";
            RechargeMoney.text = "无数据";
        }
        public override void OnReceived(bool isMine)
        {

        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnCopy).onClick += OnBtnCopy;
            UGUIEventTriggerListener.Get(BtnContact).onClick += OnBtnContact;
        }

        protected override void RefreshChildData(object data)
        {
            MyUrlData = (Record)data;
            // Only type 1 is mapped by way; for example way "weixin" shows 微信支付 with
            // RechargeImage[1]. A way not listed leaves whatever text and sprite the row already
            // had.
            if (MyUrlData.type == 1)
            {
                switch (MyUrlData.way)
                {
                    case "alipay":
                        RechargeType.text = "支付宝支付";
                        RechargeTypeimg.sprite = RechargeImage[0].sprite;
                        break;
                    case "zhifubao":
                        RechargeType.text = "支付宝支付";
                        RechargeTypeimg.sprite = RechargeImage[0].sprite;
                        break;
                    case "wexin":
                        RechargeType.text = "微信支付";
                        RechargeTypeimg.sprite = RechargeImage[1].sprite;
                        break;
                    case "weixin":
                        RechargeType.text = "微信支付";
                        RechargeTypeimg.sprite = RechargeImage[1].sprite;
                        break;
                    case "kuaijie":
                        RechargeType.text = "快捷支付";
                        RechargeTypeimg.sprite = RechargeImage[2].sprite;
                        break;
                    case "wechat_scan_code":
                        RechargeType.text = "微信扫码";
                        RechargeTypeimg.sprite = RechargeImage[1].sprite;
                        break;
                    case "qq_h5":
                        RechargeType.text = "QQ支付";
                        // These two ways hide the icon image instead of assigning a sprite.
                        RechargeTypeimg.enabled = false;
                        break;
                    case "iosiap":
                        RechargeType.text = "苹果支付";
                        RechargeTypeimg.enabled = false;
                        break;
                }
            }
            else
            {
                RechargeType.text = "专享闪付";
                RechargeTypeimg.sprite = RechargeImage[3].sprite;
            }

            RechargeID.text = MyUrlData.order_id;
            // ctime must be a numeric string, since long.Parse throws on null or non-numeric text;
            // the parsed stamp is converted through TimeHelp.
            RechargeTime.text = StampToDateTime(long.Parse(MyUrlData.ctime));
            // A status other than 0, 1 or 2 leaves the previous state text in place.
            switch (MyUrlData.status)
            {
                case 0:
                    RechargeState.text = "待支付";
                    break;
                case 1:
                    RechargeState.text = "成功";
                    break;
                case 2:
                    RechargeState.text = "失败";
                    break;
            }
            RechargeMoney.text = MyUrlData.cash.ToString();
        }
        /// <summary>
        /// The "u" pattern gives yyyy-MM-dd HH:mm:ssZ; removing Z leaves yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string StampToDateTime(long time)
        {
            var date = TimeHelp.ConvertStringToDateTime(time);
            return date.ToString("u").Replace("Z", "");
        }

        private void RechargeTypeText(ChatType type)
        {
            switch (type)
            {
                case ChatType.NormalText:
                    break;
                case ChatType.Success:
                    break;
                case ChatType.WinXinKuaiJie:
                    break;
                case ChatType.HuaBeiKuaiJie:
                    break;
                case ChatType.YinLianKuaiJie:
                    break;
                case ChatType.ZhiFuBaoKuaiJieErWeiMa:
                    break;
                case ChatType.XinYongKa:
                    break;
                case ChatType.ZhiFuBaoZhangHu:
                    break;
                case ChatType.Fail:
                    break;
                case ChatType.Picture:
                    break;
                case ChatType.BreakOff:
                    break;
                case ChatType.Evaluate:
                    break;
            }
        }
        private void OnBtnCopy(GameObject obj)
        {
            // Copies the displayed id, which after a refresh is the record's order_id, and passes
            // the confirmation text to show.
            WeiXinMananger.Instance.CopyToPhone(RechargeID.text, "复制成功！！");
        }
        private void OnBtnContact(GameObject obj)
        {
            if (MyUrlData.type == 1)
            {
                var eldatoGongGaoPanel = NuiManager.Instance.AddStaticPanel<EldatoGongGaoPanel>(typeof(EldatoGongGaoPanel));
                // The prefilled message ends with the order id followed by a prompt for the user's
                // question.
                eldatoGongGaoPanel.OnLeftKeFu("您好，我的支付订单号是\n" + MyUrlData.order_id + ",我对此订单有疑问，疑问是：");
                var sceneName = SceneManager.GetActiveScene();
                // Outside the scene named "Hall", and only when the last selected game's id is 5,
                // the support panel is scaled to 0.98 on x and y.
                if (sceneName.name != "Hall")
                {
                    if (EldatoHallManager.Instance.LastSelectGame.id == 5)
                    {
                        eldatoGongGaoPanel.transform.localScale = new Vector3(0.98f, 0.98f, 1);
                    }
                }
            }
            else
            {
                // Records of any other type open the chat for their service_id, passing true as
                // the second argument.
                CzChatMananger.Instance.JumpToChatPanel(MyUrlData.service_id, true);
            }
        }
    }
}
