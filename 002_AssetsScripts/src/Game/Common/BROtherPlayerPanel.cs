/*
 * Lists the other players at the table. On start it asks the selected game's manager for the
 * player list and subscribes to the reply. Each reply handler numbers the entries by their
 * position and hands them to the scroll view. OnRemove drops the subscription, and the close
 * button removes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.NetWork.Common;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Common
{
	public class BROtherPlayerPanel : NBasePanel
	{
		public BaseScrollView otherPlayerView;

		public GameObject btnX;

		protected override void OnStart()
		{
			UGUIEventTriggerListener.Get(btnX).onClick += OnBtnX;
			// Game id 23 neither requests the list nor subscribes. BRNN (id 2) asks through its own
			// manager and hears the 30317 reply directly. OnRemove checks the same ids so that
			// removal matches registration.
			if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 2)
			{
				GameSingle<BRNN.Ui.GameUIManager>.Instance.RequestPlayer();
				AlwaySingle<Core.foundation.EventManager>.Instance.AddVoEventListener<PBPlayerList>(OnRefreshPBPlayerListData);
			}
			else if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id != 23)
			{
				GameSingle<LHDManger>.Instance.RequestPlayer();
				GameSingle<LHDManger>.Instance.addEventListener("RefreshPBPlayerListData", OnRefreshPBPlayerListData);
			}
		}

		protected override void OnInit()
		{
		}

		protected override void OnRemove()
		{
			if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 2)
			{
				AlwaySingle<Core.foundation.EventManager>.Instance.RemoveVoEventListener<PBPlayerList>(OnRefreshPBPlayerListData);
			}
			else if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id != 23)
			{
				GameSingle<LHDManger>.Instance.removeEventListener("RefreshPBPlayerListData", OnRefreshPBPlayerListData);
			}
		}

		private void OnRefreshPBPlayerListData(EventX x)
		{
			// The event carries the player list as its untyped payload.
			PBPlayerList pBPlayerList = (PBPlayerList)x.mData;
			List<PBWinAndBet> list = new List<PBWinAndBet>();
			int num = 0;
			foreach (PBWinAndBet item in pBPlayerList.list)
			{
				// The server's rank is overwritten with the zero-based list index, changing the
				// received items themselves. The first player gets rank 0, and indices 9 and up
				// show as numbers in BROtherPlayerItem.
				item.player.rank = num;
				list.Add(item);
				num++;
			}
			// The scroll view gets the items both as an ArrayList in objectsDataArr and as the
			// list passed to RefreshPrefabs.
			otherPlayerView.objectsDataArr = new ArrayList(list);
			otherPlayerView.RefreshPrefabs(list);
		}

		/// <summary>
		/// Public overload that takes the list directly instead of through an EventX, with the same
		/// numbering and refresh.
		/// </summary>
		public void OnRefreshPBPlayerListData(PBPlayerList PBPlayerList_)
		{
			List<PBWinAndBet> list = new List<PBWinAndBet>();
			int num = 0;
			foreach (PBWinAndBet item in PBPlayerList_.list)
			{
				item.player.rank = num;
				list.Add(item);
				num++;
			}
			otherPlayerView.objectsDataArr = new ArrayList(list);
			otherPlayerView.RefreshPrefabs(list);
		}

		private void OnBtnX(GameObject go)
		{
			RemoveStaticPanel();
		}
	}
}
