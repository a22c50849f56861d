/*
 * Animates one reward coin through a chain of DOTween moves. Each move starts in the previous
 * tween's onComplete, so it reads the coin's position at that moment. At the end the coin goes
 * back to GamePoolManager and the get-gold sound may play.
 */
namespace Assets.Scripts.Game.GameTool.MoneyList
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Fishing;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Tools;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    public class MoneyItem : MonoBehaviour
    {
        public Text TextMoney;

        public void SetMoneyTween(Vector3 endVector3, bool isplayaudio, float voloum)
        {
            Tweener tween = this.transform.DOLocalMoveY(this.transform.localPosition.y + 80f, 0.2f);
            tween.SetEase(Ease.InCirc);
            tween.onComplete = delegate
                {
                    tween = this.transform.DOLocalMoveY(this.transform.localPosition.y - 80f, 0.2f);
                    tween.onComplete = delegate
                        {
                            // Three yoyo loops go up, down and up, so the coin sits 30 above its
                            // rest height when it flies off. The whole chain lasts 0.2 + 0.2 +
                            // 0.45 + 0.25 = 1.1 s.
                            tween = this.transform.DOLocalMoveY(this.transform.localPosition.y + 30, 0.15f);
                            tween.SetLoops(3, LoopType.Yoyo);
                            tween.onComplete = delegate
                                {
                                    tween = this.transform.DOLocalMove(endVector3, 0.25f);
                                    tween.SetEase(Ease.Linear);
                                    tween.onComplete = () =>
                                        {
                                            tween.Kill();
                                            // The coin returns to the pool before the sound plays.
                                            // The volume argument matters only when isplayaudio is
                                            // true.
                                            GameSingle<GamePoolManager>.Instance.IntoPool(this.gameObject);
                                            if (isplayaudio)
                                            {
                                                AlwaySingle<AudioManager>.Instance.PlayAloneSound(
                                                    FishingConstant.GetGoldAudio,voloum);
                                            }
                                        };
                                };
                        };
                };
        }
    }
}
