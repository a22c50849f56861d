using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Loader.Scripts.UI
{
    /// <summary>
    /// Click listener for any UI object. onClick plays the click sound before its handlers run;
    /// onNotAudioClick and onNotParameterClick run without a sound.
    /// </summary>
    public class UGUIEventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public Action<GameObject> onClick;

        public Action<GameObject> onNotAudioClick;

        public Action onNotParameterClick;

        /// <summary>
        /// Returns the listener on go, adding one the first time.
        /// </summary>
        public static UGUIEventTriggerListener Get(GameObject go)
        {
            var listener = go.GetComponent<UGUIEventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<UGUIEventTriggerListener>();
            }
            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
                onClick(gameObject);
            }
            if (onNotAudioClick != null)
            {
                onNotAudioClick(gameObject);
            }
            if (onNotParameterClick != null)
            {
                onNotParameterClick();
            }
        }
    }
}
