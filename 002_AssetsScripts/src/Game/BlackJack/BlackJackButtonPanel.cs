/*
 * Drives the blackjack action buttons and the bet slider for the local player. Init wires the
 * slider, the step buttons and the confirm button, and it reads the bet limits from the last
 * selected room type. OnSliderValueChange turns the slider position into a bet, stores it in chip
 * and shows it on the third button. OnBetConfirmClick then sends that chip value to the server.
 * SetBtn shows, labels or greys the buttons depending on which actions are present, and it
 * attaches those actions one fixed update later; DisableBtn greys, hides and detaches them all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BlackJack;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BlackJack
{
    public class BlackJackButtonPanel : NBasePanel
    {
        #region 界面元素定义

        /// <summary>
        /// Action buttons. SetBtn reads text and onBtn by the same index, so both arrays need at
        /// least this many entries. OnSliderValueChange writes its label to the child text of
        /// element 2.
        /// </summary>
        public Image[] btn;

        public Slider chipSlider;

        public Button AddBtn;

        public Button ReduceBtn;

        /// <summary>
        /// Both limits use the same units as chip; OnSliderValueChange divides them by 1000 before
        /// showing them.
        /// </summary>
        public int minChip = 0; //最小下注
        public int maxChip = 0; //最大下注

        /// <summary>
        /// Set only by OnSliderValueChange, as the displayed amount times 1000, and sent unchanged
        /// by OnBetConfirmClick.
        /// </summary>
        public long chip; //自己的注码

        public GameObject protect;

        public Button btnBetConfirm;
        #endregion

        #region 系统函数

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        public void Init()
        {
            chipSlider.onValueChanged.AddListener(value => { OnSliderValueChange(value); });

            AddBtn.onClick.RemoveAllListeners();
            ReduceBtn.onClick.RemoveAllListeners();
            // Each step moves the slider by 0.0035. Assigning chipSlider.value also raises
            // onValueChanged, which runs the same handler through the listener added above.
            AddBtn.onClick.AddListener(() => { OnSliderValueChange(chipSlider.value += 0.0035f); });
            ReduceBtn.onClick.AddListener(() => { OnSliderValueChange(chipSlider.value -= 0.0035f); });

            btnBetConfirm.onClick.RemoveAllListeners();
            btnBetConfirm.onClick.AddListener(OnBetConfirmClick);
            // The limits come from the room chosen in the hall, so Init must run after a room has
            // been selected.
            minChip = AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote;
            maxChip = AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.topNote;
        }

        public void SetBtn(string[] text, Action[] onBtn, bool isMe)
        {
            if (!isMe)
            {
                foreach (var b in btn)
                {
                    b.gameObject.SetActive(false);
                }

                return;
            }

            foreach (var image in btn)
            {
                image.gameObject.SetActive(true);
            }

            GameDebug.Log(string.Format("BlackJack btn len:{0} onBtn len:{1} {2}", btn.Length, onBtn.Length,
                string.Join(",", text)));
            for (int i = 0; i < btn.Length; i++)
            {
                GameDebug.Log(string.Format("BlackJack SetBtn i={0} {1} text:{2} onBtn:{3}", i, btn[i].name, text[i],
                    onBtn[i]));
                // A null action marks a choice that is not available: its label is blanked, the
                // button is greyed, and the gradient and outline are turned off.
                if (onBtn[i] != null)
                {
                    btn[i].transform.GetChild(0).GetComponent<Text>().text = text[i];
                    btn[i].SetGrey(false);
                    btn[i].transform.GetChild(0).GetComponent<UiCustomTextGradient>().enabled = true;
                    btn[i].transform.GetChild(0).GetComponent<Outline>().enabled = true;
                }
                else
                {
                    btn[i].transform.GetChild(0).GetComponent<Text>().text = "";
                    btn[i].SetGrey(true);

                    btn[i].transform.GetChild(0).GetComponent<UiCustomTextGradient>().enabled = false;
                    btn[i].transform.GetChild(0).GetComponent<Outline>().enabled = false;
                }
            }

            // Listeners are attached one fixed update later by the coroutine, not here. Because it
            // uses +=, repeated calls add handlers again until DisableBtn destroys the listener
            // component.
            StartCoroutine(AddListener(onBtn));
        }

        public IEnumerator AddListener(Action[] onBtn)
        {
            yield return new WaitForFixedUpdate();
            for (int i = 0; i < btn.Length; i++)
            {
                if (onBtn[i] != null)
                {
                    UGUIEventTriggerListener.Get(btn[i].gameObject).onNotParameterClick += onBtn[i];
                }
            }
        }

        private void OnSliderValueChange(float value)
        {
            GameDebug.LogGreen("測試滑條值！！！！" + value);
            var maxChip1 = maxChip / 1000f;
            var minChip1 = minChip / 1000f;
            float allMoney;
            // The balance is parsed from the first player's money label; if parsing fails,
            // allMoney is 0.
            float.TryParse(
                AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel))
                    .player[0].money.text, out allMoney);
            // The slider fraction scales the span between the minimum and the lesser of the
            // maximum and the balance. The result is truncated to whole units before the minimum
            // is added, and a fraction at or below 0.08 counts as 0. Example: minChip 1000,
            // maxChip 100000, balance 50 and value 0.5 give (50 - 1) * 0.5 = 24.5, truncated to
            // 24, plus 1 = 25, so chip is 25000.
            float tempChip = (int)((Math.Min(maxChip1, allMoney) - minChip1) * (value <= 0.08f ? 0 : value)) +
                             minChip1;
            chip = (long)(tempChip * 1000);
            btn[2].transform.GetChild(0).GetComponent<Text>().text = string.Format("下注{0}", (int)tempChip);

            // Keeps the slider from resting below 0.08, the position that shows the minimum bet.
            if (value <= 0.08f)
            {
                chipSlider.value = 0.08f;
            }
        }

        #endregion

        #region 按钮事件
        /// <summary>
        /// Hides the slider and sends chip as the last slider change left it, or the field's
        /// earlier value if the slider never moved.
        /// </summary>
        private void OnBetConfirmClick()
        {
            chipSlider.gameObject.SetActive(false);
            AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong
            {
                cmd = 1301,
                value = chip
            }, false);
        }
        #endregion
        
        /// <summary>
        /// Reverses SetBtn: it greys every button, turns off the text effects, destroys the event
        /// listener holding the added actions, and hides the buttons and the slider.
        /// </summary>
        public void DisableBtn()
        {
            GameDebug.LogGreen("DisableBtn start");
            chipSlider.gameObject.SetActive(false);
            for (int i = 0; i < btn.Length; i++)
            {
                btn[i].SetGrey(true);
                btn[i].transform.GetChild(0).GetComponent<UiCustomTextGradient>().enabled = false;
                btn[i].transform.GetChild(0).GetComponent<Outline>().enabled = false;
                UnityEngine.Object.Destroy(btn[i].GetComponent<UGUIEventTriggerListener>());
            }

            foreach (var image in btn)
            {
                image.gameObject.SetActive(false);
            }

            GameDebug.LogGreen("DisableBtn end");
        }
    }
}
