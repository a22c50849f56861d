/*
 * Shows a background status overlay driven by the "SetZjhBgStateEnum" event on GameLogicMananger,
 * whose payload goes straight to SetState. Start forces the closed state. In the wait-next state a
 * repeating invoke cycles the Dot objects to animate a trailing-dots effect.
 */
namespace Assets.Scripts.Game.Zjh.View
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Zjh.Mananger;
    using foundation;
    using System;
    using UnityEngine;

    public class ZjhBgState : MonoBehaviour
    {
        public GameObject BgStateOpen;
        public GameObject StateWaitNext;
        public GameObject StateWaitOhter;
        public GameObject[] Dot;
        private int dotIndex;

        private void Awake()
        {
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetZjhBgStateEnum", new System.Action<EventX>(this.BackSetZjhBgStateEnum), 0);
        }

        private void BackSetZjhBgStateEnum(EventX obj)
        {
            ZjhBgStateEnum mData = (ZjhBgStateEnum) obj.mData;
            this.SetState(mData);
        }

        private void OnDestroy()
        {
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetZjhBgStateEnum", new System.Action<EventX>(this.BackSetZjhBgStateEnum));
        }

        /// <summary>
        /// Every call hides all three objects first, so only the objects of the chosen state stay
        /// visible. Unknown values behave like Close.
        /// </summary>
        public void SetState(ZjhBgStateEnum state)
        {
            this.BgStateOpen.SetActive(false);
            this.StateWaitNext.SetActive(false);
            this.StateWaitOhter.SetActive(false);
            switch (state)
            {
                case ZjhBgStateEnum.Close:
                    this.BgStateOpen.SetActive(false);
                    this.StateWaitNext.SetActive(false);
                    this.StateWaitOhter.SetActive(false);
                    break;

                case ZjhBgStateEnum.WaitNext:
                    this.BgStateOpen.SetActive(true);
                    this.StateWaitNext.SetActive(true);
                    // Cancelling first stops an earlier repeat, so entering WaitNext twice does
                    // not run two timers. Resetting dotIndex restarts the cycle at the first dot.
                    // The first tick runs immediately and then repeats every 0.4 s.
                    base.CancelInvoke();
                    this.dotIndex = 0;
                    base.InvokeRepeating("StateWaitDot", 0f, 0.4f);
                    break;

                case ZjhBgStateEnum.WaitOther:
                    this.BgStateOpen.SetActive(true);
                    this.StateWaitOhter.SetActive(true);
                    break;

                default:
                    this.BgStateOpen.SetActive(false);
                    this.StateWaitNext.SetActive(false);
                    this.StateWaitOhter.SetActive(false);
                    break;
            }
        }

        private void Start()
        {
            this.SetState(ZjhBgStateEnum.Close);
        }

        /// <summary>
        /// This is called by name from InvokeRepeating. At index 0 it hides every dot and shows
        /// Dot[0], then indexes 1 and 2 add Dot[1] and Dot[2], and at 3 it wraps back to 0. Dot
        /// needs at least three elements.
        /// </summary>
        private void StateWaitDot()
        {
            if (this.dotIndex == 3)
            {
                this.dotIndex = 0;
            }
            if (this.dotIndex == 0)
            {
                foreach (GameObject obj2 in this.Dot)
                {
                    obj2.SetActive(false);
                }
            }
            this.Dot[this.dotIndex].SetActive(true);
            this.dotIndex++;
        }
    }
}
