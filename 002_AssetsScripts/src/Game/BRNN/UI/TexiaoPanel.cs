/*
 * Drives the round-effect animator and a waiting indicator from GameUIManager events. Start and
 * stop first cancel any running wait, then set an Animator trigger and play the sound named by
 * AudioPath plus the BRNNAudioType name. GameWaitFor runs a coroutine that steps dot icons every
 * half second for the given number of seconds. Listeners added in OnStart are removed in OnRemove.
 */
using System;
using System.Collections;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.BRNN.Ui
{
	public class TexiaoPanel : NBasePanel
	{
		protected override void OnStart()
		{
			BaseNMaskCollider.IsColor = false;
			BaseNMaskCollider.IsCollider = false;
			this.m_Animation = base.transform.GetComponent<Animator>();
			GameSingle<GameUIManager>.Instance.addEventListener("GameStartAmt", new Action<EventX>(this.OnGameStartAmt), 0);
			GameSingle<GameUIManager>.Instance.addEventListener("GameStopAmt", new Action<EventX>(this.OnGameStopAmt), 0);
			GameSingle<GameUIManager>.Instance.addEventListener("GameWaitFor", new Action<EventX>(this.OnGameWaitFor), 0);
		}

		protected override void OnInit()
		{
		}

		protected override void OnRemove()
		{
			GameSingle<GameUIManager>.Instance.removeEventListener("GameStartAmt", new Action<EventX>(this.OnGameStartAmt));
			GameSingle<GameUIManager>.Instance.removeEventListener("GameStopAmt", new Action<EventX>(this.OnGameStopAmt));
			GameSingle<GameUIManager>.Instance.removeEventListener("GameWaitFor", new Action<EventX>(this.OnGameWaitFor));
		}

		private void OnGameStopAmt(EventX x)
		{
			this.StopOnRefreshIng_IE();
			this.m_Animation.SetTrigger("gameStop");
			AudioManager instance = AlwaySingle<AudioManager>.Instance;
			string text = GameSingle<GameUIManager>.Instance.AudioPath;
			BRNNAudioType brnnaudioType = BRNNAudioType.stop;
			instance.PlayAloneSound(text + brnnaudioType.ToString());
		}

		private void OnGameStartAmt(EventX x)
		{
			this.StopOnRefreshIng_IE();
			this.m_Animation.SetTrigger("playTheGame");
			AudioManager instance = AlwaySingle<AudioManager>.Instance;
			string text = GameSingle<GameUIManager>.Instance.AudioPath;
			BRNNAudioType brnnaudioType = BRNNAudioType.start;
			instance.PlayAloneSound(text + brnnaudioType.ToString());
		}

		private void OnGameWaitFor(EventX x)
		{
			// mData must hold a boxed int, which is then widened to float seconds.
			float time = (int)x.mData;
			this._Coroutine = base.StartCoroutine(this.OnRefreshIng_IE(time));
		}

		/// <summary>
		/// dotCount cycles through 0 to 3, and icon i shows when dotCount &gt; i. With _time = 3
		/// the loop runs 6 half-second steps, and a non-positive time hides the panel right after
		/// showing it.
		/// </summary>
		private IEnumerator OnRefreshIng_IE(float _time)
		{
			this.WaitPanel.SetActive(true);
			int dotCount = 0;
			while (_time > 0f)
			{
				for (int i = 0; i < this.WaitIcon.Length; i++)
				{
					this.WaitIcon[i].SetActive(dotCount > i);
				}
				yield return new WaitForSeconds(0.5f);
				dotCount++;
				if (dotCount == 4)
				{
					dotCount = 0;
				}
				_time -= 0.5f;
			}
			this.WaitPanel.SetActive(false);
		}

		private void StopOnRefreshIng_IE()
		{
			// _Coroutine is never cleared, so once any wait has started, every later start or stop
			// event hides WaitPanel.
			bool flag = this._Coroutine != null;
			if (flag)
			{
				base.StopCoroutine(this._Coroutine);
				this.WaitPanel.SetActive(false);
			}
		}

		private Animator m_Animation;

		public GameObject WaitPanel;

		public GameObject[] WaitIcon;

		private Coroutine _Coroutine;
	}
}
