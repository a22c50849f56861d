/*
 * Singleton that keeps the table's players in order in a linked list. LinkInit rebuilds the list
 * from an array, AddPlayer inserts before a position, and DelectPlayer removes the player at a
 * position.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.NetWork.SDModel;
using System.Collections.Generic;

namespace Assets.Scripts.Game.Common
{
	public class BRPlayerManager : GameSingle<BRPlayerManager>
	{
		public LinkedList<PlayerBase> playerLink = new LinkedList<PlayerBase>();

		protected override void Init()
		{
		}

		protected override void OnReset()
		{
		}

		public void LinkInit(PlayerBase[] player_list)
		{
			playerLink.Clear();
			for (int i = 0; i < player_list.Length; i++)
			{
				LinkedListNode<PlayerBase> linkedListNode = new LinkedListNode<PlayerBase>(player_list[i]);
				if (i == 0)
				{
					// The first element goes to the front and the rest to the back, so the list
					// keeps the array's order.
					playerLink.AddFirst(linkedListNode);
				}
				else
				{
					playerLink.AddLast(linkedListNode);
				}
			}
		}

		/// <summary>
		/// Inserts before the player now at pos. If pos is at or beyond the count, nothing is
		/// added. Find returns the first node equal to that player.
		/// </summary>
		public void AddPlayer(int pos, PlayerBase player)
		{
			LinkedListNode<PlayerBase> node = new LinkedListNode<PlayerBase>(player);
			int num = 0;
			foreach (PlayerBase item in playerLink)
			{
				if (num == pos)
				{
					LinkedListNode<PlayerBase> node2 = playerLink.Find(item);
					playerLink.AddBefore(node2, node);
					break;
				}
				num++;
			}
		}

		/// <summary>
		/// If pos is in range, Remove deletes the first node equal to that player. Otherwise it is
		/// given the fresh PlayerBase created below.
		/// </summary>
		public void DelectPlayer(int pos)
		{
			int num = 0;
			PlayerBase playerBase = new PlayerBase();
			foreach (PlayerBase item in playerLink)
			{
				if (num == pos)
				{
					playerBase = item;
					break;
				}
				num++;
			}
			playerLink.Remove(playerBase);
		}
	}
}
