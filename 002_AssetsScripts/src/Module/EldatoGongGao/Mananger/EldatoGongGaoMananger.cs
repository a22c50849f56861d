/*
 * Drives the mail list through server packets, and sends feedback through an HTTP request. The
 * Send methods emit command packets. Replies arrive through the EventManager listeners that Init
 * registers, and the handlers dispatch them again as RefreshMail and LingQuChengGong and push a
 * dot flag and a money value to EldatoHallManager. LastClickMail is shared state: GongGaoItem sets
 * it before it opens GongGaoErJiPanel, and SendMailLingQu, SendLookAtMail and BackMailPBLong all
 * read it. The static helpers split a mail's pipe-separated strings into display text.
 */
namespace Assets.Scripts.Module.EldatoGongGao.Mananger
{
    using Assets.Scripts.Core.Common;
    using Assets.Scripts.Core.foundation;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager;
    using Assets.Scripts.Manager.NetWork.Manager;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.Module.EldatoChongZhi.Mananger;
    using Assets.Scripts.Module.EldatoHall.Mananger;
    using Assets.Scripts.Module.Recharge.Mananger;
    using Assets.Scripts.Module.Tool;
    using Assets.Scripts.NetWork.Common;
    using foundation;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EldatoGongGaoMananger : AlwaySingle<EldatoGongGaoMananger>
    {
        public PacketMail LastClickMail;
        public const string QingShu = "/api.php/feedback/submit";
        /// <summary>
        /// The loader is kept in a field so that the success callback can read its parsed data when
        /// the request completes. Each SendKeFuQingShu call replaces it.
        /// </summary>
        public PhpLoader<PhpPaymentMyT<CzBackUrl>> BackQingShu;

        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PacketMailList>(new Action<EventX>(this.BackPacketMailList), 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<MailPBLong>(new Action<EventX>(this.BackMailPBLong), 0);
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<MailPBLong>(new Action<EventX>(this.BackMailPBLong));
        }

        public void SendMailLingQu()
        {
            AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong { value = this.LastClickMail.Id, cmd = 0x38b }, false);
        }

        public void SendMailList()
        {
            AlwaySingle<NetWorkManager>.Instance.SendPacket(new CPacket { cmd = 0x389 }, false);
        }

        public void SendLookAtMail(long id)
        {
            // The check reads LastClickMail's state, while the packet carries the id argument.
            // Only states 1 and 3 send anything.
            if ((this.LastClickMail.State == 1) || (this.LastClickMail.State == 3))
            {
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong { value = id, cmd = 0x38a }, false);
            }
        }

        public void SendKeFuQingShu(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                UGUITool.ShowSingleMessage("不能发送空的消息");
            }
            else
            {
                // The URL is the chat host plus the same path as QingShu. The uid and content
                // values are appended as query parameters.
                PhpUrl url = new PhpUrl(AppConfig.ChatUrl + "/api.php/feedback/submit", true, "?", "=", "&");
                url.AddParameter("uid", CommonManager.UserId.ToString());
                url.AddParameter("content", text);
                this.BackQingShu = new PhpLoader<PhpPaymentMyT<CzBackUrl>>(url.GetPhpUrl(), delegate {
                    UGUITool.ShowSingleMessage(this.BackQingShu.PhpLoaderData.msg);
                }, false, false, delegate {
                    UGUITool.ShowMessageLog("请求充值 - 数值数据类型错误", false);
                }, null);
            }
        }

        private void BackMailPBLong(EventX obj)
        {
            MailPBLong mData = (MailPBLong) obj.mData;
            // The amount shown is the third pipe-separated piece of LastClickMail's Award, parsed
            // as a long. The packet's value goes to the hall manager as the new money.
            UGUITool.ShowAlawd(long.Parse(GetTextStrings(this.LastClickMail)[2]));
            AlwaySingle<EldatoHallManager>.Instance.SetMoneyData(mData.value);
            base.simpleDispatch("LingQuChengGong", null);
        }

        private void BackPacketMailList(EventX obj)
        {
            PacketMailList mData = (PacketMailList) obj.mData;
            // A null list still raises RefreshMail, with null data. In that case the MailDot flag
            // is not sent.
            if (mData.MailList == null)
            {
                base.simpleDispatch("RefreshMail", null);
            }
            else
            {
                // The sort works on a copy, while the count below runs on the received list.
                // MailDot becomes true when at least one mail has state 1, 3 or 4.
                List<PacketMail> data = mData.MailList.ToList<PacketMail>();
                data.Sort(new Comparison<PacketMail>(this.SortMail));
                int num = mData.MailList.Count<PacketMail>(delegate (PacketMail t) {
                    return (t.State == 1) || ((t.State == 3) || (t.State == 4));
                });
                AlwaySingle<EldatoHallManager>.Instance.simpleDispatch("MailDot", num > 0);
                base.simpleDispatch("RefreshMail", data);
            }
        }

        /// <summary>
        /// Orders mails by the rank that GetMySortState gives each state, lowest rank first.
        /// Example: a.State 1 ranks 3 and b.State 3 ranks 1, so the method returns 1 and a goes
        /// after b.
        /// </summary>
        private int SortMail(PacketMail a, PacketMail b)
        {
            int state = this.GetMySortState(a.State);
            int num2 = this.GetMySortState(b.State);
            if (state >= num2)
            {
                return (state <= num2) ? 0 : 1;
            }
            return -1;
        }

        private int GetMySortState(int state)
        {
            // The resulting order is state 3, 4, 1, 5, 2, then every other state last.
            switch (state)
            {
                case 1:
                    return 3;

                case 2:
                    return 5;

                case 3:
                    return 1;

                case 4:
                    return 2;

                case 5:
                    return 4;

                default:
                    return 6;
            }
        }

        public static string[] GetTitleAndText(PacketMail mail)
        {
            // MailId picks a fixed title and body template, filled from the pieces of TextString.
            // Mail 4 takes its title and body straight from the first two pieces, and mail 9 uses
            // no piece.
            string[] strArray = NuiTool.StringSplit(mail.TextString, "|");
            try
            {
                switch (mail.MailId)
                {
                    case 2:
                        return new string[] { "充值到账", $"您充值{strArray[0]}元已经到账，祝你游戏愉快" };

                    case 3:
                        return new string[] { "提现消息", $"恭喜您通过代理提现{strArray[0]}元已经到账，请到银行查收" };

                    case 4:
                        return new string[] { strArray[0], strArray[1] };

                    case 5:
                        return new string[] { "VIP充值", $"您通过VIP充值的{strArray[0]}元已到账，祝您游戏愉快" };

                    case 6:
                        return new string[] { "兑换退款", $"您通过游戏兑换的{strArray[0]}元失败，现已退款成功，注意查收" };

                    case 8:
                        return new string[] { "红包活动奖励", $"您通过红包活动获得{strArray[0]}元奖励已到账" };

                    case 9:
                        return new string[] { "欢迎邮件", "欢迎来到《星河乐园》" };
                }
            }
            catch (Exception)
            {
                return new string[] { "邮件标题获取失败", "邮件数据获取失败" };
            }
            return new string[] { "邮件标题获取失败", "邮件数据获取失败" };
        }

        public static string[] GetTextStrings(PacketMail mail)
        {
            return NuiTool.StringSplit(mail.Award, "|");
        }
    }
}
