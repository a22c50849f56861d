/*
 * Drives one card in the local player's hand. A first click raises it; a second click while it is
 * raised discards it or, if the card is marked pre-ting, declares ting. An upward drag past 110
 * units has the same effect as the second click. value holds the card id that picks the sprite
 * from CardSpritePool and is sent to GameManager, and isUp records whether the card counts as
 * selected.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Game.ERMJ
{
    public class HandCard : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public int value;
        public bool isUp;

        private Image image;
        private Button button;

        /// <summary>
        /// Offset used to raise a selected card. MoveDown sets y back to 0 rather than subtracting
        /// this offset.
        /// </summary>
        private Vector3 upHeight = new Vector3(0, 22, 0);

        private bool isPreTing; //预听的牌

        private void Awake()
        {
            isPreTing = false;
            image = GetComponent<Image>();
            button = GetComponent<Button>();
            if (button)
            {
                button.onClick.AddListener(OnCLickSelf);
            }
        }

        void OnClickSelfUp(GameObject obj)
        {
            if (_dragDistanceY > 0)
                return;

            ClickSelf();
        }

        void OnCLickSelf()
        {
            ClickSelf();
        }

        /// <summary>
        /// When moveUp is false the card is only marked as selected and does not move, which lets
        /// the drag path move the card with the finger instead.
        /// </summary>
        void ClickSelf(bool moveUp = true)
        {
            GameDebug.LogGame("点击牌");
            if (!this.isUp)
            {
                GameSingle<GameManager>.Instance.gamePanel.MoveAllDown();
                //如果手牌处于预听状态
                MoveUp(moveUp);
                // When first selected, a pre-ting card also requests hu info for its value.
                if (isPreTing)
                {
                    GameSingle<GameManager>.Instance.ReqHuInfo(value);
                    return;
                }
            }
            else
            {
                // Outside the player's turn, a second click only shows a message and lowers the
                // card.
                if (GameManager.isMyTurn == false)
                {
                    UGUITool.ShowMessageLog("还未轮到您出牌", false);
                    MoveDown();
                    return;
                }
                // DisCard is not called on the ting path.
                if (isPreTing)
                {
                    GameSingle<GameManager>.Instance.OperateTing(value);
                    GameSingle<GameManager>.Instance.gamePanel.seatMine.SetTing();
                    GameSingle<GameManager>.Instance.gamePanel.gameState.ResetTips();
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioPool.Instance.GetCommonAudio(AudioCommon.ting_bg));
                    return;
                }
                else
                {
                    GameSingle<GameManager>.Instance.gamePanel.gameState.ResetState();
                }

                GameSingle<GameManager>.Instance.DisCard(value);
            }
        }

        public void MoveUp(bool moveUp)
        {
            if (!this.isUp)
            {
                if (moveUp)
                {
                    transform.localPosition += upHeight;
                }

                this.isUp = true;
            }
        }

        public void MoveDown()
        {
            if (this.isUp)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
                this.isUp = false;
            }
        }

        public void SetSprite(int v)
        {
            value = v;
            name = v.ToString();
            image.sprite = CardSpritePool.Instance.GetHandCard(v);
        }

        public void SetResultSprite(int v)
        {
            image.sprite = CardSpritePool.Instance.GetPlayerCard(v);
        }

        /// <summary>
        /// While this is active, cards passed false cannot be clicked, so only candidate cards
        /// respond. SetPreTingCancel makes them clickable again.
        /// </summary>
        public void SetPreTing(bool ting)
        {
            //切换牌的颜色及使数值可点击
            button.interactable = ting;
            isPreTing = ting;
        }

        public void SetPreTingCancel()
        {
            button.interactable = true;
            isPreTing = false;
        }

        public void SetTing()
        {
            button.enabled = false;
        }
        // 拖拽出牌代码 bengin
        private Vector3 _beginVector3;
        private float _dragDistanceY;//拖动距离
        private const float DragDistance = 110f;
        private bool _continueDrag;//button是否继续响应拖动操作
        /// <summary>
        /// A drag starts as a selection. Clearing isUp sends ClickSelf into its first-click branch,
        /// and passing false keeps the card from jumping 22 units while still leaving isUp true for
        /// the discard check in OnDrag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            _beginVector3 = transform.localPosition;
            _dragDistanceY = 0f;
            _continueDrag = false;
            isUp = false;
            ClickSelf(false);
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Downward moves are ignored, and once the threshold has fired the rest of the drag
            // does nothing.
            if (eventData.delta.y < 0 || _continueDrag || button == null) return;

            _dragDistanceY += eventData.delta.y;

            //移动手牌
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + eventData.delta.y, 0);

            // The second-click path fires when either the summed upward delta or the card's local
            // y passes 110. For example, three moves of 40 sum to 120, so the discard fires on the
            // third move.
            if (_dragDistanceY > DragDistance || transform.localPosition.y > DragDistance)
            {
                _continueDrag = true;
                _dragDistanceY = 0f;
                ClickSelf();
                transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);

            }

        }

        /// <summary>
        /// Whether or not a discard fired, the card returns to y 0 and is no longer selected.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
            isUp = false;
        }

    }
}
