/*
 * Runs one coin-reward display: a floating amount label and a burst of coins flying to a target,
 * bracketed by two FishGameManager events. InitMoneyList stores the reward, fires
 * PlayerGetGlodEffect at once, starts the coin coroutine and animates the label. The coroutine
 * later fires PlayerGetGlod with the same data and returns the panel to the pool. Both events read
 * the fish type from the given FishView, so that argument must not be null.
 */
namespace Assets.Scripts.Game.GameTool
{
    using System.Collections;

    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Fishing.Fish.View;
    using Assets.Scripts.Game.Fishing.Player;
    using Assets.Scripts.Game.GameTool.MoneyList;
    using Assets.Scripts.Tools;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    public class MoneyListPanel : MonoBehaviour
    {
        private long PlayerId;

        private int Money;

        private long CurMoney;

        private FishView Fishview;

        public GameObject MoneyParent;

        public Text TextScale;
        public Font MyFont;
        public Font OtherPlayerFont;

        public int MoneyItemCout;

        private Vector3 _startVector3;
        private Vector3 _endVector3;
        private bool IsFishKingDeath;

        private float _interval = 0.025f;

        public void InitMoneyList(int money, long curmoney, long playerid, int cout, Vector3 nowVector3, Vector3 endVector3,FishView fishview,
            bool isFishKingDeath)
        {
            // The label is reset to 0.7 scale and moved to the start point on every call, because
            // the panel comes from a pool and ScaleMoney leaves it shrunk to zero.
            this.TextScale.transform.parent.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            this.MoneyItemCout = cout;
            this.PlayerId = playerid;
            this.Money = money;
            this.Fishview = fishview;
            this.CurMoney = curmoney;
            this._startVector3 = nowVector3;
            this._endVector3 = endVector3;
            this.TextScale.transform.parent.localPosition = nowVector3;
            this.IsFishKingDeath = isFishKingDeath;

            PBHitRes phr = new PBHitRes();
            phr.player_id = playerid;
            phr.glod = money;
            phr.cur_gold = curmoney;
            phr.typeid = fishview.Fish.FishType;

            GameSingle<FishGameManager>.Instance.simpleDispatch("PlayerGetGlodEffect", phr);
            this.StartCoroutine(this.CreateAllMoneyItem());

            this.ScaleMoney(money);
        }


        private IEnumerator CreateAllMoneyItem()
        {
            yield return new WaitForSeconds(0.90000004f);
            for (var i = 0; i < this.MoneyItemCout; i++)
            {
                // Random.Range with ints excludes its upper bound, so each coin starts -50 to 49
                // units off the start point on each axis.
                GameObject go = GameSingle<GamePoolManager>.Instance.GetPool("Common/Lobby/Prefab/MoneyItem",
                    Vector3.zero,
                    this.MoneyParent.transform);
                go.transform.localPosition = new Vector3(this._startVector3.x + Random.Range(-50, 50),
                    this._startVector3.y + Random.Range(-50, 50),
                    0);

                var item = go.GetComponent<MoneyItem>();
                // Only odd indices (1, 3, 5 and so on) play the sound, so half the coins are
                // heard. A fish-king death lowers their volume to 0.25.
                if ((i + 1) % 2 == 0)
                {
                    item.SetMoneyTween(this._endVector3, true, this.IsFishKingDeath ? 0.25f : 1f);
                }
                else
                {
                    item.SetMoneyTween(this._endVector3, false, 1f);
                }

                yield return new WaitForSeconds(0.05f);
            }

            // With four coins, the coins launch at 0.9, 0.95, 1.0 and 1.05 s and the loop ends at
            // 1.1 s. This wait then ends at 2.2 s, after the last coin's 1.1 s flight has finished
            // at 2.15 s.
            yield return new WaitForSeconds(1.1f);
            PBHitRes phr = new PBHitRes();
            phr.player_id = this.PlayerId;
            phr.glod = this.Money;
            phr.cur_gold = this.CurMoney;
            phr.typeid = this.Fishview.Fish.FishType;
            //发送钱飘完之后事件
            GameSingle<FishGameManager>.Instance.simpleDispatch("PlayerGetGlod", phr);
            GameSingle<GamePoolManager>.Instance.IntoPool(this.gameObject);
        }

        private void ScaleMoney(int money)
        {
            // The player's own rewards use MyFont and other players' rewards use OtherPlayerFont,
            // matched by player id.
            if (this.PlayerId == GameSingle<FishGameManager>.Instance.MyPlayerId)
            {
                this.TextScale.font = this.MyFont;
            }
            else
            {
                this.TextScale.font = this.OtherPlayerFont;
            }

            // Money is counted in thousandths of the shown unit, so 2500 becomes 2.5. With a
            // KeepDecimalPlaces of "F2" the label reads +2.50元.
            this.TextScale.text = "+" + this.SetMyMoneyTimes(money).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "元";

            // The label grows from 0.7 to full size over 1 s, then shrinks to zero over 0.5 s.
            Tweener tween = this.TextScale.transform.parent.DOScale(Vector3.one, 1f);
            tween.onComplete = delegate
                {
                    tween.SetEase(Ease.OutElastic);

                    tween = this.TextScale.transform.parent.DOScale(Vector3.zero, 0.5f);
                    tween.onComplete = () =>
                        {
                            tween.Kill();
                        };
                };
        }

        private float SetMyMoneyTimes(int money)
        {
            return money / 1000f;
        }
    }
}
