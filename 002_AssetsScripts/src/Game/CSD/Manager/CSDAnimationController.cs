/*
 * Plays one character animation chosen by a CSAnimationState value and reports how long its clip
 * runs. The state's integer value indexes CsAnimationGameObjects, and before a new one starts
 * every object in that array is deactivated and its Animation stopped, so this method leaves only
 * the chosen one active. The private helpers switch entries of Effects on or off by
 * CSFreeTimeEffect index, play one of five audio clips by index through AudioManager, and send the
 * local position of XishouTransform to CSDGameManager as an event.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.CSD.Manager
{
    public class CSDAnimationController : MonoBehaviour
    {
        /// <summary>
        /// Values index Effects by their ordinal from zero, so Effect1 switches element 0 and
        /// Effect6 element 5.
        /// </summary>
        public enum CSFreeTimeEffect
        {
            Effect1,
            Effect2,
            Effect3,
            Effect4,
            Effect5,
            Effect6
        }

        public GameObject[] CsAnimationGameObjects;
        public GameObject[] Effects;
        public Transform XishouTransform;

        /// <summary>
        /// Returns the clip length in seconds so a caller can wait for the animation to end. The
        /// state's enum value must be a valid index into CsAnimationGameObjects, and that entry
        /// needs an Animation component with a clip.
        /// </summary>
        public float PlayAnimation(CSAnimationState state)
        {
            CloseAllAnimation();
            switch (state)
            {
                case CSAnimationState.Idle:
                    break;
                case CSAnimationState.NoWin:
                    break;
                case CSAnimationState.Win:
                    break;
                case CSAnimationState.WinBig:
                    break;
                case CSAnimationState.FreeGame:
                    break;
            }

            CsAnimationGameObjects[(int) state].SetActive(true);
            CsAnimationGameObjects[(int) state].GetComponent<Animation>().Play();
            return CsAnimationGameObjects[(int) state].GetComponent<Animation>().clip.length;
        }

        /// <summary>
        /// Every entry needs an Animation component, or the loop throws and PlayAnimation stops
        /// before anything plays.
        /// </summary>
        private void CloseAllAnimation()
        {
            foreach (var o in CsAnimationGameObjects)
            {
                o.SetActive(false);
                o.GetComponent<Animation>().Stop();
            }
        }

        private void OpenEffect(CSFreeTimeEffect effect)
        {
            Effects[(int) effect].SetActive(true);
        }

        private void PlayAudio(int index)
        {
            string path = "";
            switch (index)
            {
                case 0:
                    path = "Game/CSD/Audio/csd_freetime_1";
                    break;
                case 1:
                    path = "Game/CSD/Audio/csd_freetime_2";
                    break;
                case 2:
                    path = "Game/CSD/Audio/csd_freetime_3";
                    break;
                case 3:
                    path = "Game/CSD/Audio/csd_freetime_4";
                    break;
                case 4:
                    path = "Game/CSD/Audio/csd_freetime_5";
                    break;
            }

            AlwaySingle<AudioManager>.Instance.PlayAloneSound(path);
        }

        private void CloseEffect(CSFreeTimeEffect effect)
        {
            Effects[(int) effect].SetActive(false);
        }

        private void XiShou()
        {
            // The Vector3 local position is narrowed to a Vector2, dropping z, before it is sent
            // with the event.
            Vector2 location = XishouTransform.transform.localPosition;
            GameSingle<CSDGameManager>.Instance.simpleDispatch("CSXiShouUI", location);
        }

        private void FangChu()
        {
            Vector2 location = XishouTransform.transform.localPosition;
            GameSingle<CSDGameManager>.Instance.simpleDispatch("CSFangChuUI", location);
        }
    }
}
