/*
 * Reply shapes for the payment web calls: each carries a status code and a message around either
 * one payload or an array of them, alongside the price-list row and the result of creating an
 * order.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.Module.Recharge.Mananger
{
    public class PhpPaymentNormalMyT<T>
    {
        public int code;
        public string msg;
        public T data;
    }
    public class PhpPaymentMyT<T>
    {
        public int code;
        public string msg;
        public T[] data;
    }

    /// <summary>
    /// One price-list row; the recharge lists read coin or diamond as the amount and cash as the
    /// price, and show the matching gift only when bind is 1.
    /// </summary>
    public class PhpMoneyOrMasryListData
    {
        // 人民币
        public int cash;

        // 钻石
        public int diamond;

        // 赠送钻石
        public int givediamond;

        // 金币
        public int coin;

        // 赠送金币
        public int givecoin;

        public int bind;

        public int applePay;
    }

    public class CreatePayment
    {
        public int code;
        public string msg;
        public CreatePaymentData data;
    }

    public class CreatePaymentData
    {
        public string queryurl;
        public bool applePay;
        public string orderid;
        public string payUrl;
    }
}
