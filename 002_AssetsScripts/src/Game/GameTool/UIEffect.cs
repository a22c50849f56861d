/*
 * Plays one of several simple UI animations on the object's own Text or Image, chosen by the type
 * field. OnEnable caches the component and starts tweens or a timed Disappear call, while
 * FixedUpdate drives the step-by-step fade or spin. StartJumpToTarget runs a label that counts up
 * to a number. Re-enabling the object restarts the chosen effect.
 */
namespace Assets.Scripts.Game.GameTool
{
    using System.Collections;

    using DG.Tweening;

    using UnityEngine;
    using UnityEngine.UI;

    public class UIEffect : MonoBehaviour
    {
        [SerializeField]
        private float Speed = 1f;

        private Text Text;
        private Image Image;
        public enum UIEffectType
        {
            TextTransparent,

            RotateCiclre,

            Scal,

            ImageTransparent,
            TextJumpToTarget
        }

        public UIEffectType type;

        private void OnEnable()
        {
            switch (this.type)
            {
                case UIEffectType.TextTransparent:
                    this.Text = this.transform.GetComponent<Text>();
                    // After 2 s Disappear restores the colour and hides the object, so the next
                    // enable starts the fade from full opacity.
                    this.Invoke("Disappear", 2);
                    break;
                case UIEffectType.RotateCiclre:
                    this.Image = this.transform.GetComponent<Image>();
                    break;
                case UIEffectType.Scal:
                    this.Image = this.transform.GetComponent<Image>();
                    this.Image.transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.5f);
                    this.Invoke("Disappear", 0.5f);
                    break;
                case UIEffectType.ImageTransparent:
                    this.Image = this.transform.GetComponent<Image>();
                    // Killing earlier tweens on this image first keeps repeated enables from
                    // stacking. A loop count of -1 makes the yoyo fade run until it is killed.
                    this.Image.DOKill();
                    this.Image.DOColor(new Color(255, 255, 255, 0), this.Speed)
                              .SetLoops(-1, LoopType.Yoyo);
                    break;
                case UIEffectType.TextJumpToTarget:
                    // JumpText writes into this Text, so the object must be enabled with this type
                    // before StartJumpToTarget is called.
                    this.Text = this.transform.GetComponent<Text>();
                    break;
                default:
                    break;
            }
        }

        private void FixedUpdate()
        {
            switch (this.type)
            {
                case UIEffectType.TextTransparent:
                    // Each step moves alpha a fixed fraction of the remaining gap. With a 0.02 s
                    // step and Speed 1, alpha keeps 98% per step, falling from 1 to about 0.13 in
                    // the 2 s before Disappear.
                    this.Text.color =
                        Color.Lerp(this.Text.color, new Color(255, 255, 255, 0), Time.fixedDeltaTime * 1 * this.Speed);
                    break;
                case UIEffectType.RotateCiclre:
                    float angle = this.Image.transform.eulerAngles.z;
                    // Speed is in degrees per fixed step, so Speed 1 at a 0.02 s step turns 50
                    // degrees a second.
                    angle += this.Speed;
                    this.Image.transform.eulerAngles = new Vector3(0, 0, angle);
                    break;
                case UIEffectType.Scal:
                case UIEffectType.ImageTransparent:
                    break;
                default:
                    break;
            }
        }

        private void Disappear()
        {
            switch (this.type)
            {
                case UIEffectType.TextTransparent:
                    this.Text.color = new Color(255, 255, 255, 255);
                    this.transform.gameObject.SetActive(false);
                    break;
                case UIEffectType.RotateCiclre:
                case UIEffectType.Scal:
                    break;
                default:
                    break;
            }
        }

        public IEnumerator JumpText(int targetnum,
                                    string KeepDecimalPlaces,
                                    float speed,
                                    GameObject destroygameobject = null)
        {
            float t = Time.time;
            float num = 0;

            while (num < targetnum)
            {
                // The blend fraction grows with elapsed time and Lerp clamps it at 1. So num
                // reaches targetnum exactly once speed times elapsed seconds reaches 1; with speed
                // 2 that takes at most 0.5 s. A targetnum of 0 or less skips the loop.
                num = Mathf.Lerp(num, targetnum, speed * (Time.time - t));
                this.Text.text = (num / 1000).ToString(KeepDecimalPlaces) + "元";
                yield return new WaitForFixedUpdate();
            }

            // Writes the final value even when the loop was skipped. It then waits 1 s before
            // destroying the optional object.
            this.Text.text = (targetnum / 1000f).ToString(KeepDecimalPlaces) + "元";

            yield return new WaitForSeconds(1);
            if (destroygameobject != null)
            {
                GameObject.DestroyImmediate(destroygameobject);
            }
        }

        public void StartJumpToTarget(int targetnum,
                                      string keepDecimalPlaces,
                                      float speed,
                                      GameObject destroygameobject = null)
        {
            this.StartCoroutine(this.JumpText(targetnum,
                keepDecimalPlaces,
                speed,
                destroygameobject));
        }
    }
}
