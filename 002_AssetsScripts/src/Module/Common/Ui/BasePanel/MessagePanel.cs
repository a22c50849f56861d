/*
 * Message dialog with text, an OK button and a close (X) button. InitSingle sets the text and OK
 * callback, hides X and stops the waiting indicator. InitDoubleSelection keeps both buttons and
 * takes a separate cancel callback. Each button plays the click sound, runs its callback if one is
 * set, and then destroys the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Tool;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Module.Common.Ui.BasePanel
{
    public class MessagePanel : NBasePanel
    {
        public Text MessageText;
        public GameObject BtnOk;
        public GameObject BtnX;
        /// <summary>
        /// Defaults to true. When it is true, OnInit plays the scale-in animation, and when it is
        /// false the dialog appears without one.
        /// </summary>
        public bool _Horizontal = true;

        protected Action ActionCompleted;
        protected Action ActionCanel;

        #region UI

        public void InitSingle(string text, Action completed = null)
        {
            MessageText.text = text;
            ActionCompleted = completed;
            // With X hidden, OK is the only way to close the dialog, and ActionCanel stays as it
            // was.
            BtnX.SetActive(false);
            UGUITool.StopWaiting();
        }

        public void InitDoubleSelection(string text, Action completed, Action canelAction)
        {
            MessageText.text = text;
            ActionCompleted = completed;
            ActionCanel = canelAction;
        }


        protected override void OnStart()
        {
            // The button listeners are attached in OnStart rather than in the Init methods, so
            // re-initialising the text and callbacks does not add handlers a second time.
            UGUIEventTriggerListener.Get(BtnOk).onClick += OnBtnOk;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnInit()
        {
            if (_Horizontal)
            {
                BaseNDoTween.StartScaleAnimaton(null);
            }
            
        }

        protected override void OnRemove()
        {
            // Clears the shared LastDoubleText in UGUITool when the dialog goes away.
            UGUITool.LastDoubleText = null;
        }


        private void OnBtnOk(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            if (ActionCompleted != null)
            {
                // The callback runs before RemoveDestroyPanel, so it still runs while the panel
                // exists and can open a new dialog first.
                ActionCompleted();
            }
            RemoveDestroyPanel();

        }

        private void OnBtnX(GameObject go)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            if (ActionCanel != null)
            {
                ActionCanel();
            }
            RemoveDestroyPanel();
        }

        #endregion
    }
}
