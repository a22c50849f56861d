/*
 * Loops a blink on the object's vertical scale and pauses it while the object is disabled.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    public class eyeAnim : MonoBehaviour
    {
        Sequence seq;

        void Start()
        {
            // One cycle is two fast blinks to 0.1 scale (0.4 s), a 0.5 s wait, a slower half blink
            // to 0.3 (0.4 s) and a 1.5 s wait, 2.8 s in all, repeated forever.
            seq = DOTween.Sequence();
            seq.Append(transform.DOScaleY(0.1f, 0.1f));
            seq.Append(transform.DOScaleY(1f, 0.1f));
            seq.Append(transform.DOScaleY(0.1f, 0.1f));
            seq.Append(transform.DOScaleY(1f, 0.1f));
            seq.AppendInterval(0.5f);
            seq.Append(transform.DOScaleY(0.3f, 0.2f));
            seq.Append(transform.DOScaleY(1f, 0.2f));
            seq.AppendInterval(1.5f);
            seq.SetLoops(-1);
        }

        void OnEnable()
        {
            // Play resumes from the point where OnDisable paused the cycle instead of restarting
            // it.
            seq.Play();
        }
        void OnDisable()
        {
            seq.Pause();
        }
    }
}
