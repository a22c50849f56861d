/*
 * Shows three timed banners for bet start, bet close and game start. It listens on
 * SpecialEffectManger for the matching SpecialEffectEvent names. Each handler shows its object and
 * starts a coroutine that hides it after a fixed delay. The game-start banner also scales up and
 * starts a sprite animation part-way through.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Tool.iOSTool;
using DG.Tweening;
using foundation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.SpecialEffect
{
    public class SpecialEffectPanel : NBasePanel
    {
        public GameObject StartNote;
        public GameObject NoMoreBet;
        public GameObject StartGame;
        public UGUISpriteAnimation StartGameTX;

        protected override void OnStart()
        {
            SpecialEffectManger.Instance.addEventListener(SpecialEffectEvent.StartNote, OnStartNote);
            SpecialEffectManger.Instance.addEventListener(SpecialEffectEvent.NoMoreBet, OnNoMoreBet);
            SpecialEffectManger.Instance.addEventListener(SpecialEffectEvent.StartGame, OnStartGame);
        }
        protected override void OnInit(){}
        /// <summary>
        /// Unsubscribes the same three handlers registered in OnStart.
        /// </summary>
        protected override void OnRemove()
        {
            SpecialEffectManger.Instance.removeEventListener(SpecialEffectEvent.StartNote, OnStartNote);
            SpecialEffectManger.Instance.removeEventListener(SpecialEffectEvent.NoMoreBet, OnNoMoreBet);
            SpecialEffectManger.Instance.removeEventListener(SpecialEffectEvent.StartGame, OnStartGame);
        }

        /// <summary>
        /// 开始下单
        /// </summary>
        /// <param name="x"></param>
        private void OnStartNote(EventX x)
        {
            StartNote.gameObject.SetActive(true);
            // If the event fires again within 3 s, the earlier coroutine still hides the banner at
            // its own time.
            StartCoroutine(CloseSetActive(StartNote, 3f));
        }

        /// <summary>
        /// 停止下单
        /// </summary>
        /// <param name="x"></param>
        private void OnNoMoreBet(EventX x)
        {
            NoMoreBet.gameObject.SetActive(true);
            StartCoroutine(CloseSetActive(NoMoreBet, 3f));
        }

        /// <summary>
        /// 正式开始
        /// </summary>
        /// <param name="x"></param>
        private void OnStartGame(EventX x)
        {
            // Scale is reset to zero first so the tween always grows the banner from nothing to
            // full size over 0.5 s.
            StartGame.transform.localScale = Vector3.zero;
            StartGame.gameObject.SetActive(true);
            StartGame.transform.DOScale(Vector3.one, 0.5f);
            // The sprite animation starts 1 s in and the banner hides at 2.5 s, so the animation
            // is visible for about 1.5 s.
            StartCoroutine(SetTX(StartGameTX, 1f));
            StartCoroutine(CloseSetActive(StartGame,2.5f));
        }

        private IEnumerator SetTX(UGUISpriteAnimation _obj,float _time)
        {
            yield return new WaitForSeconds(_time);
            // Only sets IsPlaying to true; nothing in this panel sets it back to false.
            _obj.IsPlaying = true;
        }
        private IEnumerator CloseSetActive(GameObject _obj,float _time)
        {
            yield return new WaitForSeconds(_time);
            _obj.SetActive(false);
        }

    }
}
