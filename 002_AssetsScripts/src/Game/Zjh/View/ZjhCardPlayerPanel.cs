/*
 * A panel that holds one CardPlayer per seat and deals or clears cards on them. Seat numbers are
 * used directly as indexes into MyCardPlayers. SendCards either staggers the seats through a
 * coroutine or fills every seat at once. OnInit sets the base mask's collider and colour flags to
 * false.
 */
namespace Assets.Scripts.Game.Zjh.View
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Zjh.Common;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class ZjhCardPlayerPanel : NBasePanel
    {
        public CardPlayer[] MyCardPlayers;

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
            base.BaseNMaskCollider.IsCollider = false;
            base.BaseNMaskCollider.IsColor = false;
        }

        protected override void OnRemove()
        {
        }

        private void Update()
        {
        }

        public void ClearAllCards()
        {
            foreach (CardPlayer player in this.MyCardPlayers)
            {
                player.CardList.SetClearAllCard();
            }
        }

        /// <summary>
        /// An index outside MyCardPlayers throws IndexOutOfRangeException.
        /// </summary>
        public void ClearMostCard(int index)
        {
            this.MyCardPlayers[index].CardList.SetClearAllCard();
        }

        /// <summary>
        /// Seats are dealt in dictionary enumeration order. With anim, each seat waits 0.25 s
        /// before the next, so three seats start over about 0.5 s.
        /// </summary>
        private IEnumerator MySendCard(Dictionary<int, List<int>> data, bool anim = true)
        {
            foreach (KeyValuePair<int, List<int>> item in data)
            {
                this.MyCardPlayers[item.Key].SetCardListToAnimation(item.Value, anim);
                if (anim)
                {
                    yield return new WaitForSeconds(0.25f);
                }
                else
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// This overload fills every seat within the same frame and passes false, so no tweens run.
        /// </summary>
        private void MySendCard(Dictionary<int, List<int>> data)
        {
            foreach (KeyValuePair<int, List<int>> pair in data)
            {
                this.MyCardPlayers[pair.Key].SetCardListToAnimation(pair.Value, false);
            }
        }

        public void SendCards(Dictionary<int, List<int>> data, bool anim = true)
        {
            if (anim)
            {
                base.StartCoroutine(this.MySendCard(data, true));
            }
            else
            {
                this.MySendCard(data);
            }
        }

        /// <summary>
        /// When anim is true the cards change to kaiPai, and otherwise to dao. pos must be a valid
        /// seat index.
        /// </summary>
        public void SetMostPlayerCardState(int pos, List<int> cardValue, bool anim)
        {
            this.MyCardPlayers[pos].CardList.ChangeCardValueToAnimation(cardValue, anim ? ZjhCardStateEnum.kaiPai : ZjhCardStateEnum.dao);
        }
    }
}
