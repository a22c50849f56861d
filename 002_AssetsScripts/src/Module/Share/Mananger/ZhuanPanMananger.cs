/*
 * Singleton that wraps four web requests under AppConfig.WebUrl + "/api/Luckdraw": draw chances,
 * award list, award records and the draw itself. Each Send method replaces its PhpLoader, sends it
 * and, on completion, dispatches a ZhuanPanEvent, so listeners read the result from that loader's
 * PhpLoaderData. Draws are guarded by IsChouJiangPending. Once both the award list and a draw have
 * loaded, GetIndexAward finds the won award's position and GetJiangPin turns its title into a
 * currency grant or message. A keyed sprite cache is also kept here.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Share.Event;
using Assets.Scripts.Module.Tool;
using UnityEngine;

namespace Assets.Scripts.Module.Share.Mananger
{
    public class ZhuanPanMananger : AlwaySingle<ZhuanPanMananger>
    {

        /// <summary>
        /// Answers false to the base class's keep-across-scene-load option.
        /// </summary>
        protected override bool MyDontDestroyOnLoad
        {
            get { return false; }
        }

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }


        /// <summary>
        /// 转盘牌申请次数
        /// </summary>
        private PhpLoader<ZhuanPanList<ZhuanNumber>> zhuanPanNumber;

        /// <summary>
        /// 转盘牌申请次数
        /// </summary>
        public PhpLoader<ZhuanPanList<ZhuanNumber>> ZhuanPanNumber
        {
            get { return zhuanPanNumber; }
            private set { zhuanPanNumber = value; }
        }

        /// <summary>
        /// 请求转盘拍次数
        /// </summary>
        public void SendZhuanPanNumber()
        {
            PhpUrl zhuanPanNumberUrl = new PhpUrl(AppConfig.WebUrl + "/api/Luckdraw/getChance", true);
            // Each call builds a new loader, so ZhuanPanNumber always refers to the latest
            // request; RefreshNumber listeners read its data.
            ZhuanPanNumber = new PhpLoader< ZhuanPanList<ZhuanNumber>>(zhuanPanNumberUrl.GetPhpUrl(), () =>
            {
                simpleDispatch(ZhuanPanEvent.RefreshNumber, null);
            });
            ZhuanPanNumber.SendPhpUrl();
        }

        /// <summary>
        /// 转盘牌奖品列表
        /// </summary>
        private PhpLoader<ZhuanPanList<ZhuanPanList>> zhuanPanList;

        /// <summary>
        /// 转盘牌奖品列表
        /// </summary>
        public PhpLoader<ZhuanPanList<ZhuanPanList>> ZhuanPanList
        {
            get { return zhuanPanList; }
            private set { zhuanPanList = value; }
        }
        /// <summary>
        /// 请求转盘拍列表
        /// </summary>
        public void SendZhuanPanList()
        {
            string url = AppConfig.WebUrl + "/api/luckdraw/awardsList";
            // With an earlier list present, RefreshInit fires once before that loader is replaced
            // and again when the new one completes.
            if (this.ZhuanPanList != null)
            {
                simpleDispatch(ZhuanPanEvent.RefreshInit, null);
            }
                ZhuanPanList = new PhpLoader<ZhuanPanList<ZhuanPanList>>(url, () =>
                {
                    simpleDispatch(ZhuanPanEvent.RefreshInit, null);
                }, false, true);
            ZhuanPanList.SendPhpUrl();
        }

        /// <summary>
        /// 转盘牌记录
        /// </summary>
        private PhpLoader<ZhuanPanList<ZhuanPanWinning>> zhuanPanWinning;

        /// <summary>
        /// 转盘牌记录
        /// </summary>
        public PhpLoader<ZhuanPanList<ZhuanPanWinning>> ZhuanPanWinning
        {
            get { return zhuanPanWinning; }
            private set { zhuanPanWinning = value; }
        }


        /// <summary>
        /// 发送转盘牌中奖记录
        /// </summary>
        public void SendWinning()
        {
            string url = AppConfig.WebUrl + "/api/Luckdraw/awardRecords";
            // Records are fetched fresh on every call; RefreshWinning marks when ZhuanPanWinning
            // holds the new data.
            ZhuanPanWinning = new PhpLoader<ZhuanPanList<ZhuanPanWinning>>(url, () =>
            {
                simpleDispatch(ZhuanPanEvent.RefreshWinning, null);
            });
            ZhuanPanWinning.SendPhpUrl();
        }
        
        /// <summary>
        /// 转盘随机抽取
        /// </summary>
        private PhpLoader<ZhuanPanRequestForLottery> zhuanPanChouJiang;

        /// <summary>
        /// 转盘随机抽取
        /// </summary>
        public PhpLoader<ZhuanPanRequestForLottery> ZhuanPanChouJiang
        {
            get { return zhuanPanChouJiang; }
            private set { zhuanPanChouJiang = value; }
        }

        /// <summary>
        /// 是否正在抽奖
        /// </summary>
        private bool isChouJiangPending = false;

        /// <summary>
        /// 是否正在抽奖
        /// </summary>
        public bool IsChouJiangPending
        {
            get { return isChouJiangPending; }
            set { isChouJiangPending = value; }
        }
        /// <summary>
        /// 请求转盘随机抽取
        /// </summary>
        public void SendRequestForLottery()
        {
            // A true flag means a draw is already in flight, and further
            // requests are ignored until it is cleared.
            if (IsChouJiangPending)
            {
                return;
            }
            // Set before sending, so a second call while the request is out returns at once.
            IsChouJiangPending = true;
            PhpUrl zhuanPanNumberUrl = new PhpUrl(AppConfig.WebUrl + "/api/Luckdraw/draw", true);
            ZhuanPanChouJiang = new PhpLoader<ZhuanPanRequestForLottery>(zhuanPanNumberUrl.GetPhpUrl(), () =>
            {
                // Any code other than 1 counts as a refused draw: the guard is cleared and the
                // server's msg is shown.
                if (ZhuanPanChouJiang.PhpLoaderData.code != 1)
                {
                    IsChouJiangPending = false;
                    UGUITool.ShowSingleMessage(ZhuanPanChouJiang.PhpLoaderData.msg);
                    return;
                }
                // On success the guard stays set; whoever handles ZhuanPanChouJiang must set
                // IsChouJiangPending back to false once the spin ends, or no later draw is sent.
                simpleDispatch(ZhuanPanEvent.ZhuanPanChouJiang, null);
            }, errorAction: () =>
            {
                // The error path also clears the guard, so a failed request does not block later
                // draws.
                IsChouJiangPending = false;
                UGUITool.ShowSingleMessage("次数不足");
            });
            ZhuanPanChouJiang.SendPhpUrl();
        }

        /// <summary>
        /// 保存加载下来的图片
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Sprite> BaBaZhuanPanDeHuanCun = new System.Collections.Generic.Dictionary<string, Sprite>();

        /// <summary>
        /// 设置转盘牌的缓存
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="sprite">图片</param>
        public void SetBaBaZhuanPanDeHuanCun(string key, Sprite sprite)
        {
            BaBaZhuanPanDeHuanCun[key] = sprite;
        }

        /// <summary>
        /// 查找图片
        /// </summary>
        /// <param name="key">key</param>
        public Sprite GetBaBaZhuanPanDeHuanCun(string key)
        {
            // A missing key yields null instead of throwing, so callers must check for null.
            if (!BaBaZhuanPanDeHuanCun.ContainsKey(key))
            {
                return null;
            }
            return BaBaZhuanPanDeHuanCun[key];
        }

        /// <summary>
        /// 获取选中Index
        /// </summary>
        public int GetIndexAward()
        {
            //获取Index
            for (int i = 0; i < ZhuanPanList.PhpLoaderData.data.awards.Length; i++)
            {
                if (ZhuanPanList.PhpLoaderData.data.awards[i].id == ZhuanPanChouJiang.PhpLoaderData.data.awardId)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// 获得奖品
        /// </summary>
        public void GetJiangPin()
        {
            var index = GetIndexAward();
            var gitName = ZhuanPanList.PhpLoaderData.data.awards[index].title;
            // This exact title only shows itself as a message and grants nothing.
            if (gitName == "谢谢惠顾")
            {
                UGUITool.ShowSingleMessage(gitName);
                return;
            }
            // Splits the title into its digits and its remaining text: "100钻石" gives urlNumber
            // "100" and adress "钻石". Digits from anywhere are joined, and int.Parse throws if they
            // exceed the int range.
            var urlNumber = System.Text.RegularExpressions.Regex.Replace(gitName, "[^0-9]+", "");
            var adress = System.Text.RegularExpressions.Regex.Replace(gitName, "[0-9]+", "");
            // A title with digits but a unit other than the three checked below ends with no grant
            // and no message.
            if (urlNumber != string.Empty)
            {
                if (adress == "钻石")
                {
                    // ShowCurrency receives the parsed amount; its callback writes the manager's
                    // current Masonry back through SetMasonry as an int.
                    CurrencyManager.Instance.ShowCurrency(CurrencyType.Masonry, int.Parse(urlNumber), () =>
                    {
                        CurrencyManager.Instance.SetMasonry(System.Convert.ToInt32(CurrencyManager.Instance.Masonry));
                    });
                    return;
                }
                
                if (adress == "金币")
                {
                    // Same pattern as the Masonry branch, using Money and SetMoney.
                    CurrencyManager.Instance.ShowCurrency(CurrencyType.Money, int.Parse(urlNumber), () =>
                    {
                        CurrencyManager.Instance.SetMoney(System.Convert.ToInt32(CurrencyManager.Instance.Money));
                    });
                    return;
                }
                
                if (adress == "万金币")
                {
                    //以万为单位的 要加4个0
                    urlNumber += "0000";
                    //更新状态
                    CurrencyManager.Instance.ShowCurrency(CurrencyType.Money, int.Parse(urlNumber), () =>
                    {
                        CurrencyManager.Instance.SetMoney(System.Convert.ToInt32(CurrencyManager.Instance.Money));
                    });
                    return;
                }

               
            }
            else
            {
                // A title without digits is shown whole in the message, and no currency is granted
                // here.
                UGUITool.ShowSingleMessage("恭喜您获得" + gitName);
            }
        }



    }
}
