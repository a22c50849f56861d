/*
 * Controls the action buttons for the local player: hu, double, gang, peng, chi, pass, ting and
 * cancel. It also controls the auto-play notice and the GameTip panels for choosing between
 * several chi or gang options. ShowOptration turns buttons on from server option codes and stores
 * the chi, gang or ting choices. Each click sends its action through GameManager.Instance and
 * hides the buttons again. Ting is two steps: a click enters a pre-ting state on my seat, and
 * cancel backs out of it and restores the ting and pass buttons. The background box and cancel
 * button are placed relative to the cancel button's starting position, shifted 60 px per waiting
 * tile.
 */
using Assets.Scripts.Core.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{
    public class GameState : UIBase
    {
        /// <summary>
        /// 胡
        /// </summary>
        public Button btn_hu;
        /// <summary>
        /// 双倍
        /// </summary>
        public Button btn_double;
        /// <summary>
        /// 杠
        /// </summary>
        public Button btn_gang;
        /// <summary>
        /// 碰
        /// </summary>
        public Button btn_peng;
        /// <summary>
        /// 吃
        /// </summary>
        public Button btn_chi;
        /// <summary>
        /// 过
        /// </summary>
        public Button btn_guo;
        /// <summary>
        /// 取消听牌
        /// </summary>
        public Button btn_cancel;
        /// <summary>
        /// btn听
        /// </summary>
        public Button btn_ting;
        /// <summary>
        /// 选择按钮的框
        /// </summary>
        public RectTransform game_state_bg;
        /// <summary>
        /// 托管提示
        /// </summary>
        public GameObject auto_bg;
        /// <summary>
        /// 托管提示里面的取消按钮
        /// </summary>
        public Button btn_cancel_auto;
        /// <summary>
        /// 游戏提示面板
        /// </summary>
        public GameTip game_tip;

        /// <summary>
        /// These three lists are filled by ShowOptration and read by the click handlers, so a click
        /// must come after the matching option arrived.
        /// </summary>
        private List<int> readyTingCards;
        private List<int> chiSubTypes;
        private List<int> gangValues;
        /// <summary>
        /// True between a ting click and either a cancel or a turn to auto play; it changes what
        /// the cancel button does.
        /// </summary>
        private bool isPreTing;

        /// <summary>
        /// Captured in Start from the cancel button and used as the base position for both the
        /// cancel button and the button box.
        /// </summary>
        private Vector2 anchoredPos;

        void Start()
        {
            btn_hu.onClick.AddListener(OnHuClick);
            btn_double.onClick.AddListener(OnDoubleClick);
            btn_gang.onClick.AddListener(OnGangClick);
            btn_peng.onClick.AddListener(OnPengClick);
            btn_chi.onClick.AddListener(OnChiClick);
            btn_guo.onClick.AddListener(OnGuoClick);
            btn_cancel.onClick.AddListener(OnCancelClick);
            btn_ting.onClick.AddListener(OnTingClick);
            btn_cancel_auto.onClick.AddListener(() =>
            {
                // Closing the auto-play notice sends AutoCard(0) to GameManager.
                GameManager.Instance.AutoCard(0);
            });
            anchoredPos = btn_cancel.GetComponent<RectTransform>().anchoredPosition;
        }

        public void SetAutoCard(bool auto)
        {
            auto_bg.SetActive(auto);
            // Turning auto play on or off also backs out of a pending ready-hand choice, before
            // auto play hides the buttons that the cancel brings back.
            if (isPreTing)
            {
                OnCancelClick();
            }
            if (auto)
            {
                ResetTips(); //自动出牌就重置状态
            }
        }

        /// <summary>
        /// 展示可操作状态
        /// </summary>
        /// <param name="opts"></param>
        public void ShowOptration(int[] opts, int[] tings = null)
        {
            // Codes: 1 gang, 2 peng, 3 chi, 4 ting, 5 hu, 6 pass. Buttons are only turned on here,
            // so any left from earlier stay until ResetState. Double appears with hu only on my
            // own turn.
            foreach (var op in opts)
            {
                if (op == 2)
                {
                    btn_peng.gameObject.SetActive(true);
                }

                if (op == 3)
                {
                    btn_chi.gameObject.SetActive(true);
                    chiSubTypes = GameManager.Instance.gamePanel.seatMine.GetChiSubTypes();
                }

                if (op == 1)
                {
                    btn_gang.gameObject.SetActive(true);
                    gangValues = GameManager.Instance.gamePanel.seatMine.GetGangValues();
                }

                if (op == 4)
                {
                    btn_ting.gameObject.SetActive(true);
                    readyTingCards = tings.toList();
                }

                if (op == 5)
                {
                    btn_hu.gameObject.SetActive(true);
                    btn_double.gameObject.SetActive(GameManager.isMyTurn);
                }

                if (op == 6)
                {
                    btn_guo.gameObject.SetActive(true);
                }
            }

            var TingNum = GameManager.Instance.gamePanel.myTingCount;

            // The box moves 60 px plus 60 px per waiting tile; with myTingCount 2 it sits 180 px
            // left of the base position.
            game_state_bg.anchoredPosition = anchoredPos - new Vector2(60 + 60 * TingNum, 0); //每多一张听牌往左挪动60像素
        }

        /// <summary>
        /// 重置可操作状态
        /// </summary>
        public void ResetState()
        {
            btn_chi.gameObject.SetActive(false);
            btn_double.gameObject.SetActive(false);
            btn_gang.gameObject.SetActive(false);
            btn_guo.gameObject.SetActive(false);
            btn_hu.gameObject.SetActive(false);
            btn_peng.gameObject.SetActive(false);
            btn_ting.gameObject.SetActive(false);

            game_state_bg.anchoredPosition = anchoredPos;
        }

        /// <summary>
        /// 重置一些提示面板的状态
        /// </summary>
        public void ResetTips()
        {
            // Besides the buttons, this hides the tips, destroys the option tiles built for a chi
            // or gang choice, and puts cancel back at its base position.
            ResetState();
            game_tip.ting_tip.SetActive(false);
            game_tip.select_bg.SetActive(false);
            game_tip.select_chi.SetActive(false);
            game_tip.select_gang.SetActive(false);
            GameObjectUtils.DestroyAllChild(game_tip.select_bg, 0);
            btn_cancel.GetComponent<RectTransform>().anchoredPosition = anchoredPos;
            btn_cancel.gameObject.SetActive(false);
        }

        void OnHuClick()
        {
            GameManager.Instance.OperateHu();
            ResetState();
        }

        void OnDoubleClick()
        {
            // Doubling is sent as a discard of the last card in my hand.
            var value = GameManager.Instance.gamePanel.seatMine.GetLastHandCardValue();
            GameManager.Instance.DisCard(value);
            ResetState();
        }

        void OnPengClick()
        {
            GameManager.Instance.OperatePeng();
            ResetState();
        }

        void OnGangClick()
        {
            // With several gang values, one tile is made per value, and its click index picks the
            // value to send. The buttons are hidden right away, but the choice panel stays open
            // until a tile or cancel is clicked.
            if (gangValues.Count == 0)
            {
                GameDebug.LogError("match nil right operation!");
                return;
            }
            if (gangValues.Count > 1)
            {
                game_tip.select_bg.SetActive(true);
                game_tip.select_gang.SetActive(true);
                btn_cancel.gameObject.SetActive(true);
                for (int i = 0; i < gangValues.Count; i++)
                {
                    var chi = Instantiate(game_tip.gang);
                    chi.transform.SetParent(game_tip.select_bg.transform);
                    chi.transform.localScale = Vector3.one;
                    chi.gameObject.SetActive(true);
                    chi.SetGangSprites(gangValues[i], 0);
                    chi.SetOnClickCall((int id) =>
                    {
                        GameManager.Instance.OperateGang(gangValues[id]);
                        ResetTips();
                    }, i);
                }
            }
            else
            {
                GameManager.Instance.OperateGang(gangValues[0]);
            }
            ResetState();
        }

        void OnChiClick()
        {
            if (chiSubTypes.Count == 0)
            {
                GameDebug.LogError("match nil right operation!");
                return;
            }
            // Chi choices follow the same pattern as gang; each tile is drawn from the opponent's
            // last discard and one stored chi subtype.
            if (chiSubTypes.Count > 1)
            {
                game_tip.select_bg.SetActive(true);
                game_tip.select_chi.SetActive(true);
                btn_cancel.gameObject.SetActive(true);
                for (int i = 0; i < chiSubTypes.Count; i++)
                {
                    var chi = Instantiate(game_tip.chi);
                    chi.transform.SetParent(game_tip.select_bg.transform);
                    chi.transform.localScale = Vector3.one;
                    chi.gameObject.SetActive(true);
                    chi.SetChiSprites(GameManager.otherDisCard, chiSubTypes[i]);
                    chi.SetOnClickCall((int id) =>
                    {
                        GameManager.Instance.OperateChi(chiSubTypes[id]);
                        ResetTips();
                    }, i);
                }
            }
            else
            {
                GameManager.Instance.OperateChi(chiSubTypes[0]);
            }
            ResetState();
        }

        public void OnGuoClick()
        {
            GameManager.Instance.OperateGuo();
            ResetState();
        }

        void OnCancelClick()
        {
            // In pre-ting, cancel undoes my seat's ting preview and brings back the ting and pass
            // buttons. Otherwise, for example during a chi or gang choice, it sends a pass and
            // clears every tip.
            if (isPreTing)
            {
                GameManager.Instance.gamePanel.seatMine.SetPreTingCancel();
                game_tip.ting_tip.SetActive(false);
                isPreTing = false;
                GameManager.Instance.gamePanel.seatMine.CancelTingInfo();
                btn_ting.gameObject.SetActive(true);
                btn_guo.gameObject.SetActive(true);
                btn_cancel.GetComponent<RectTransform>().anchoredPosition = anchoredPos;
                btn_cancel.gameObject.SetActive(false);
            }
            else
            {
                GameManager.Instance.OperateGuo();
                ResetTips();
            }
        }

        void OnTingClick()
        {
            // The option buttons are hidden while my seat marks the tiles stored from option 4.
            // Cancel stays at its base position as the only way back.
            ResetState();
            game_tip.ting_tip.SetActive(true);
            btn_cancel.GetComponent<RectTransform>().anchoredPosition = anchoredPos;
            btn_cancel.gameObject.SetActive(true);
            isPreTing = true;
            GameManager.Instance.gamePanel.seatMine.SetPreTing(readyTingCards);
        }

        public void SetCancelPos(int tingNum)
        {
            // Used on reconnect to shift cancel by the same 60 + 60*n px rule as the button box.
            btn_cancel.GetComponent<RectTransform>().anchoredPosition = anchoredPos - new Vector2(60 + 60 * tingNum, 0);
        }
    }
}
