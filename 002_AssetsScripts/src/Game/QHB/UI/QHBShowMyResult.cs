/*
 * Fills the round's result display: the lucky player's card, the local user's own card, and a
 * scroll list of amounts. The user's card shows a lucky or a thanks image, chosen by whether the
 * user's roleId matches the lucky player's. Each card sets text and sprites at once. It then uses
 * a one-second DOScale as a timer before swapping the closed image for the open one and sliding
 * the move image up. Amounts are divided by 1000 for display, and the list is padded to at least
 * ten entries before it is shown.
 */
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.QHB;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.QHB.UI
{
    public class QHBShowMyResult : MonoBehaviour
    {
        public BaseScrollView BaseScrollView;

        /// <summary>
        /// 获取运气王昵称
        /// </summary>
        public Text LuckName;

        /// <summary>
        /// 获取运气王红包数量
        /// </summary>
        public Text LuckyMoneye;

        /// <summary>
        /// 获取运气王头像icon
        /// </summary>
        public Image LuckIcon;

        /// <summary>
        /// 获取运气王头像边框icon
        /// </summary>
        public Image LuckIconKuang;

        /// <summary>
        /// 获取运气王打开图
        /// </summary>
        public GameObject LuckyOpen;

        /// <summary>
        /// 获取运气王关闭图
        /// </summary>
        public GameObject LuckyClose;

        /// <summary>
        /// 获取运气王滑动图
        /// </summary>
        public GameObject LuckyMove;

        /// <summary>
        /// 领取结果
        /// </summary>
        public GameObject MyLuckResult;

        /// <summary>
        /// 领取到的昵称
        /// </summary>
        public Text MyLuckName;

        /// <summary>
        /// 领取到的红包数量
        /// </summary>
        public Text MyLuckyMoneye;

        /// <summary>
        /// 领取到的Icon
        /// </summary>
        public Image MyLuckIcon;

        /// <summary>
        /// 领取到的Icon框
        /// </summary>
        public Image MyLuckIconKuang;

        /// <summary>
        /// 领取到的打开图
        /// </summary>
        public GameObject MyLuckyOpen;

        /// <summary>
        /// 领取到的关闭图
        /// </summary>
        public GameObject MyLuckyClose;

        /// <summary>
        /// 领取到的滑动图
        /// </summary>
        public GameObject MyLuckyMove;

        /// <summary>
        /// 设置运气王数据
        /// </summary>
        public void SetLuckData(PlayerBase player, long LuckMoney)
        {
            LuckName.text = player.nick_name;
            // Icon and frame sprites are loaded from paths built by appending the player's
            // head_icon and head_frame values.
            LuckIcon.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + player.head_icon);
            LuckIconKuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + player.head_frame);

            // The amount is shown in thousands with two decimals: 2500 shows as "2.50".
            LuckyMoneye.text =( LuckMoney/1000f).ToString("#0.00");
            transform.DOScale(Vector3.one, 1).onComplete = () =>
            {
                LuckyOpen.SetActive(true);
                LuckyClose.SetActive(false);
                LuckyMove.SetActive(true);
                // DOLocalMoveY moves to an absolute local y of 15 over half a second, not by an
                // offset of 15.
                LuckyMove.transform.DOLocalMoveY(15, 0.5f);
            };
        }

        /// <summary>
        /// 设置自己领取的红包信息
        /// </summary>
        public void SetMyLuckResult(QHBPBHongBaoResult LuckyResult,LoginRole myLoginRole)
        {
            MyLuckResult.gameObject.SetActive(true);
            MyLuckName.text = myLoginRole.nick;
            MyLuckIcon.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + myLoginRole.portrait);
            MyLuckIconKuang.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + myLoginRole.headFrame);
            // LuckyResult.lucky must be set for this roleId comparison, and a match with the local
            // role selects the lucky image.
            if (LuckyResult.lucky.roleId == myLoginRole.roleId)
            {
                MyLuckyMove.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/QHB/Image/lucky");
            }
            else
            {
                MyLuckyMove.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/QHB/Image/thanks");
            }
            transform.DOScale(Vector3.one, 1).onComplete = () =>
              {
                  MyLuckyOpen.SetActive(true);
                  MyLuckyClose.SetActive(false);
                  MyLuckyMove.SetActive(true);
                  // The user's card slides to local y 30, higher than the 15 used on the lucky
                  // card.
                  MyLuckyMove.transform.DOLocalMoveY(30, 0.5f);
              };
        }

        /// <summary>
        /// 设置所有玩家记录
        /// </summary>
        /// <param name="myresult"></param>
        public void SetMyResultData(List<long> myresult)
        {
            // 计算赢的金额
            long AllMoney = 0;
            // The sum is only used in the log line below.
            foreach (long kob in myresult)
            {
                AllMoney += kob;
            }
            Debug.Log("赢钱总共：" + AllMoney + ",一共:" + myresult.Count);
            // 进行垫充
            if (myresult.Count < 10)
            {
                int ParV = 10 - myresult.Count;
                for (int i = 0; i < ParV; i++)
                {
                    myresult.Add(0);
                }
            }

            BaseScrollView.RefreshPrefabs<long>(myresult, true);

        }
    }
}
