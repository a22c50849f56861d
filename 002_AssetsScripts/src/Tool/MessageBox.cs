/*
 * Holds the program's fixed UI strings in three tables keyed by int: dialog messages, floating
 * toast messages and waiting-screen messages. The tables are filled in Init of the AlwaySingle
 * instance.
 */
using Assets.Scripts.Core.UI;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.Tool
{
    public class MessageBox : AlwaySingle<MessageBox>
    {
        /// <summary>
        /// Keys are not filled in beyond those set in Init; reading a missing one through the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, string> MessageText = new Dictionary<int, string>();
        public Dictionary<int, string> MessageFloatText = new Dictionary<int, string>();
        public Dictionary<int, string> WaitingText = new Dictionary<int, string>();

        protected override void Init()
        {
            // Indexer assignment is used throughout, so running Init again overwrites entries
            // instead of throwing on duplicate keys.
            MessageText[0] = "您没有勾选用户协议，无法登录";
            MessageText[1] = "这是一个单按钮弹窗，";


            MessageFloatText[0] = "调起微信失败 ...";
            MessageFloatText[1] = "登录超时 ...";



            MessageFloatText[101] = "你正在抽奖中 ...";

            MessageFloatText[202] = "转盘可以模拟 ...中奖数据都是虚拟假数据 ...";

            MessageFloatText[203] = "创建房间没有数据，所以积分房创建，创建，切换都是一样的...";

            MessageFloatText[204] = "积分房加载超时";



            MessageFloatText[301] = "您的礼券不足";
            MessageFloatText[302] = "您还没有选择奖品哦";



            WaitingText[0] = "正在登录游戏中 ...";
            WaitingText[1] = "正在重连请稍后 ...";
            WaitingText[2] = "正在认证请稍后 ...";
            WaitingText[3] = "正在发起支付 ...";
            WaitingText[4] = "网络异常，正在尝试重新连接 ...";
            WaitingText[5] = " 正在登录，请稍后...";
            WaitingText[6] = "";
            WaitingText[7] = "正在连接网络，请稍后...";
            WaitingText[8] = "正在请求回放数据，请稍后 ...";

            WaitingText[202] = "请求网络数据中 ...";

            WaitingText[203] = "正在加载数据中 ...";

            WaitingText[204] = "正在进入房间,请等待 ...";
            WaitingText[205] = "正在重连房间,请稍后 ...";
            WaitingText[206] = "正在购买房间,请等待 ...";
            WaitingText[207] = "正在保存设置,请等待 ...";
            // Key 4 was already set above; this later assignment replaces it, so this text is the
            // one stored.
            WaitingText[4] = "游戏过于火爆，为您玩命加载中!请耐心等待...";
            WaitingText[208] = "连接中,请等待 ...";
            WaitingText[300] = "连接中,请等待 ...";

        }

        protected override void OnReset()
        {
        }
    }
}
