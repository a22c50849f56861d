/*
 * Shows one blackjack seat: the name, balance, avatar and frame, a grayed watch state, the bet
 * chips on the table and a turn countdown. OnChip takes a chip from the shared pool, names it
 * after its amount and adds that amount to chipText. RemoveChip and RemoveProtect later fly chips
 * to the banker or back to the head, parse each chip's name to subtract it from chipText, and
 * return the chip to the pool. SetOutPosTimer runs a coroutine that drains timerImg while a marker
 * tween circles it, and RemoveLastPosTimer stops both.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Tools;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Game.BlackJack
{
    /// <summary>
    /// 玩家基本信息
    /// </summary>
    public class PlayerItem : MonoBehaviour
    {
        public GameObject watchSign;
        public bool IsWatch = false;
        public Image headImg;
        public Image vip;
        public Text playerName;
        public Text money;
        public Image chipAreaEffect;
        public Text chipText;
        public Transform chipArea;

        public GameObject chipParent;
        public GameObject banker;
        public GameObject protectParent;
        public Text Geographical;

        private int rate = 1000;
        public Image timerImg;

        public bool isMe = false;

        void Awake()
        {
        }
        //开局玩家数据更新
        public void UpdateData(PlayerBase userInfo)
        {
            playerName.text = userInfo.nick_name;
            // Raw gold is divided by rate (1000) and rounded to two places, so gold 123456 is
            // shown as "123.46".
            money.text = (Math.Round((double)userInfo.gold / rate, 2)).ToString("0.00");
            // Sprite paths are built by appending the user's frame and icon ids.
            vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + userInfo.head_frame);
            headImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + userInfo.head_icon);
            SetWatchState(userInfo.isWatch);

            if (Geographical != null)
                Geographical.text = userInfo.city;
        }

        public void SetWatchState(bool isWatch)
        {
            // Without a watch sign the call returns before IsWatch is set, so IsWatch keeps its
            // old value.
            if (watchSign == null)
                return;

            IsWatch = isWatch;
            if (isWatch)
            {
                watchSign.SetActive(true);
                vip.color = Color.gray;
                headImg.color = Color.gray;
            }
            else
            {
                watchSign.SetActive(false);
                vip.color = Color.white;
                headImg.color = Color.white;
            }
        }

        /// <summary>
        /// 创建下注筹码
        /// </summary>
        public void OnChip(float num, bool isProtect = false, bool isReConect = false)
        {
            string chipURL = "Game/BlackJack/Image/" + num;
            // The chip is spawned under the head image, and SetParent below keeps its world
            // position by default, so the tween starts the chip at the head and flies it into the
            // chip area.
            GameObject trans = GameSingle<GamePoolManager>.Instance.GetPool("Game/BlackJack/Prefabs/Chip", Vector3.zero, headImg.transform);
            // The amount, formatted as "0.00", is stored in the name. RemoveChip and RemoveProtect
            // parse it back to subtract it from chipText, so the name must stay numeric until the
            // chip is pooled.
            trans.name = num.ToString("0.00");
            trans.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(chipURL);
            // The radius keeps the chip inside the area: half the area height minus half the chip
            // width minus 5, so a height of 200 and a chip width of 40 give 75.
            float chipAreaRadius = chipArea.GetComponent<RectTransform>().sizeDelta.y / 2 - trans.GetComponent<RectTransform>().sizeDelta.x / 2 - 5;
            float chipAreaAngle = UnityEngine.Random.Range(0f, 90f);
            float chipAreaR = UnityEngine.Random.Range(0, chipAreaRadius);
            // s and x are the target local x and y, offset from chipArea's position by a random
            // angle and distance.
            float s = (float)(chipArea.localPosition.x - Math.Cos(chipAreaAngle) * chipAreaR);
            float x = (float)(chipArea.localPosition.y - Math.Sin(chipAreaAngle) * chipAreaR);
            if (isProtect)
            {
                trans.transform.SetParent(protectParent.transform);
            }
            else
            {
                trans.transform.SetParent(chipParent.transform);
            }
            // On reconnect the chip is placed at once and the balance text is left as is.
            // Otherwise it animates and num is taken off the shown balance.
            if (!isReConect)
            {
                trans.transform.DOLocalMove(new Vector3(s, x, 0), 0.7f).SetEase(Ease.OutQuad);
                money.text = (float.Parse(money.text) - num).ToString("0.00");
              
            }
            else
            {
                trans.transform.localPosition = new Vector3(s, x, 0);

            }
            // The bet total grows in both cases, and both texts must hold parseable numbers.
            chipText.text = (float.Parse(chipText.text) + num).ToString("0.00");


        }

        /// <summary>
        /// 移除跟踪下注筹码
        /// </summary>
        public void RemoveChip(int result)
        {
            int beforeCount = chipParent.transform.childCount;
            // Each pass reparents child 0, so the count falls by one and the loop ends when the
            // parent is empty.
            while (chipParent.transform.childCount > 0)
            {
                GameObject go = chipParent.transform.GetChild(0).gameObject;

                // Result 0 sends every chip to the banker. Result 1 sends chips to the banker
                // while more than half remain: with 5 chips, the counts 5, 4 and 3 exceed 2, so
                // three go to the banker and two to the head. Any other result returns all chips
                // to the head.
                if (result == 0 || (result == 1 && (chipParent.transform.childCount > beforeCount / 2)))
                {
                    go.transform.SetParent(banker.transform);
                }
                else
                {
                    go.transform.SetParent(headImg.transform);
                }
                Tweener tweener = go.transform.DOLocalMove(Vector3.zero, 0.7f)
                                 .SetEase(Ease.OutQuad);
                // chipText drops only when each 0.7 s flight ends. go is declared inside the loop,
                // so each callback keeps its own chip, and its name is reset before pooling.
                tweener.onComplete = () =>
                {
                    chipText.text = (float.Parse(chipText.text) - float.Parse(go.name)).ToString("0.00");
                    go.name = "Chip";
                    GameSingle<GamePoolManager>.Instance.IntoPool(go);
                };
            }
        }

        /// <summary>
        /// 移除保本筹码
        /// </summary>
        public void RemoveProtect()
        {
            // Protect chips always go to the banker, with the same deferred chipText update and
            // pooling.
            while (protectParent.transform.childCount > 0)
            {
                GameObject go = protectParent.transform.GetChild(0).gameObject;
                go.transform.SetParent(banker.transform);
                Tweener tweener = go.transform.DOLocalMove(Vector3.zero, 0.7f)
                                 .SetEase(Ease.OutQuad);
                tweener.onComplete = () =>
                {
                    chipText.text = (float.Parse(chipText.text) - float.Parse(go.name)).ToString("0.00");
                    go.name = "Chip";
                    GameSingle<GamePoolManager>.Instance.IntoPool(go);
                };
            }
        }

        public void RemoveLastPosTimer()
        {
            // The timer image's first child is the marker and must exist. DOKill stops its tween,
            // and StopAllCoroutines ends a running StartTimer before its completion callback
            // fires.
            GameObject timerLiazi = timerImg.transform.GetChild(0).gameObject;
            timerLiazi.SetActive(false);
            timerLiazi.transform.DOKill();
            StopAllCoroutines();
            timerImg.fillAmount = 0;
        }

        public void SetOutPosTimer(float nowTime = 10)
        {
            // Clearing the previous countdown first keeps two timers from running on the same
            // image.
            RemoveLastPosTimer();
            float maxTimer = nowTime;
            GameObject timerLiazi = timerImg.transform.GetChild(0).gameObject;
            timerLiazi.SetActive(true);
            timerLiazi.transform.localPosition = new Vector3(0, 50, 0);
            // The marker laps a 100 by 100 square from (0,50) in five legs of T/8, T/4, T/4, T/4
            // and T/8, so one lap takes exactly T. With 10 s the legs last 1.25, 2.5, 2.5, 2.5 and
            // 1.25 s.
            Tweener tweener = timerLiazi.transform.DOLocalMove(new Vector3(50, 50, 0), maxTimer / 8).SetEase(Ease.Linear);
            // Each callback reassigns tweener, so the completion Kill below stops whichever leg is
            // running.
            tweener.onComplete = delegate ()
            {
                tweener = timerLiazi.transform.DOLocalMove(new Vector3(50, -50, 0), maxTimer / 4).SetEase(Ease.Linear);
                tweener.onComplete = delegate ()
                {
                    tweener = timerLiazi.transform.DOLocalMove(new Vector3(-50, -50, 0), maxTimer / 4).SetEase(Ease.Linear);
                    tweener.onComplete = delegate ()
                    {
                        tweener = timerLiazi.transform.DOLocalMove(new Vector3(-50, 50, 0), maxTimer / 4).SetEase(Ease.Linear);
                        tweener.onComplete = delegate ()
                        {
                            tweener = timerLiazi.transform.DOLocalMove(new Vector3(0, 50, 0), maxTimer / 8f);
                        };
                    };
                };
            };

            timerImg.fillAmount = 1;
            StartCoroutine(StartTimer(maxTimer, () =>
            {
                tweener.Kill();
                timerLiazi.SetActive(false);
            }));
        }

        private IEnumerator StartTimer(float timer, Action completed)
        {
            bool hasCall = false;
            float maxTimer = timer;
            // Each frame subtracts deltaTime and sets the fill to the remaining fraction. A timer
            // of zero or less skips the loop and calls completed at once.
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                float value = timer / maxTimer;
                timerImg.fillAmount = value;
                // The ring sound plays only once, when under a quarter remains, which is after 7.5
                // s of a 10 s timer.
                if (value < 0.25f && !hasCall)
                {
                    hasCall = true;
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/ring");
                }
                yield return new WaitForEndOfFrame();
            }
            completed?.Invoke();
        }
    }

}
