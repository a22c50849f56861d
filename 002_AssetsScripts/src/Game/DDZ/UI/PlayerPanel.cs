/*
 * Drives the Dou Dizhu table's player seats from game events. OnInit subscribes handlers to events
 * dispatched by DDZManager, and each handler casts the event's mData to the matching network
 * message before updating the PlayerItem seats. Seats are found either by a chair-number mapping
 * relative to the local station, by role id through GetIdOutPlayer, or by station through
 * GetstationOutPlayer. GameInit is the shared reset that hides the landlord markers, and several
 * handlers call it before applying new state. The panel also runs a looping "waiting" animation
 * coroutine and keeps a bounded queue of pooled player-info popups.
 */
namespace Assets.Scripts.Game.DDZ.UI
{
	using Assets.Scripts.Core.UI;
	using Assets.Scripts.Game.DDZ.Manager;
	using Assets.Scripts.Module.Common.Manager;
	using Assets.Scripts.Module.Tool;
	using Assets.Scripts.NetWork.Common;
	using Assets.Scripts.NetWork.DDZ;
	using Assets.Scripts.NetWork.SDModel;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using Assets.Scripts.Game.Common.Card;
	using Assets.Scripts.Game.Common.DDZPDK;
	using foundation;

	public class PlayerPanel : NBasePanel
	{
		/// <summary>
		/// Seat views indexed by on-screen position; UpdateUser always puts the local user in slot
		/// 0. Entries may be null, which GameInit, PlayerLeave and UpdateUser check for.
		/// </summary>
		public PlayerItem[] player;
		public int Dzid;
		public GameObject WaitFor_OBJ;

		protected override void OnInit()
		{
			GameSingle<DDZManager>.Instance.addEventListener("RefreshRoomData", new Action<EventX>(RefreshRoomData), 0);
			GameSingle<DDZManager>.Instance.addEventListener("RefreshPlayer", new Action<EventX>(UpdateUser), 0);
			GameSingle<DDZManager>.Instance.addEventListener("RefreshPlayerGold", new Action<EventX>(UpdataUserGold), 0);
			GameSingle<DDZManager>.Instance.addEventListener("RefreshHairCard", new Action<EventX>(RefreshHairCard), 0);
			GameSingle<DDZManager>.Instance.addEventListener("Refreshjiaofen", new Action<EventX>(Refreshjiaofen), 0);
			GameSingle<DDZManager>.Instance.addEventListener("RefreshJiabei", new Action<EventX>(RefreshDouble), 0);
			GameSingle<DDZManager>.Instance.addEventListener("RefreshLiuju", new Action<EventX>(RefreshLiuju), 0);
			GameSingle<DDZManager>.Instance.addEventListener("IdentityChange", new Action<EventX>(IdentityChange), 0);
			GameSingle<DDZManager>.Instance.addEventListener("LandlordPlayCard", new Action<EventX>(LandlordPlayCard), 0);
			GameSingle<DDZManager>.Instance.addEventListener("PlayerGetIn", new Action<EventX>(PlayerGetIn), 0);
		}

		protected override void OnRemove()
		{
		}

		protected override void OnStart()
		{
			this.GameInit();
			// These are static flags on BaseNMaskCollider, so setting them affects every user of
			// that class, not only this panel.
			BaseNMaskCollider.IsCollider = false;
			BaseNMaskCollider.IsColor = false;
		}

		public void GameInit()
		{	
			for (int i = 0; i < this.player.Length; i++)
			{
				if (this.player[i] != null)
				{
					this.player[i].Landlord.SetActive(false);
				}
			}
		}

		private void PlayerGetIn(EventX obj)
		{
			PlayerBase p = (PlayerBase)obj.mData;
			// Unlike PlayerLeave and PlayIn, this uses p.station directly as the array index
			// without ChairNOToNewCoordinate.
			player[p.station].gameObject.SetActive(true);

			player[p.station].UpdateData(p);

		}

		public void PlayerLeave(int pos, int state)
		{
			// Converts the server chair number, taken relative to myStation, into an index into
			// player.
			int index = GameSingle<DDZManager>.Instance.ChairNOToNewCoordinate(pos, GameSingle<DDZManager>.Instance.myStation);
			// Only state 1 clears the seat. Its effect images are reset, its card count is set to
			// -1 and it is hidden; any other state leaves the seat untouched.
			if ((state == 1) && (this.player[index] != null))
			{
				this.player[index].ShowEffectItem_.Initialization();
				this.player[index].SetCardSum(-1L);
				this.player[index].gameObject.SetActive(false);
			}
		}

		public void PlayIn(int pos)
		{
			int index = GameSingle<DDZManager>.Instance.ChairNOToNewCoordinate(pos, GameSingle<DDZManager>.Instance.myStation);
			this.player[index].gameObject.SetActive(true);
		}

		private void RefreshRoomData(EventX x)
		{
			PBDDZEnterGameRs rs = (PBDDZEnterGameRs) x.mData;
			if (rs.robBanker != null)
			{
				for (int i = 0; i < rs.robBanker.Length; i++)
				{
					// Only robBanker entries whose param4 is 1 are applied. The matching seat's
					// landlord marker is turned off and its id is stored in Dzid (narrowed to
					// int). A param1 with no matching seat ends the whole method.
					if (rs.robBanker[i].param4 == 1L)
					{
						PlayerItem item = this.GetIdOutPlayer(rs.robBanker[i].param1);
						if (item == null)
						{
							return;
						}
						item.SetLandlord(false);
						this.Dzid = (int) item.id;
					}
				}
			}
		}

		public void UpdateUser(EventX x)
		{
			List<PlayerBase> mData = (List<PlayerBase>) x.mData;
			// Landlord markers are hidden before any seat is refilled from the new list.
			this.GameInit();
			// At most three players fit the table; a larger list is only logged and shown as a
			// message, and no seat is updated.
			if (mData.Count <= 3)
			{
				for (int i = 0; i < mData.Count; i++)
				{
					// The local user is matched by role id rather than station and always goes to
					// slot 0. Their tuoGuan value also sets the manager's IsTuoguan flag, both on
					// and off.
					if (mData[i].roleId == CommonManager.UserId)
					{
						if (this.player[0] != null)
						{
							this.player[0].gameObject.SetActive(true);
							this.player[0].UpdateData(mData[i]);
						}
						if (mData[i].tuoGuan == 1)
						{
							GameSingle<DDZManager>.Instance.IsTuoguan = true;
							if (this.player[0] != null)
							{
								this.player[0].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, true, null);
							}
						}
						else
						{
							GameSingle<DDZManager>.Instance.IsTuoguan = false;
						}
					}
					else
					{
						int index = GameSingle<DDZManager>.Instance.ChairNOToNewCoordinate(mData[i].station, GameSingle<DDZManager>.Instance.myStation);
						if (this.player[index] != null)
						{
							this.player[index].gameObject.SetActive(true);
							this.player[index].UpdateData(mData[i]);
							if (mData[i].tuoGuan == 1)
							{
								// Other players get the OtherTuoguan image, and no manager flag is
								// changed for them.
								this.player[index].ShowEffectItem_.Show_img(ShowImgType.OtherTuoguan, true, null);
							}
						}
					}
				}
			}
			else
			{
				string str = "人数超出范围";
				int num2 = mData.Count;
				GameDebug.LogYellow(str + num2.ToString());
				string message = "人数超出范围";
				num2 = mData.Count;
				UGUITool.ShowMessageLog(message + num2.ToString(), false);
			}
		}

		public void UpdataUserGold(EventX x)
		{
			// mData maps role id to gold. The first id that has no seat returns from the method,
			// so any later entries are not applied.
			foreach (KeyValuePair<long, long> pair in (Dictionary<long, long>) x.mData)
			{
				PlayerItem item = this.GetIdOutPlayer(pair.Key);
				if (item == null)
				{
					return;
				}
				item.UpdataGold(pair.Value);
			}
		}

		private void RefreshHairCard(EventX x)
		{

			PBDDZDealCard mData = (PBDDZDealCard) x.mData;
			GameDebug.Log("收到发牌信息轮到玩家" + mData.nextOpt.ToString() + "操作");
			PlayerItem item = this.GetstationOutPlayer(mData.nextOpt);
		}

		private void Refreshjiaofen(EventX x)
		{
            PBFourLong mData = (PBFourLong)x.mData;
            // param1 is the bidder's role id and param3 the bid. Values 0 to 3 choose the image
            // and the audio clip, voiced by the player's sex; any other value does nothing.
            PlayerItem player = GetIdOutPlayer(mData.param1);
            if (player == null)
            {
                 return;
            }
            Debug.Log("玩家+" + player.id.ToString() + "叫了分数为" + mData.param3.ToString());
            long param3 = mData.param3;
            switch (param3)
            {
                case 0L:
                    player.ShowEffectItem_.Show_img(ShowImgType.NotToCall_img, true, null);
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.rate_0, player.m_PlayerBase.sex);
                    break;
                case 1L:
                    player.ShowEffectItem_.Show_img(ShowImgType.Branch_1_img, true, null);
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.rate_1, player.m_PlayerBase.sex);
                    break;
                case 2L:
                    player.ShowEffectItem_.Show_img(ShowImgType.Branch_2_img, true, null);
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.rate_2, player.m_PlayerBase.sex);
                    break;
                case 3L:
                    player.ShowEffectItem_.Show_img(ShowImgType.Branch_3_img, true, null);
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.rate_3, player.m_PlayerBase.sex);
                    // A bid of 3 clears the effect images of every seat on the panel held by
                    // DDZManager. The bid images are therefore reset immediately.
                    for (int i = 0; i < GameSingle<DDZManager>.Instance.playerPanel_.player.Length; i++)
                    {
                        GameSingle<DDZManager>.Instance.playerPanel_.player[i].ShowEffectItem_.Initialization();
                    }
                    break;
                default:
                    break;
            }
        }

		private void RefreshDouble(EventX x)
		{
			PBFourLong mData = (PBFourLong) x.mData;
			PlayerItem item = this.GetIdOutPlayer(mData.param1);
			// param3 of 1 shows "no double" and 2 shows "double" with matching audio; other values
			// do nothing.
			if (item == null)
			{
				return;
			}
			else if (mData.param3 == 1L)
			{
				item.ShowEffectItem_.Show_img(ShowImgType.NotDoubling_img, true, null);
				GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.no_double, item.m_PlayerBase.sex);
			}
			else if (mData.param3 == 2L)
			{
				item.ShowEffectItem_.Show_img(ShowImgType.Double_img, true, null);
				GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType._double, item.m_PlayerBase.sex);
			}
		}

		private void IdentityChange(EventX x)
		{
			// Markers are reset first, so only players flagged in this message end up as landlord.
			this.GameInit();
			PBSynDutyChange mData = (PBSynDutyChange) x.mData;
			GameDebug.Log("返回身份变更信息");
			for (int i = 0; i < mData.dutys.pbList.Length; i++)
			{
				// value 1 marks the landlord. Other players' counters show 20 cards for the
				// landlord and 17 for the rest; the local user's count is left alone. A key with
				// no matching seat ends the method, which also skips the final reset.
				if (mData.dutys.pbList[i].value == 1)
				{
					PlayerItem item = this.GetIdOutPlayer(mData.dutys.pbList[i].key);
					if (item == null)
					{
						return;
					}
					item.SetLandlord(true);
                    if (item.id != CommonManager.UserId)
                    {
                        item.SetCardSum(20);
                    }
				}
				else
				{
					PlayerItem item2 = this.GetIdOutPlayer(mData.dutys.pbList[i].key);
					if (item2 == null)
					{
						return;
					}
                    if (item2.id != CommonManager.UserId)
                    {
                        item2.SetCardSum(17);
                    }
				}
			}
			// After the roles are applied, all seats' effect images are cleared through the panel
			// held by DDZManager.
			for (int j = 0; j < GameSingle<DDZManager>.Instance.playerPanel_.player.Length; j++)
			{
				GameSingle<DDZManager>.Instance.playerPanel_.player[j].ShowEffectItem_.Initialization();
			}
		}

		private void RefreshLiuju(EventX x)
		{
			for (int i = 0; i < GameSingle<DDZManager>.Instance.playerPanel_.player.Length; i++)
			{
				GameSingle<DDZManager>.Instance.playerPanel_.player[i].ShowEffectItem_.Initialization();
			}
			this.GameInit();
		}

		private void LandlordPlayCard(EventX x)
		{
			PBThreeLongInt mData = (PBThreeLongInt) x.mData;
			if (mData != null)
			{
				long one = mData.one;
				long roleId = CommonManager.UserId;
			}
		}

		private PlayerItem GetstationOutPlayer(int station_)
		{
			// Linear search that returns the first seat whose Mystation equals station_, or null
			// when none match.
			foreach (PlayerItem item in this.player)
			{
				if (item.Mystation == station_)
				{
					return item;
				}
			}
			return null;
		}

		private PlayerItem GetIdOutPlayer(long id)
		{
			// Linear search that returns the first seat whose id equals id, or null when none
			// match. Callers treat null as "player not seated".
			foreach (PlayerItem item in this.player)
			{
				if (item.id == id)
				{
					return item;
				}
			}
			return null;
		}

		public void ShowWaitFor(bool isshow)
		{
			this.WaitFor_OBJ.SetActive(isshow);
			// Showing starts the animation coroutine. Hiding calls StopAllCoroutines, which stops
			// every coroutine on this component, not only the animation.
			if (isshow)
			{
				base.StartCoroutine(this.ShowWaitForAmt(isshow));
			}
			else
			{
				base.StopAllCoroutines();
			}
		}

		public IEnumerator ShowWaitForAmt(bool isshow = false)
		{
			// Takes children 8, 9 and 10 of WaitFor_OBJ's second child, so that hierarchy must
			// contain them.
			GameObject[] objArray1 = new GameObject[] { this.WaitFor_OBJ.transform.GetChild(1).transform.GetChild(8).gameObject, this.WaitFor_OBJ.transform.GetChild(1).transform.GetChild(9).gameObject, this.WaitFor_OBJ.transform.GetChild(1).transform.GetChild(10).gameObject };
			int index = 0;
			// isshow is never changed inside the loop, so the loop only ends when the coroutine is
			// stopped. Image num is enabled when index > num. With index cycling 0, 1, 2, 3, the
			// dots show 0, 1, 2 and then 3 images, and each step lasts 0.5 s, giving a 2 s cycle.
			while (isshow)
			{
				int num;
				for (num = 0; num < objArray1.Length; num++)
				{
					objArray1[num].gameObject.GetComponent<Image>().enabled = index > num;
				}
				yield return new WaitForSeconds(0.5f);
				index++;
				if (index == 4)
				{
					index = 0;
				}
			}
		}

		/// <summary>
		/// Open player-info popups, oldest first; the list is capped at 7 entries.
		/// </summary>
		public List<GameObject> m_PlayerInfoObj =new List<GameObject>();
		public void AddPlayerInfoObj(GameObject _obj)
		{
			this.m_PlayerInfoObj.Add(_obj);
			// When an eighth popup is added, the oldest is returned to the pool. That removal
			// dispatches "PlayerInformation" itself, so the event fires exactly once on either
			// path.
			if (this.m_PlayerInfoObj.Count > 7)
			{
				RemovePlayerInfoList();
				return;
			}
			GameSingle<DDZManager>.Instance.simpleDispatch("PlayerInformation", null);
		}
		public void RemovePlayerInfoList()
		{
			GameDebug.LogGreen("測試看看關閉玩家信息");
			// Expects at least one entry; removing from an empty list would throw.
			GameObject _obj = m_PlayerInfoObj[0];
			m_PlayerInfoObj.RemoveAt(0);
			GameSingle<Tools.GamePoolManager>.Instance.IntoPool(_obj.gameObject);
			GameSingle<DDZManager>.Instance.simpleDispatch("PlayerInformation", null);
		}
	}
}
