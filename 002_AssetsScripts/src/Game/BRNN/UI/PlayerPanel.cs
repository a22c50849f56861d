/*
 * Manages the seat widgets at the table. Seat 0 is the banker, seats 1 and up are seated players,
 * and otherPlayer stands for everyone without a seat. UpdateUser fills the seats and rebuilds
 * playerDict from roleId to seat, and the id lookups use that map or the seats' UserID to find
 * where animations should go, usually falling back to otherPlayer. SetMoneyData sends settlement
 * results to ShowAddmoneyAmt, which starts the matching seats' settlement animations. The panel
 * also sends one star image per bet region toward that region, until Clone_Xingxing_Dic destroys
 * them, and keeps a capped queue of player-info objects.
 */
using System;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.Game.BRNN.Ui
{
	public class PlayerPanel : NBasePanel
	{
		protected override void OnInit()
		{
			BaseNMaskCollider.IsColor = false;
			BaseNMaskCollider.IsCollider = false;
		}

		protected override void OnRemove()
		{
		}

		protected override void OnStart()
		{
			UGUIEventTriggerListener.Get(this.otherPlayer).onClick += new Action<GameObject>(this.ShowOtherPlayer);
			this.XingXing.gameObject.SetActive(false);
			this.SetPlayPos();
		}

		private void SetPlayPos()
		{
			// On the IphoneX layout only, seats 1 and up and otherPlayer are pushed to x = -150
			// (seats 3, 6, 7 and otherPlayer) or x = +150 (the rest), keeping their y. Seat 0 is
			// not moved.
			bool flag = DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX;
			if (flag)
			{
				for (int i = 1; i < this.player.Length; i++)
				{
					switch (i)
					{
					case 3:
					case 6:
					case 7:
						this.player[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f, this.player[i].transform.GetComponent<RectTransform>().anchoredPosition.y);
						break;
					default:
						this.player[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(150f, this.player[i].transform.GetComponent<RectTransform>().anchoredPosition.y);
						break;
					}
				}
				this.otherPlayer.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f, this.otherPlayer.transform.GetComponent<RectTransform>().anchoredPosition.y);
			}
		}

		public void UpdateUser(PlayerBase[] info)
		{
			this.playerDict.Clear();
			// Expects info to have no more entries than player; seats past info.Length keep their
			// previous active state.
			for (int i = 0; i < info.Length; i++)
			{
				this.player[i].gameObject.SetActive(true);
				// The banker at index 0 is never put in the map, and a repeated roleId keeps its
				// first seat.
				bool flag = i != 0 && !this.playerDict.ContainsKey(info[i].roleId);
				if (flag)
				{
					this.playerDict.Add(info[i].roleId, this.player[i]);
				}
				this.player[i].UpdatePlayerInfo(info[i], GameSingle<GameUIManager>.Instance.cardPanel.gameObject, i);
			}
		}

		public void Shangzhuang(PlayerBase info)
		{
			this.player[0].UpdatePlayerInfo(info, GameSingle<GameUIManager>.Instance.cardPanel.gameObject, 0);
		}

		public BRPlayerItem GetZhuang()
		{
			return this.player[0];
		}

		public Transform GetPlayerByUserID(int id)
		{
			Transform result;
			// An id of 0, or an id that no seat from 1 up holds, both resolve to otherPlayer's
			// transform.
			bool flag = id == 0;
			if (flag)
			{
				result = this.otherPlayer.transform;
			}
			else
			{
				for (int i = 0; i < this.player.Length; i++)
				{
					bool flag2 = i != 0 && this.player[i].UserID == id;
					if (flag2)
					{
						return this.player[i].transform;
					}
				}
				result = this.otherPlayer.transform;
			}
			return result;
		}

		public void ShowOtherPlayer(GameObject go)
		{
			AlwaySingle<NuiManager>.Instance.AddStaticPanel<BROtherPlayerPanel>(typeof(BROtherPlayerPanel), 0, 0, 0, null);
		}

		/// <summary>
		/// Looks up through playerDict, so the banker seat is never returned; unknown ids get
		/// otherPlayer.
		/// </summary>
		public GameObject GetPlayerById(long id)
		{
			GameObject result;
			bool flag = this.playerDict.ContainsKey(id);
			if (flag)
			{
				result = this.playerDict[id].gameObject;
			}
			else
			{
				result = this.otherPlayer;
			}
			return result;
		}

		/// <summary>
		/// Returns null for anyone not in playerDict, so callers must handle a missing target.
		/// </summary>
		public GameObject GetPlayerIdMove(long id)
		{
			GameObject result;
			bool flag = this.playerDict.ContainsKey(id);
			if (flag)
			{
				result = this.playerDict[id].MoveObj;
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Unlike the other lookups this scans every seat, banker included; an id of 0 always gives
		/// null.
		/// </summary>
		public BRPlayerItem GetPlayerId(long id)
		{
			for (int i = 0; i < this.player.Length; i++)
			{
				bool flag = id != 0 && this.player[i].UserID == id;
				if (flag)
				{
					return this.player[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Entries with a zero value are skipped, and the rest are divided by 1000 with integer
		/// division before display: 2500 gives 2, -1500 gives -1, and 500 gives 0.
		/// </summary>
		public void SetMoneyData(PBCalcInfoBase PBCalcInfoBase_)
		{
			bool flag = PBCalcInfoBase_.showPlayerResult != null;
			if (flag)
			{
				for (int i = 0; i < PBCalcInfoBase_.showPlayerResult.Length; i++)
				{
					bool flag2 = PBCalcInfoBase_.showPlayerResult[i].value != 0L;
					if (flag2)
					{
						this.ShowAddmoneyAmt(PBCalcInfoBase_.showPlayerResult[i].key.ToString(), PBCalcInfoBase_.showPlayerResult[i].value / 1000L);
					}
				}
				// The player's own result is matched by roleId and the banker's by its key, both
				// as strings.
				bool flag3 = PBCalcInfoBase_.self_calc.value != 0L;
				if (flag3)
				{
					this.ShowAddmoneyAmt(PBCalcInfoBase_.self_info.roleId.ToString(), PBCalcInfoBase_.self_calc.value / 1000L);
				}
				bool flag4 = PBCalcInfoBase_.banker_calc.value != 0L;
				if (flag4)
				{
					this.ShowAddmoneyAmt(PBCalcInfoBase_.banker_calc.key.ToString(), PBCalcInfoBase_.banker_calc.value / 1000L);
				}
			}
		}

		/// <summary>
		/// Matches id in three independent ways, so a single call can animate several seats. "系统"
		/// or the player's own nickname animates seat 0, the own nickname also animates seat 1, and
		/// any seat from 1 up whose UserID text equals id is animated too. Positive amounts also
		/// play the ADDMoneyAmt effect for 3 seconds, while zero or negative amounts only run
		/// SettlementAnim.
		/// </summary>
		private void ShowAddmoneyAmt(string id, long Value)
		{
			bool flag = id == "系统" || id == GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base.self_info.nick_name;
			if (flag)
			{
				bool flag2 = Value > 0L;
				if (flag2)
				{
					base.StartCoroutine(this.player[0].transform.GetComponent<BRPlayerItem>().SettlementAnim(Value));
					GameSingle<ADDMoneyAmt>.Instance.PlayAmt(this.player[0].transform, 3f);
				}
				else
				{
					base.StartCoroutine(this.player[0].transform.GetComponent<BRPlayerItem>().SettlementAnim(Value));
				}
			}
			bool flag3 = id == GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base.self_info.nick_name;
			if (flag3)
			{
				bool flag4 = Value > 0L;
				if (flag4)
				{
					base.StartCoroutine(this.player[1].transform.GetComponent<BRPlayerItem>().SettlementAnim(Value));
					GameSingle<ADDMoneyAmt>.Instance.PlayAmt(this.player[1].transform, 3f);
				}
				else
				{
					base.StartCoroutine(this.player[1].transform.GetComponent<BRPlayerItem>().SettlementAnim(Value));
				}
			}
			for (int i = 1; i < this.player.Length; i++)
			{
				bool flag5 = this.player[i].UserID.ToString() == id;
				if (flag5)
				{
					bool flag6 = Value > 0L;
					if (flag6)
					{
						base.StartCoroutine(this.player[i].transform.GetComponent<BRPlayerItem>().SettlementAnim(Value));
						GameSingle<ADDMoneyAmt>.Instance.PlayAmt(this.player[i].transform, 3f);
					}
					else
					{
						base.StartCoroutine(this.player[i].transform.GetComponent<BRPlayerItem>().SettlementAnim(Value));
					}
				}
			}
		}

		/// <summary>
		/// Allows only one star per region; region is 1-based, so region 1 uses BetsRegion[0].
		/// </summary>
		public void MoveXingXing(int region)
		{
			Image image = null;
			bool flag = this.Xingxing_Dic.Count == 0 || !this.Xingxing_Dic.ContainsKey(region);
			if (flag)
			{
				// Briefly activating the hidden template makes the clone active, and the template
				// is hidden again right after.
				this.XingXing.gameObject.SetActive(true);
				image = UnityEngine.Object.Instantiate<Image>(this.XingXing);
				image.transform.SetParent(this.XingXing.transform.parent.transform);
				image.transform.position = this.XingXing.transform.position;
				image.transform.localScale = this.XingXing.transform.localScale;
				this.XingXing.gameObject.SetActive(false);
				// Tweens to the region's second child over XingXingSpeed seconds.
				image.transform.DOMove(GameSingle<GameUIManager>.Instance.deskPanel.BetsRegion[region - 1].transform.GetChild(1).transform.position, this.XingXingSpeed, false);
				this.Xingxing_Dic.Add(region, image);
			}
		}

		/// <summary>
		/// Destroys every star copy and clears the map, so each region can receive a star again.
		/// </summary>
		public void Clone_Xingxing_Dic()
		{
			bool flag = this.Xingxing_Dic.Count != 0;
			if (flag)
			{
				foreach (Image x in this.Xingxing_Dic.Values)
				{
					UnityEngine.Object.Destroy(x.gameObject);
				}
				this.Xingxing_Dic.Clear();
			}
		}

		/// <summary>
		/// Keeps at most 7 entries: adding an eighth moves the oldest into the pool. Both paths
		/// dispatch "PlayerInformation" exactly once.
		/// </summary>
		public void AddPlayerInfoObj(GameObject _obj)
		{
			this.m_PlayerInfoObj.Add(_obj);
			bool flag = this.m_PlayerInfoObj.Count > 7;
			if (flag)
			{
				this.RemovePlayerInfoList();
			}
			else
			{
				GameSingle<GameUIManager>.Instance.simpleDispatch("PlayerInformation", null);
			}
		}

		/// <summary>
		/// Needs at least one entry, since it reads and removes index 0.
		/// </summary>
		public void RemovePlayerInfoList()
		{
			GameObject gameObject = this.m_PlayerInfoObj[0];
			this.m_PlayerInfoObj.RemoveAt(0);
			GameSingle<GamePoolManager>.Instance.IntoPool(gameObject.gameObject);
			GameSingle<GameUIManager>.Instance.simpleDispatch("PlayerInformation", null);
		}

		/// <summary>
		/// Maps roleId to seat for seats 1 and up only; UpdateUser rebuilds it.
		/// </summary>
		public Dictionary<long, BRPlayerItem> playerDict = new Dictionary<long, BRPlayerItem>();

		/// <summary>
		/// Index 0 is the banker seat.
		/// </summary>
		public BRPlayerItem[] player;

		public GameObject otherPlayer;

		/// <summary>
		/// Duration in seconds of each star's move tween.
		/// </summary>
		private float XingXingSpeed = 1f;

		public Image XingXing;

		/// <summary>
		/// Star copies keyed by 1-based bet region.
		/// </summary>
		public Dictionary<int, Image> Xingxing_Dic = new Dictionary<int, Image>();

		public GameObject AddMoneyAmt;

		public GameObject PlayerMinInfiPanel;

		public GameObject ChipParent;

		public List<GameObject> m_PlayerInfoObj = new List<GameObject>();
	}
}
