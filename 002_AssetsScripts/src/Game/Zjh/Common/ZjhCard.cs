/*
 * Drives one card's display on the Zjh table. A packed card code is split into suit and rank, and
 * the matching sprites are loaded and shown. The card is turned face up or down by rotating its
 * first child. Awake caches that child as ScaleRotation, so SetCardState and the flip animation
 * depend on Awake having run. SetCardTypeToCloseCard deals a new face-down card, SetMask and
 * SetWhite darken or clear the cover, and SetMoveTargetList moves the card along a path of scene
 * objects.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using DG.Tweening;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Zjh.Common
{
    public class ZjhCard : MonoBehaviour
    {
        /// <summary>
        /// 所有卡牌的背景
        /// </summary>
        public Image ImgWhiteBg;
        /// <summary>
        /// 蒙板
        /// </summary>
        public Image ImgCover;
        /// <summary>
        /// 数值
        /// </summary>
        public Image ImgCardValue;
        /// <summary>
        /// 西的小图标
        /// </summary>
        public Image ImgCardCorol;
        /// <summary>
        /// 方片、梅花卡牌
        /// </summary>
        public Image ImgCardHead;
        /// <summary>
        /// 大王小王改用此控件
        /// </summary>
        public Image ImgKingColor;
        /// <summary>
        /// 人头 牌
        /// </summary>
        public Image ImgCardHeadPerson;
        /// <summary>
        /// 卡牌背面
        /// </summary>
        public Image ImgBack;


        /// <summary>
        /// 牌的数值
        /// </summary>
        public int MyGetCardTex { get; protected set; }
        /// <summary>
        /// 牌的颜色
        /// </summary>
        public int MyColor      { get; private set; }
        /// <summary>
        /// 牌的值（有多少）
        /// </summary>
        public int Value        { get; private set; }
        /// <summary>
        /// 纸牌的翻转
        /// </summary>
        protected RectTransform ScaleRotation;

        private void Awake()
        {
            InitMyLogic();
        }

        private void Enable()
        {
            InitMyLogic();
        }

        #region 公开接口：SetCardTypeToCloseCard()改变牌显示初始化  SetMask()手牌显示比较蒙板  SetWhite()提示牌显示
        /// <summary>
        /// Loads the face first and then forces Close, because SetCardValue hides the back image
        /// and Close shows it again and resets the rotation.
        /// </summary>
        public void SetCardTypeToCloseCard(int cardText)
        {
            MyGetCardTex = cardText;
            SetCardValue();
            SetCardState(ZjhCardStateEnum.Close);
        }
        public void SetMask()
        {
            // The cover is found by path under the first child, not through ImgCover, and is shown
            // as 65% opaque black so the face looks dimmed.
            var img = transform.GetChild(0).Find("Cover").GetComponent<Image>();
            img.gameObject.SetActive(true);
            img.color = new Color(0, 0, 0, 0.65f);
            img.enabled = true;
        }
        public void SetWhite()
        {
            // Keeps the cover object active but disables its Image component, so nothing is drawn
            // while its color goes back to opaque white.
            var img = transform.GetChild(0).Find("Cover").GetComponent<Image>();
            img.gameObject.SetActive(true);
            img.color = new Color(1, 1, 1, 1);
            img.enabled = false;
        }
        #endregion

        /// <summary>
        /// 设置纸牌状态
        /// 打开、关闭、动画过程
        /// </summary>
        /// <param name="state"></param>
        public virtual void SetCardState(ZjhCardStateEnum state)
        {
            // Open and Close snap at once: a Y rotation of -180 shows the face side and 0 shows
            // the back. ScaleRotation must already be set by Awake or these cases hit a null
            // reference.
            switch (state)
            {
                case ZjhCardStateEnum.Open:
                    ScaleRotation.eulerAngles = new Vector3(0, -180, 0);
                    ImgBack.gameObject.SetActive(false);
                    break;
                case ZjhCardStateEnum.Close:
                    ScaleRotation.eulerAngles = new Vector3(0, 0, 0);
                    ImgBack.gameObject.SetActive(true);
                    break;
                case ZjhCardStateEnum.CloseToOpen:
                    AnimationCloseToOpen();
                    break;
            }
        }

        /// <summary>
        /// Starts a coroutine, so it returns at once and the card keeps moving over later frames.
        /// </summary>
        public void SetMoveTargetList(List<GameObject> route,Vector3 endVector3,float routeTime)
        {
            StartCoroutine(TweenMoveRoute(route,endVector3,routeTime));
        }


        /// <summary>
        /// 设置牌面的值
        /// </summary>
        protected void SetCardValue()
        {
            // The suit sits above the low byte and the rank in it: for example 0x20C gives MyColor
            // 2 and Value 12.
            MyColor = MyGetCardTex >> 8;
            Value = MyGetCardTex & 0xff;

            ImgBack.gameObject.SetActive(false);
            ImgWhiteBg.gameObject.SetActive(true);

            // Out-of-range codes show the back, but the sprite loading below still runs with those
            // values.
            if (Value <= 0 || Value > 17 || MyColor < 0 || MyColor > 5)
            {
                SetCardState(ZjhCardStateEnum.Close);
            }

            // Suits up to 4 use the normal face layout; any larger suit takes the king branch.
            if (MyColor <= 4)
            {
                // Ranks above 10 get the person picture in place of the small head icon. The rank
                // sprite set is picked by MyColor % 2, so suits 1 and 3 share one set and 0, 2 and
                // 4 the other.
                if (Value > 10)
                {
                    ImgCardHeadPerson.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/cardHead_person_" + MyColor + "_" + Value);
                    ImgCardValue.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/cardValue_" + (MyColor % 2) + "_" + Value);
                    ImgCardCorol.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/cardCorol_" + MyColor);

                    ImgCardHead.gameObject.SetActive(false);
                    ImgCardHeadPerson.gameObject.SetActive(true);
                }
                else
                {
                    ImgCardHead.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/head_" + MyColor);
                    ImgCardValue.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/cardValue_" + (MyColor % 2) + "_" + Value);
                    ImgCardCorol.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/cardCorol_" + MyColor);

                    ImgCardHead.gameObject.SetActive(true);
                    ImgCardHeadPerson.gameObject.SetActive(false);
                }

                // Resizes each image to its newly loaded sprite, so sizes left over from a
                // previous card are replaced.
                ImgCardHead.SetNativeSize();
                ImgCardValue.SetNativeSize();
                ImgCardCorol.SetNativeSize();
                ImgKingColor.SetNativeSize();

                ImgKingColor.gameObject.SetActive(false);
                ImgCardValue.gameObject.SetActive(true);
                ImgCardCorol.gameObject.SetActive(true);
            }
            else
            {
                // King art is indexed by Value - 15, so a Value of 16 loads king_1 and kingHead_1.
                ImgKingColor.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/king_" + (Value - 15));
                ImgCardHeadPerson.sprite = ResourceManager.LoadABSprite("Common/Poker/Image/Card/kingHead_" + (Value - 15));

                ImgKingColor.gameObject.SetActive(true);
                ImgCardValue.gameObject.SetActive(false);
                ImgCardCorol.gameObject.SetActive(false);
                ImgCardHead.gameObject.SetActive(false);
                ImgCardHeadPerson.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 移动协成
        /// </summary>
        /// <param name="route"></param>
        /// <param name="endVector3"></param>
        /// <param name="routeTime"></param>
        /// <returns></returns>
        protected IEnumerator TweenMoveRoute(List<GameObject> route, Vector3 endVector3, float routeTime)
        {
            // Starts at index 1, so route[0] is never a target. Each leg tweens over routeTime,
            // but the next leg starts after 75% of it, so legs overlap: with routeTime 0.4 a new
            // target is set every 0.3 s. With zero or one entries the card goes straight to
            // endVector3.
            for (int i = 1; i < route.Count; i++)
            {
                GameObject point = route[i];
                this.gameObject.transform.DOMove(point.transform.position,routeTime);
                yield return new WaitForSeconds(routeTime * 0.75f);
            }
            gameObject.transform.DOMove(endVector3, routeTime);
        }

        /// <summary>
        /// 第一次同步炸金花的变量到画面上
        /// </summary>
        private void InitMyLogic()
        {
            ScaleRotation = transform.GetChild(0).GetComponent<RectTransform>();
            ImgCover.color = Color.white;
            ImgCover.gameObject.SetActive(false);
        }


        /// <summary>
        /// 翻牌动画
        /// </summary>
		private void AnimationCloseToOpen()
        {
            if (ImgBack == null)
            {
                return;
            }
            // Shows the back and resets the rotation first, so the flip starts from the closed
            // pose even if the card was already open.
            ImgBack.gameObject.SetActive(true);

            if (ScaleRotation == null)
            {
                return;
            }

            ScaleRotation.eulerAngles = new Vector3(0f, 0f, 0f);

            try
            {
                // A failed sound is only logged, so the flip still runs.
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/show");
            }
            catch (System.Exception)
            {
                GameDebug.LogGame("播放音效失败");
            }

            // The first 0.15 s half turns the card edge-on at -90. Only then is the back hidden,
            // and a second 0.15 s half finishes at -180, so the face swap happens while the card
            // has no visible width.
            ScaleRotation.DOLocalRotate(new Vector3(0, -90, 0), 0.15f).onComplete =
                () =>
                {
                    ImgBack.gameObject.SetActive(false);
                    ScaleRotation.DOLocalRotate(new Vector3(0, -180, 0), 0.15f);
                };
        }
    }

}
