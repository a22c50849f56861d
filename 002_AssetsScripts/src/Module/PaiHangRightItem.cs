/*
 * Fills one leaderboard row from a PBRank and slides the row in. The scroll view's
 * RefreshChildData passes the row data to SetItemValue. That method writes the nick, VIP level,
 * the manager's last requested rank type and the value, loads the head and frame sprites through
 * EldatoPaiHangMananger, maps the rank to RankText, and then starts the entry animation.
 */
using System.Collections;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module
{
    public class PaiHangRightItem : ViewItem
    {
        public Image HeadImg;
        public Image HeadImgBox;
        public Text TextVip;
        public Text TextId;
        public Text TextType;
        public Text TextValue;
        public Text RankText; //排名
        public PBRank MyPbRankData;
        public bool IsMine;
        /// <summary>
        /// Set once the slide-in starts and never cleared here, so each item animates at most once.
        /// </summary>
        private bool _isAnimation;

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
            SetItemValue((PBRank) data);
        }

        //设置数据
        public void SetItemValue(PBRank data)
        {
            MyPbRankData = data;
            TextId.text =MyPbRankData.nick;
           
            //加载头像和头像框
            AlwaySingle<EldatoPaiHangMananger>.Instance.SetHeadAndFream(HeadImg, HeadImgBox, MyPbRankData.portrait,
                MyPbRankData.headFrame);

            TextVip.text = MyPbRankData.vip.ToString();
            TextType.text = AlwaySingle<EldatoPaiHangMananger>.Instance.LastRankType.ToString();
            // The value is shown divided by a thousand with two decimals, so 12345 is displayed as
            // "12.35".
            TextValue.text = (MyPbRankData.value/1000d).ToString("f2");

            // Ranks 1, 2 and 3 become "a", "b" and "c", and 0 becomes "d". Any other rank, such as
            // 7, is shown as its number.
            var i = MyPbRankData.rank.ToString();

            if (i == "1")
            {
                i = "a";
            }

            if (i == "2")
            {
                i = "b";
            }

            if (i == "3")
            {
                i = "c";
            }

            if (i == "0")
            {
                i = "d";
            }


            RankText.text = i;

            Animation();
        }

        private void Animation()
        {
            // The player's own row never slides in.
            if (IsMine || _isAnimation)
                return;

            _isAnimation = true;
            // Existing tweens are killed before the position is reset, so an earlier move cannot
            // fight the new start position.
            transform.DOKill();
            transform.localPosition = new Vector3(1000, transform.localPosition.y, 0);
              StartCoroutine(WaitItem());
        }

        private IEnumerator WaitItem()
        {
            // Rows start one after another, so the row at ViewItemIndex 4 waits 0.2 + 4 × 0.05 =
            // 0.4 seconds before moving from x 1000 to 329 over 0.2 seconds.
            yield return new WaitForSeconds(0.2f + ViewItemIndex*0.05f);
            transform.DOLocalMoveX(329, 0.2f);
        }
    }
}
