/*
 * Drives one seat's player widget at a card table. It fills name, score, avatar, frame and
 * location from a PlayerBase, tints the seat for spectators, and runs coroutine animations for
 * banker selection, wins, losses and score changes. Scores are stored as integers and shown
 * divided by rate with two decimals. The score animations read the current value back out of the
 * playerScore text, so that text must hold a parseable number. QiangAnim enables a desk panel's
 * MaskCollider for the banker flash, and the SetZhuang call at its end hides it again; WinAnim and
 * LoseAnim finish by handing off to SetPlayerScoreAnim.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common.DDZPDK;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;
using Assets.Scripts.Game.MPQZ;
using Assets.Scripts.Game.PDK;
using Assets.Scripts.Game.QZNN;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.NNCommon
{
    public class PlayerItem : MonoBehaviour
    {
        public Text playerName;

        public Text playerScore;
        // 庄家
        public GameObject zhuang;

        // 创建的玩家
        public GameObject owner;

        // 准备标志
        public GameObject ready;

        public Text winScore;
        // 掉线
        public GameObject offLine;
        //抢庄(下注)倍数
        public Image multiple;

        /// <summary>
        /// Divisor between stored integer amounts and displayed values; with 1000, a gold of 123456
        /// is shown as 123.46 after rounding to two decimals.
        /// </summary>
        private int rate = 1000;
        // 会员
        public Image vip;
        public Image vip_;

        public Image headImg;

        //赢钱特效
        public GameObject winParticle;

        /// <summary>
        /// When true, the win label rises 60 units instead of 75 in SetPlayerScoreAnim.
        /// </summary>
        public bool isTop;

        // 地理位置
        public Text Geographical;

        //观战标记
        public GameObject watchSign;

        //观战标记
        public bool IsWatch = false;

        //斗牛卡背
        public GameObject CardSum;

        /// <summary>
        /// Role id copied from PlayerBase in UpdateData; it is compared with CommonManager.UserId
        /// to skip card-back display and the info popup for the local player.
        /// </summary>
        public long id;

        public string name_;
        public int sex;
        public PlayerBase m_PlayerBase;

        public ShowEffectItem ShowEffectItem_;

        public GameObject pos;

        /// <summary>
        /// 设置庄家
        /// </summary>
        /// <param name="isZhuang"></param>
        public void SetZhuang(bool isZhuang)
        {
            // The banker marker and the multiple badge are shown or hidden together.
            zhuang.SetActive(isZhuang);

            multiple.gameObject.SetActive(isZhuang);
            // Switches off the mask collider that QiangAnim's banker flash switched on; the QZNN
            // desk panel is looked up first, and nothing happens if neither desk panel exists.
            if (FindObjectOfType<QZNN.DeskPanel>())
            {
                FindObjectOfType<QZNN.DeskPanel>().MaskCollider.SetActive(false);
            }
            else if (FindObjectOfType<MPQZ.DeskPanel>())
            {
                FindObjectOfType<MPQZ.DeskPanel>().MaskCollider.SetActive(false);
            }
        }

        public void SetWatchState(bool isWatch)
        {
            // Without a watch sign assigned the call returns early, leaving IsWatch and the tints
            // as they were.
            if (watchSign == null)
            {
                return;
            }

            IsWatch = isWatch;
            // Spectators get gray head and frame tints; white restores the normal look.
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

        // 设置玩家分数动画
        public IEnumerator SetPlayerScoreAnim(long score, long win)
        {
            // Both amounts are converted to display units; e.g. score 112500 and win 12500 give s
            // = 112.5 and w = 12.5.
            var s = System.Math.Round(score / (double) rate, 2);
            var w = System.Math.Round(win / (double) rate, 2);
            // Hides the multiple badge before the result is shown.
            SetPlayerMultiple(0, false);
            // The step is a tenth of the gap, so the count takes about ten 0.1 second ticks; from
            // a shown 100.00 to 112.5 the step is 1.25.
            var tick = System.Math.Abs(double.Parse(playerScore.text) - s) / 10;
            // Positive wins get an explicit plus sign; negative values already carry their minus
            // from ToString, and zero shows as 0.
            if (w > 0)
            {
                winScore.text = "+";
            }
            else
            {
                winScore.text = "";
            }
            winScore.text += w.ToString();
            // The label is reset to the seat centre, then slid up 75 units (60 for top seats) over
            // 0.25 seconds.
            winScore.transform.localPosition = Vector3.zero;
            winScore.gameObject.SetActive(true);
            var targetpos = winScore.transform.localPosition + new Vector3(0, 75f, 0);
            if (isTop)
            {
                targetpos = winScore.transform.localPosition + new Vector3(0, 60f, 0);
            }

            winScore.transform.DOLocalMove(targetpos, 0.25f);

            // Moves the text toward s by one step per tick; clamping to s on overshoot makes the
            // final step land on s so the loop can end.
            while (double.Parse(playerScore.text) != s)
            {
                yield return new WaitForSeconds(0.1f);
                if (double.Parse(playerScore.text) < s)
                {
                    var num = double.Parse(playerScore.text) + tick;
                    if (num > s)
                    {
                        num = s;
                    }

                    playerScore.text = num.ToString();
                }
                else
                {
                    var num = double.Parse(playerScore.text) - tick;
                    if (num < s)
                    {
                        num = s;
                    }

                    playerScore.text = num.ToString();
                }
            }
        }
        // 设置玩家抢庄(下注)倍数
        public void SetPlayerMultiple(int multiple, bool active = true, int state = 1)
        {
            // With active false the badge is only hidden and its sprite is left unchanged.
            this.multiple.gameObject.SetActive(active);
            if (active)
            {
                string path = "Common/NN/Image/MPQZ/";
                // State 0 picks the grab_multi_ sprite set and any other state the tag_ set; e.g.
                // multiple 3 with state 0 loads Common/NN/Image/MPQZ/grab_multi_3.
                if (state==0)
                {
                    this.multiple.sprite = ResourceManager.LoadABSprite(path + "grab_multi_" + multiple);
                }
                else
                {
                    this.multiple.sprite = ResourceManager.LoadABSprite(path + "tag_" + multiple);
                }
                // Makes the badge take the loaded sprite's own pixel size.
                this.multiple.SetNativeSize();
            }
        }

        /// <summary>
        /// 设置玩家状态
        /// </summary>
        /// <param name="state">0 </param>
        public void SetUserState(byte state)
        {
        }

        /// <summary>
        /// 更新玩家数据
        /// </summary>
        /// <param name="userInfo">User info.</param>
        public void UpdateData(PlayerBase userInfo)
        {
            // Keeps the whole record for Onheadimg, which passes it to the info popup.
            m_PlayerBase = userInfo;
            playerName.text = userInfo.nick_name;
            // The #0.00 format keeps two decimals, e.g. gold 5000 shows 5.00; the score animations
            // and UpdataMoney parse this text back.
            playerScore.text = System.Math
                .Round(userInfo.gold / (double) rate, 2).ToString("#0.00");
            vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + userInfo.head_frame);
            headImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + userInfo.head_icon);
            // The VIP level image is optional and is skipped when unassigned.
            if (vip_ != null)
            {
                vip_.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + userInfo.vip_level);
            }

            SetWatchState(userInfo.isWatch);
            Geographical.text = userInfo.city;
            id = userInfo.roleId;
            name_ = userInfo.nick_name;
            sex = userInfo.sex;
        }

        //首次发牌 开始下注动画
        public IEnumerator QiangAnim(bool isZhuang, bool isPlayAnim, int player, int station)
        {
            // Without animation the seat just waits 2 seconds before the banker marker is set.
            if (isPlayAnim)
            {
                //快准狠需求强制庄闪
                if (player > 1)
                {
                    // The one second is split into player equal slots, and each seat flashes vip
                    // child 2 in its own slot; with player 4 and station 2 it waits 0.5 s, flashes
                    // for 0.25 s, then waits 0.25 s, keeping the total at 1 s.
                    yield return new WaitForSeconds((1.0f / player) * station);

                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/choosing");
                    vip.transform.GetChild(2).setActive(true);
                    yield return new WaitForSeconds(1.0f / player);
                    vip.transform.GetChild(2).setActive(false);
                    yield return new WaitForSeconds(1f - (1.0f / player) * station - (1.0f / player));
                }

                if (isZhuang)
                {
                    //庄家闪动
                    float timer = 1.0f;
                    GameObject mask = null;
                    // When the QZNN desk panel is absent the MPQZ one is used, so one of the two
                    // must be present.
                    if (FindObjectOfType<QZNN.DeskPanel>())
                    {
                        FindObjectOfType<QZNN.DeskPanel>().MaskCollider.SetActive(true);
                        mask = FindObjectOfType<QZNN.DeskPanel>().MaskCollider.transform.GetChild(0).gameObject;
                    }
                    else
                    {
                        FindObjectOfType<MPQZ.DeskPanel>().MaskCollider.SetActive(true);
                        mask = FindObjectOfType<MPQZ.DeskPanel>().MaskCollider.transform.GetChild(0).gameObject;
                    }

                    // The mask's first child is moved onto this seat; dividing by the mask
                    // parent's scale offsets that parent's scaling so the highlight lines up with
                    // the seat.
                    mask.transform.localPosition = transform.localPosition;
                    mask.transform.localPosition = new Vector3(
                        mask.transform.localPosition.x / mask.transform.parent.localScale.x,
                        mask.transform.localPosition.y / mask.transform.parent.localScale.y);
                    GameDebug.LogGreen("座標為  " + mask.transform.localPosition);
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/banker");
                    // Swaps vip children 0 and 1 every 0.1 seconds for about one second to make
                    // the banker frame blink; both are hidden afterwards.
                    while (isZhuang && timer > 0)
                    {
                        if (vip.transform.GetChild(0).gameObject.activeSelf)
                        {
                            vip.transform.GetChild(0).setActive(false);
                            vip.transform.GetChild(1).setActive(true);
                        }
                        else
                        {
                            vip.transform.GetChild(1).setActive(false);
                            vip.transform.GetChild(0).setActive(true);
                        }

                        yield return new WaitForSeconds(0.1f);
                        timer = timer - 0.1f;
                    }

                    vip.transform.GetChild(0).setActive(false);
                    vip.transform.GetChild(1).setActive(false);
                }
                else
                {
                    // Non-bankers wait one second, matching the length of the banker's blink,
                    // before SetZhuang.
                    yield return new WaitForSeconds(1f);
                }
            }
            else
            {
                yield return new WaitForSeconds(2f);
            }

            // Shows or hides the banker marker and, through SetZhuang, switches the mask collider
            // off again.
            SetZhuang(isZhuang);
        }

        //是否显示赢钱特效
        public IEnumerator WinAnim(long score, long winScore)
        {
            // The particle plays for one second after a one second delay, then the score count
            // starts as its own coroutine, so WinAnim ends without waiting for it. The winScore
            // parameter here is an amount and hides the Text field of the same name.
            yield return new WaitForSeconds(1f);
            winParticle.SetActive(true);
            yield return new WaitForSeconds(1f);
            winParticle.SetActive(false);
            StartCoroutine(SetPlayerScoreAnim(score, winScore));
        }

        public IEnumerator LoseAnim(Vector3 startPos, Vector3 endPos, Transform parent, long score, long winScore,
            bool isBanker)
        {
            var allObjs = new List<GameObject>();
            // Spawns eight pooled coins, one every 0.03 seconds, each at startPos plus a random
            // offset; Unity's integer Random.Range gives -30 to 29 on each axis.
            for (var i = 0; i < 8; i++)
            {
                yield return new WaitForSeconds(0.03f);
                var obj = GameSingle<GamePoolManager>.Instance.GetPool("Common/Lobby/Prefab/MoneyItem", Vector3.zero);
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Lobby/Audio/Sound/getgold");
                obj.transform.SetParent(parent);
                obj.transform.localPosition = startPos + new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
                obj.transform.localScale = Vector3.one;
                allObjs.Add(obj);
                var v = new Vector3(obj.transform.localPosition.x,
                    obj.transform.localPosition.y + 30f,
                    obj.transform.localPosition.z);
                // Captured per coin so each nested callback returns that coin to its own spawn
                // point.
                var nowVector = obj.transform.localPosition;
                var upMoveNear = new Vector3(obj.transform.localPosition.x,
                    obj.transform.localPosition.y + 15f,
                    obj.transform.localPosition.z);
                // Each coin hops up 30 units with a back ease, drops back, bounces 15 units and
                // settles, then flies to endPos and returns to the pool; the chain lasts
                // 0.25+0.2+0.15+0.1+0.5 = 1.2 seconds.
                var tweener = obj.transform.DOLocalMove(v, 0.25f);
                tweener.SetEase(Ease.InBack);
                tweener.onComplete = () =>
                {
                    tweener = obj.transform.DOLocalMove(nowVector, 0.2f);
                    tweener.SetEase(Ease.Linear);
                    tweener.onComplete = () =>
                    {
                        tweener = obj.transform.DOLocalMove(upMoveNear, 0.15f);
                        tweener.SetEase(Ease.Linear);
                        tweener.onComplete = () =>
                        {
                            tweener = obj.transform.DOLocalMove(nowVector, 0.1f);
                            tweener.SetEase(Ease.Linear);
                            tweener.onComplete = () =>
                            {
                                tweener = obj.transform.DOLocalMove(endPos, 0.5f);
                                tweener.SetEase(Ease.Linear);
                                tweener.onComplete = () => { GameSingle<GamePoolManager>.Instance.IntoPool(obj); };
                            };
                        };
                    };
                };
            }

            // The score count starts right after the last coin spawns, without waiting for the
            // flights; for the banker seat it is not started here.
            if (isBanker == false)
            {
                StartCoroutine(SetPlayerScoreAnim(score, winScore));
            }
        }

        //设置卡背
        public void SetCardSum(long value)
        {
            // Card backs are only updated for other players; the local player's seat is left as it
            // is.
            if (id != CommonManager.UserId)
            {
                // -1 hides the card back by scaling it to zero rather than deactivating it; any
                // other value is shown as the count text.
                if (value == -1)
                {
                    CardSum.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    CardSum.gameObject.transform.localScale = Vector3.one;
                    CardSum.GetComponentInChildren<Text>().text = value.ToString();
                }
            }
        }

        public void UpdataMoney(float money)
        {
            // Adds to the shown value only, not to m_PlayerBase, and reformats to two decimals;
            // e.g. money 2.5 on a shown 10.00 gives 12.50.
            playerScore.text = (double.Parse(playerScore.text) + money).ToString("#0.00");
        }

        // Start
        public void Start()
        {
        }

        void Onheadimg()
        {
            // Opens the info popup only for another player whose data has been set; the popup is
            // taken from the pool under pos, filled from m_PlayerBase, fitted to pos and
            // registered with the PDK player panel.
            if (m_PlayerBase != null && id != CommonManager.UserId)
            {
                GameObject obj =
                    GameSingle<GamePoolManager>.Instance.GetPool("Common/Lobby/Prefab/PlayerInfoItem", Vector3.zero,
                        pos.transform);
                obj.GetComponent<LHDPlayerInfoItem>().SetData(m_PlayerBase, 0, pos.transform);
                NuiTool.RefreshRectTransFrom(obj, pos.gameObject);
                GameSingle<PDK.GameUIManager>.Instance.playerPanel.AddPlayerInfoObj(obj);
            }
        }
    }
}
