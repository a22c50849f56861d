/*
 * A per-seat view that shows one player's dealt cards, running bet total, card-type label and one
 * status badge. Awake resets the display and subscribes to four events on the GameLogicMananger
 * singleton, and OnDestroy removes the same four. Three handlers act only when the payload's
 * Position equals this seat's index. The clear-all handler resets money on every seat. The bet
 * total accumulates across SetMoneyValue calls until a zero resets it.
 */
namespace Assets.Scripts.Game.Zjh.View
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Zjh.Common;
    using Assets.Scripts.Game.Zjh.Mananger;
    using foundation;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class CardPlayer : MonoBehaviour
    {
        public ZjhCardList CardList;
        public Text TextMoney;
        public GameObject TypeRoot;
        public Text TextType;
        private HorizontalLayoutGroup _textTypeLayoutGroup;
        /// <summary>
        /// Set in the inspector; it is compared with each event payload's Position to pick out this
        /// seat's updates.
        /// </summary>
        [SerializeField]
        private int _mySeatIndex;
        /// <summary>
        /// Running bet total, written only through SetMoneyValue.
        /// </summary>
        private int _myMoney;
        public int MyMoney
        {
            get => 
                this._myMoney;
            private set => 
                this._myMoney = value;
        }
        public GameObject MyStateKanPai;
        public GameObject MyStateTaoTai;
        public GameObject MyStateQiPai;

        private void Awake()
        {
            this.InitState();
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetMoneyOutPos", new System.Action<EventX>(this.BackSetMoneyOutPos), 0);
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetClearAllMoney", new System.Action<EventX>(this.BackSetClearAllMoney), 0);
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetMostDieState", new System.Action<EventX>(this.BackSetMostDieState), 0);
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetMostCardTypeState", new System.Action<EventX>(this.BackSetMostCardTypeState), 0);
        }

        private void BackSetMoneyOutPos(EventX obj)
        {
            PlayerSetMoneyData mData = (PlayerSetMoneyData) obj.mData;
            if (this._mySeatIndex == mData.Position)
            {
                // The payload's Type, cast to int, is added to the running total rather than
                // replacing it.
                this.SetMoneyValue((int) mData.Type);
            }
        }

        private void BackSetClearAllMoney(EventX obj)
        {
            // Zero is SetMoneyValue's reset signal, so this empties the total and hides the money
            // panel.
            this.SetMoneyValue(0);
        }

        private void BackSetMostCardTypeState(EventX obj)
        {
            PlayerSetDieState mData = (PlayerSetDieState) obj.mData;
            if (this._mySeatIndex == mData.Position)
            {
                // DieHelp becomes the card-type label, and a null or empty value hides the label.
                this.SetTextType(mData.DieHelp);
            }
        }

        private void BackSetMostDieState(EventX obj)
        {
            PlayerSetDieState mData = (PlayerSetDieState) obj.mData;
            if (this._mySeatIndex == mData.Position)
            {
                GameDebug.LogRed("玩家：" + this._mySeatIndex + "位置" + mData.State);
                this.SetDieState(mData.State);
            }
        }

        private void OnDestroy()
        {
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetMoneyOutPos", new System.Action<EventX>(this.BackSetMoneyOutPos));
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetClearAllMoney", new System.Action<EventX>(this.BackSetClearAllMoney));
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetMostDieState", new System.Action<EventX>(this.BackSetMostDieState));
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetMostCardTypeState", new System.Action<EventX>(this.BackSetMostCardTypeState));
        }

        private void InitState()
        {
            // HeadState.Null matches no case in SetDieState's switch, so all three badges end up
            // hidden.
            this.SetDieState(HeadState.Null);
            this.SetMoneyValue(0);
            this.SetTextType(null);
        }

        /// <summary>
        /// When anim is false the tween step is skipped, so the cards are set without it.
        /// </summary>
        public void SetCardListToAnimation(List<int> cardList, bool anim = true)
        {
            this.CardList.SetAddCardList(cardList);
            if (anim)
            {
                this.CardList.SetTweenList();
            }
        }

        /// <summary>
        /// Zero resets MyMoney and hides the money text's parent object. Any other value, negative
        /// included, is added to the total. For example, calls with 500 and then 1500 leave MyMoney
        /// at 2000.
        /// </summary>
        public void SetMoneyValue(int number)
        {
            if (number == 0)
            {
                this.MyMoney = 0;
                this.TextMoney.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                this.MyMoney += number;
                this.TextMoney.transform.parent.gameObject.SetActive(true);
                // This is float division, so a total of 2000 shows as "2" and 2500 shows as "2.5".
                float num = MyMoney / 1000f;
                this.TextMoney.text = num.ToString();
            }
        }

        public void SetTextType(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                this.TypeRoot.SetActive(false);
            }
            else
            {
                this.TypeRoot.SetActive(true);
                this.TextType.text = type;
            }
        }

        public void SetDieState(HeadState state)
        {
            // The betting-action states GenDaoDi, GenZu, JiaZu, QuanYa and BiPai change nothing,
            // so the current badge stays. Every other state clears all three badges and then shows
            // at most one of them.
            if (((state != HeadState.GenDaoDi) && (state != HeadState.GenZu)) && (((state != HeadState.JiaZu) && (state != HeadState.QuanYa)) && (state != HeadState.BiPai)))
            {
                this.MyStateKanPai.SetActive(false);
                this.MyStateTaoTai.SetActive(false);
                this.MyStateQiPai.SetActive(false);
                switch (state)
                {
                    case HeadState.KanPai:
                        this.MyStateKanPai.SetActive(true);
                        break;

                    case HeadState.TaoTai:
                        this.MyStateTaoTai.SetActive(true);
                        break;

                    case HeadState.QiPai:
                        this.MyStateQiPai.SetActive(true);
                        break;
                }
            }
        }
    }
}
