/*
 * Fills one row of a player-ranking scroll list from a PBWinAndBet record: a rank badge or rank
 * number, head icon and frame, VIP badge, nickname, gold, bet amount and the pair's key. The
 * lifecycle hooks are empty, and all the work happens in RefreshChildData, which takes the row's
 * data as a plain object and casts it.
 */
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Common
{
	public class BROtherPlayerItem : ViewItem
	{
		public Image RankImg;

		public Text RankText;

		public Image vip;

		public Text nickName;

		public Text coin;

		public Image head;

		public Image headfame;

		public Text Bets;

		public Text WinVictory;

		public override void OnReceived(bool isMine)
		{
		}

		protected override void OnInit()
		{
		}

		protected override void OnRemove()
		{
		}

		protected override void OnStart()
		{
		}

		protected override void RefreshChildData(object data)
		{
			PBWinAndBet pBWinAndBet = (PBWinAndBet)data;
			// Ranks above 8 show as text, with the image hidden. Ranks up to 8 load a sprite named
			// by the rank, so rank 3 loads "rank_3".
			if (pBWinAndBet.player.rank > 8)
			{
				RankImg.gameObject.SetActive(value: false);
                RankText.transform.parent.setActive(true);
				RankText.text = pBWinAndBet.player.rank.ToString();
			}
			else
			{
                RankText.transform.parent.setActive(false);
				RankImg.gameObject.SetActive(value: true);
				RankImg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Rank/rank_" + pBWinAndBet.player.rank);
			}
			head.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + pBWinAndBet.player.head_icon);
			headfame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + pBWinAndBet.player.head_frame);
			// A negative vip_level leaves the VIP badge as it was. Levels above 9 all use the
			// level-9 sprite.
			if (pBWinAndBet.player.vip_level >= 0)
			{
                vip.transform.parent.setActive(true);
				if (pBWinAndBet.player.vip_level > 9)
				{
					vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_9");
				}
				else
				{
					vip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/num_vip_" + pBWinAndBet.player.vip_level);
				}
			}
			nickName.text = pBWinAndBet.player.nick_name;
			Text text = coin;
			// Amounts are in thousandths and use integer division, which drops the remainder, so
			// 12999 shows as "12".
			long num = pBWinAndBet.player.gold / 1000;
			text.text = num.ToString();
			Text bets = Bets;
			num = pBWinAndBet.winAndBet.value / 1000;
			bets.text = num.ToString();
			WinVictory.text = pBWinAndBet.winAndBet.key.ToString();
		}
	}
}
