/*
 * Drives one seat on the game table. It shows the player's head, frame, name, coins and VIP level,
 * and opens an info popup when the head is clicked. It also plays the win or loss float at
 * settlement and deducts bet amounts from the shown coins. Several behaviours depend on the
 * GameObject's name: "MyPlayerItem", "ZhuangPlayerItem", "1" and "4". UpdatePlayerInfo must run
 * first, because the click handler, coin refresh and deduction all read the player data it stores.
 * Gold values are kept in thousandths and shown divided by 1000 with two decimals.
 */
using System.Collections;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BRNN.Ui;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Common
{
	public class BRPlayerItem : MonoBehaviour
	{
		public Image headImg;

		public Text name;

		public Text coin;

		public Image vip;

		public GameObject AddMoney;

		public GameObject ReduceMoney;

		public Image head_frame;

		/// <summary>
		/// Copied from the player's roleId each time UpdatePlayerInfo runs.
		/// </summary>
		public long UserID;

		/// <summary>
		/// Set together with PlayerBase_ to the same object in UpdatePlayerInfo. The popup and coin
		/// refresh read this one.
		/// </summary>
		private PlayerBase m_PlayerBase;

		public float m_Speed = 0.05f;

		private GameObject m_PlayerMinInfiPanel;

		public Transform m_PlayerMinInfiParent;

		/// <summary>
		/// ReduceMoneytext lowers gold through this reference.
		/// </summary>
		private PlayerBase PlayerBase_;

		public GameObject MoveObj;

		public GameObject PlayerInfo;

		/// <summary>
		/// Seat index from UpdatePlayerInfo, turned into a popup position by GetPos.
		/// </summary>
		private int m_index;

		private float thismoney;

		/// <summary>
		/// Coin values cached for the seats named "1" and "4". SettlementAnim writes them back on a
		/// win.
		/// </summary>
		private float player1_money;

		private float player2_money;

		private float zhuang;

		private void Start()
		{
			UGUIEventTriggerListener.Get(headImg.gameObject).onClick += headImg_onClick;
		}

		private void headImg_onClick(GameObject obj)
		{
			int pos = GetPos(m_index);
			// The popup opens only if player data is set, the seat maps to a non-zero position, a
			// parent is assigned, and this seat has no popup showing.
			if (m_PlayerBase != null && pos != 0 && m_PlayerMinInfiParent != null && (PlayerInfo == null || !PlayerInfo.activeSelf))
			{
				GameObject pool = GameSingle<GamePoolManager>.Instance.GetPool("Common/Lobby/Prefab/PlayerInfoItem", Vector3.zero, m_PlayerMinInfiPanel.transform);
				// The pool may hand back an object that another seat still holds as its
				// PlayerInfo. That seat's reference is cleared so only this seat owns the popup.
				for (int i = 0; i < Object.FindObjectsOfType<BRPlayerItem>().Length; i++)
				{
					if (FindObjectsOfType<BRPlayerItem>()[i].PlayerInfo != null && pool == FindObjectsOfType<BRPlayerItem>()[i].PlayerInfo)
					{
						Object.FindObjectsOfType<BRPlayerItem>()[i].PlayerInfo = null;
						break;
					}
				}
				PlayerInfo = pool;
				PlayerInfo.GetComponent<LHDPlayerInfoItem>().SetData(m_PlayerBase, pos, m_PlayerMinInfiParent);
				NuiTool.RefreshRectTransFrom(PlayerInfo, m_PlayerMinInfiPanel.gameObject);
				GameSingle<GameUIManager>.Instance.playerPanel.AddPlayerInfoObj(PlayerInfo);
			}
		}

		/// <summary>
		/// Maps seat indices 2 to 7 onto popup positions 1, 2, 5, 3, 4 and 6. For example, index 4
		/// gives 5. Any other index gives 0, which blocks the popup in headImg_onClick.
		/// </summary>
		private int GetPos(int _pos)
		{
			if (_pos > 1 && _pos < 8)
			{
				if (_pos == 2)
				{
					return 1;
				}
				if (_pos == 3)
				{
					return 2;
				}
				if (_pos == 4)
				{
					return 5;
				}
				if (_pos == 5)
				{
					return 3;
				}
				if (_pos == 6)
				{
					return 4;
				}
				if (_pos == 7)
				{
					return 6;
				}
				return 0;
			}
			return 0;
		}

		/// <summary>
		/// Coroutine. During settlement it first restores the final coin text: from the result's
		/// gold for MyPlayerItem, or from the cached value for seats "1" and "4" when they won. It
		/// then floats a gain or loss label. A score of 0 takes the loss branch and shows "0.00元".
		/// </summary>
		public IEnumerator SettlementAnim(long score)
		{
			if (GameSingle<GameUIManager>.Instance.gameState == GameState.GameSettlement)
			{
				if (gameObject.name == "MyPlayerItem")
				{
					coin.text = (GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base.self_info.gold / 1000f).ToString("#0.00");
				}
				if (gameObject.name == "1" && score > 0)
				{
					coin.text = player1_money.ToString("#0.00");
				}
				if (gameObject.name == "4" && score > 0)
				{
					coin.text = player2_money.ToString("#0.00");
				}
			}
			if (score > 0)
			{
				AddMoney.transform.localPosition = new Vector3(8f, -5.6f, 0f);
				// "+" is added only for gains. For losses the number's own minus sign shows.
				AddMoney.GetComponentInChildren<Text>().text = "+" + score.ToString("#0.00") + "元";
				AddMoney.gameObject.SetActive(true);
				AddMoney.transform.DOLocalMove(new Vector3(0f, 30f, 0f), 1f);
				// The label moves for 1 second and stays visible for 3 in total. Only the gain
				// label is moved back to zero afterwards.
				yield return new WaitForSeconds(3f);
				AddMoney.gameObject.SetActive(false);
				AddMoney.transform.localPosition = Vector3.zero;
			}
			else
			{
				ReduceMoney.transform.localPosition = new Vector3(-6f, -5.6f, 0f);
				ReduceMoney.GetComponentInChildren<Text>().text = score.ToString("#0.00") + "元";
				ReduceMoney.gameObject.SetActive(true);
				ReduceMoney.transform.DOLocalMove(new Vector3(0f, 30f, 0f), 1f);
				yield return new WaitForSeconds(3f);
				ReduceMoney.gameObject.SetActive(false);
			}
		}

		public void UpdatePlayerInfo(PlayerBase info, GameObject _PlayerMinInfiPanel, int _index)
		{
			PlayerBase_ = info;
			m_PlayerMinInfiPanel = _PlayerMinInfiPanel;
			m_PlayerBase = info;
			m_index = _index;
			headImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + m_PlayerBase.head_icon);
			head_frame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + m_PlayerBase.head_frame);
			// On the banker seat, a nickname equal to this fixed string hides the text and enables
			// the Image inside the name instead.
			if (transform.name == "ZhuangPlayerItem")
			{
				if (m_PlayerBase.nick_name == "系统为庄")
				{
					name.text = "";
                    name.GetComponentInChildren<Image>().enabled = true;
				}
				else
				{
					name.text = m_PlayerBase.nick_name;
                    name.GetComponentInChildren<Image>().enabled = false;
				}
			}
			else
			{
				name.text = m_PlayerBase.nick_name;
			}
			Text text = coin;
			// For example, gold 150000 shows as "150.00".
			float num = m_PlayerBase.gold / 1000f;
			text.text = num.ToString("#0.00");
			if (transform.name == "1")
			{
				// Parses the text just written, so the cached value is already rounded to two
				// decimals.
				player1_money = float.Parse(coin.text);
				Debug.Log("wanji1" + player1_money);
			}
			if (transform.name == "4")
			{
				player2_money = float.Parse(coin.text);
				Debug.Log("wanji2" + player2_money);
			}
			// Must run after the coin text is set. During settlement it rewinds the local player's
			// display to the balance before the win.
			GetPlayerMoneyChange();
			UserID = m_PlayerBase.roleId;
			// Levels 9 and above share the level-9 sprite. The VIP badge is shown in both
			// branches.
			if (m_PlayerBase.vip_level >= 9)
			{
                vip.transform.parent.setActive(true);
				vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_9");
			}
			else
			{
                vip.transform.parent.setActive(true);
				vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + m_PlayerBase.vip_level);
			}
		}

		public void GetPlayerMoneyChange()
		{
			if (GameSingle<GameUIManager>.Instance.gameState == GameState.GameSettlement)
			{
				if (transform.name == "MyPlayerItem")
				{
					thismoney = float.Parse(coin.text);
					// The check uses integer division, so wins below 1000 (under 1.00) are not
					// subtracted. For example, 150.00 with a win of 20000 shows 130.00.
					if (GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base.self_calc.value / 1000 > 0)
					{
						Text text = coin;
						float num = float.Parse(coin.text) - GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base.self_calc.value / 1000f;
						text.text = num.ToString("#0.00");
					}
				}
			}
			else
			{
				// Outside settlement the coin text is rebuilt from gold, as in UpdatePlayerInfo.
				Text text2 = coin;
				float num = m_PlayerBase.gold / 1000f;
				text2.text = num.ToString("#0.00");
			}
		}

		/// <summary>
		/// The value is in display units. Deducting 5 turns "150.00" into "145.00" and lowers gold
		/// by 5000. Each half is skipped if its target is null.
		/// </summary>
		public void ReduceMoneytext(int value)
		{
			if (coin != null)
			{
				Text text = coin;
				float num = float.Parse(coin.text) - value;
				text.text = num.ToString("#0.00");
			}
			if (PlayerBase_ != null)
			{
				PlayerBase_.gold -= value * 1000;
			}
		}
	}
}
