/*
 * Displays one playing card as a scroll-view item, driven by a packed card code held in
 * GetCardTex. ShowCardType splits the code into a suit (bits above 8) and a rank (low byte), then
 * loads the matching sprites from asset-bundle paths. The show and shuffle coroutines first flip
 * the card with a DOTween Y rotation and then call ShowCardType, so the face is swapped in during
 * the turn. Selection moves the card between fixed heights and keeps the collider offset in step.
 * Clicking toggles selection unless the card is marked. OnStart caches the transform and game
 * object that Move, Visible and IsSelected rely on.
 */
namespace Assets.Scripts.Game.Card
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using DG.Tweening;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class CardItem : Assets.Scripts.Module.Common.Ui.BaseScrollView.ViewItem
    {
        public bool isOut = true;
        public Image img_cover;
        public Image cardValue;
        public Image cardCorol;
        public Image cardHead;
        public Image kingColor;
        public Image back;
        public Image whiteBg;
        public Image cardHead_person;
        public Image LandlordBS;
        public Text cardNum;
        private string cardName;
        public int GetCardTex;
        protected static Vector3[] selectOffset = new Vector3[2]
        {
          new Vector3(0.0f, 0.0f, 0.0f),
          new Vector3(0.0f, 30f, 0.0f)
        };
        public int bColor;
        public int bValue;
        public bool isCanClick;
        protected Transform tranSelf;
        protected GameObject objSelf;
        protected Transform transRoot;
        public BoxCollider2D collSelf;
        private bool event_enabled;
        private bool isSelected;
        private bool isMarked;
        public string url;

        /// <summary>
        /// Maps the rank to a comparison order by cases: 1 becomes 14, 2 becomes 16, 3 to 13 stay
        /// as they are, and anything under 2 or over 13 gets 13 added, so 16 becomes 29 and 0
        /// becomes 13.
        /// </summary>
        public int GetValue
        {
            get
            {
                if (this.bValue < 2 || this.bValue > 13)
                    return this.bValue + 13;
                return this.bValue != 2 ? this.bValue : this.bValue + 14;
            }
        }

        /// <summary>
        /// The setter also switches the 2D collider, so a disabled card stops receiving clicks;
        /// collSelf must be assigned before it is set.
        /// </summary>
        public bool Event_enabled
        {
            get
            {
                return this.event_enabled;
            }
            set
            {
                this.event_enabled = value;
                this.collSelf.enabled = value;
            }
        }

        /// <summary>
        /// The setter raises the card to y -55 only when going from unselected to selected, and
        /// drops it to y -85 only when going the other way. Otherwise it writes back the position
        /// captured at the start. The collider offset is set to the same x and y as the new
        /// position.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                Vector3 localPosition = this.transform.localPosition;
                Vector3 vector3_1 = new Vector3(localPosition.x, -55f, localPosition.z);
                Vector3 vector3_2 = new Vector3(localPosition.x, -85f, localPosition.z);
                Vector3 vector3_3 = localPosition;
                if (value)
                {
                    // Reading IsSelected here runs the getter, which can itself move the card to
                    // -55 before the captured position is used.
                    if (!this.IsSelected)
                        vector3_3 = vector3_1;
                }
                else if (this.IsSelected)
                    vector3_3 = vector3_2;
                if (transRoot == null)
                    this.transRoot = this.transform;
                this.transRoot.localPosition = vector3_3;
                this.collSelf.offset = (Vector2)vector3_3;
                this.isSelected = value;
            }
            // The getter has a side effect: while selected, each read snaps the card to y -55 and
            // resets the collider offset.
            get
            {
                if (this.isSelected)
                {
                    Vector3 localPosition = this.transform.localPosition;
                    Vector3 vector3 = new Vector3(localPosition.x, -55f, localPosition.z);
                    if (transRoot == null)
                        this.transRoot = this.transform;
                    this.transRoot.localPosition = vector3;
                    this.collSelf.offset = (Vector2)vector3;
                }
                return this.isSelected;
            }
        }

        /// <summary>
        /// The cover image is the visible mark, and onClick ignores marked cards.
        /// </summary>
        public bool IsMarked
        {
            get
            {
                return this.isMarked;
            }
            set
            {
                this.isMarked = value;
                this.img_cover.enabled = value;
            }
        }

        /// <summary>
        /// Depends on objSelf, which is only filled in by OnStart.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.objSelf.activeSelf;
            }
        }

        public string SetSingUrl
        {
            set
            {
                this.url = value;
            }
        }

        /// <summary>
        /// Does nothing when no LandlordBS image is assigned.
        /// </summary>
        public bool IsSign
        {
            set
            {
                if (!(LandlordBS != null))
                    return;
                this.LandlordBS.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// A null value hides the parent object of the count text; any other value shows it and
        /// writes the text.
        /// </summary>
        public string SetCardNum
        {
            set
            {
                if (!(cardNum != null))
                    return;
                if (value == null)
                {
                    this.cardNum.transform.parent.setActive(false);
                }
                else
                {
                    this.cardNum.transform.parent.setActive(true);
                    this.cardNum.text = value.ToString();
                }
            }
        }

        public override void OnReceived(bool isMine)
        {
        }

        /// <summary>
        /// Caches the root, the own transform and the game object. Each one defaults to this object
        /// only when it was not already assigned.
        /// </summary>
        protected override void OnStart()
        {
            if (transRoot == null)
                this.transRoot = this.transform;
            if (tranSelf == null)
                this.tranSelf = this.transform;
            if (!(objSelf == null))
                return;
            this.objSelf = this.gameObject;
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// The data must be a CardItemData, otherwise the cast throws. GetCardTex is stored before
        /// any animation, so a later ShowCardType decodes this card.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            CardItemData data1 = (CardItemData)data;
            this.GetCardTex = data1.value;
            if (data1.isPlayAnim)
                this.ShowCard(data1.value, data1.num, data1.player, data1.isLiang);
            this.transform.localScale = data1.size;
            if (data1.isOperate)
            {
                // Removing before adding keeps repeated refreshes from stacking duplicate click
                // handlers on the same listener.
                UGUIEventTriggerListener.Get(this.gameObject).onClick -= new Action<GameObject>(this.onClick);
                UGUIEventTriggerListener.Get(this.gameObject).onClick += new Action<GameObject>(this.onClick);
            }
        }

        /// <summary>
        /// Shows a card that sits outside a scroll view, as a scroll view does when it fills the item.
        /// </summary>
        public void RefreshData(CardItemData data)
        {
            RefreshChildData(data);
        }

        /// <summary>
        /// Must be started as a coroutine. It shows the back, waits 0.5 s, and only when isLiang is
        /// set plays the sound and starts a 0.5 s flip to Y -180. It then draws the face 0.1 s
        /// later, while the card is still turning.
        /// </summary>
        public IEnumerator SendCard(int card, int num, int player, bool isLiang)
        {
            this.GetCardTex = card;
            this.back.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            if (isLiang)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/show");
                this.transform.DOLocalRotate(new Vector3(0.0f, -180f, 0.0f), 0.5f, RotateMode.Fast);
                yield return new WaitForSeconds(0.1f);
                this.ShowCardType();
            }
        }

        /// <summary>
        /// A code of 0 shows the back first. The new code is stored only after the 0.08 s wait, so
        /// ShowCardType runs partway through the rotation to pos.
        /// </summary>
        private IEnumerator DelayShowCard_(int card, Vector3 pos, float speed, bool isplay = false)
        {
            if (card == 0)
                this.back.gameObject.SetActive(true);
            if (isplay)
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/show");
            this.transform.DOLocalRotate(pos, speed, RotateMode.Fast);
            yield return new WaitForSeconds(0.08f);
            this.GetCardTex = card;
            this.ShowCardType();
        }

        /// <summary>
        /// Only the isLiang branch flips and redraws. Without it, a code of 0 shows the back and
        /// any other code leaves the card unchanged.
        /// </summary>
        private IEnumerator DelayShowCard(int card, int num, int player, bool isLiang)
        {
            if (card == 0)
                this.back.gameObject.SetActive(true);
            if (isLiang)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/show");
                this.transform.DOLocalRotate(new Vector3(0.0f, -180f, 0.0f), 0.2f, RotateMode.Fast);
                yield return new WaitForSeconds(0.08f);
                this.GetCardTex = card;
                this.ShowCardType();
            }
        }

        /// <summary>
        /// Delays by player times 0.8 s, so player 2 waits 1.6 s. It then narrows the parent
        /// GridLayoutGroup spacing by 1 every 0.01 s until x reaches -125, flips instantly and
        /// draws the face. Finally it widens the spacing again until x reaches -101. The parent
        /// must carry a GridLayoutGroup.
        /// </summary>
        private IEnumerator DelayShuffleCard(int card, int num, int player, bool isLiang)
        {
            yield return new WaitForSeconds(player * 0.8f);
            while (this.transform.parent.GetComponent<GridLayoutGroup>().spacing.x > -125f)
            {
                this.transform.parent.GetComponent<GridLayoutGroup>().spacing -= new Vector2(1f, 0.0f);
                yield return new WaitForSeconds(0.01f);
            }
            this.transform.DOLocalRotate(new Vector3(0.0f, -180f, 0.0f), 0.0f, RotateMode.Fast);
            this.GetCardTex = card;
            this.ShowCardType();
            while (this.transform.parent.GetComponent<GridLayoutGroup>().spacing.x < -101f)
            {
                this.transform.parent.GetComponent<GridLayoutGroup>().spacing += new Vector2(1f, 0.0f);
                yield return new WaitForSeconds(0.01f);
            }
        }

        /// <summary>
        /// Runs DelayShowCard_ without the sound; speed is the rotation time in seconds.
        /// </summary>
        public void ShowCard_(int card, Vector3 pos, float speed = 0.5f)
        {
            this.StartCoroutine(this.DelayShowCard_(card, pos, speed, false));
        }

        public void ShowCard(int card, int num, int player, bool isLiang)
        {
            this.StartCoroutine(this.DelayShowCard(card, num, player, isLiang));
        }

        /// <summary>
        /// Starts DelayShuffleCard as a coroutine on this component.
        /// </summary>
        public void ShuffleCard(int card, int num, int player, bool isLiang)
        {
            this.StartCoroutine(this.DelayShuffleCard(card, num, player, isLiang));
        }

        /// <summary>
        /// With isLiang, a positive code is stored and shown face up at once, 0 flips and redraws
        /// whatever code GetCardTex already holds, and a negative code shows the back. Without
        /// isLiang, the code is stored but only the back is shown.
        /// </summary>
        public void ShowCard(int card, bool isLiang)
        {
            if (isLiang)
            {
                if (card > 0)
                {
                    this.transform.DOLocalRotate(new Vector3(0.0f, -180f, 0.0f), 0.0f, RotateMode.Fast);
                    this.GetCardTex = card;
                    this.ShowCardType();
                }
                else if (card == 0)
                {
                    this.transform.DOLocalRotate(new Vector3(0.0f, -180f, 0.0f), 0.0f, RotateMode.Fast);
                    this.ShowCardType();
                }
                else
                    this.back.gameObject.SetActive(true);
            }
            else
            {
                this.GetCardTex = card;
                this.back.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Splits the code with a shift and a mask: 525 (0x20D) gives bColor 2 and bValue 13. The
        /// back is hidden and the white background shown before validation, so an out-of-range code
        /// leaves a blank face.
        /// </summary>
        public void ShowCardType()
        {
            byte num1 = byte.MaxValue;
            this.bColor = this.GetCardTex >> 8;
            this.bValue = this.GetCardTex & num1;
            string str = "Common/Poker/Image/Card/";
            this.back.gameObject.SetActive(false);
            this.whiteBg.gameObject.SetActive(true);
            // Accepted ranges are bValue 1 to 17 and bColor 0 to 5.
            if (this.bValue <= 0 || this.bValue > 17 || (this.bColor < 0 || this.bColor > 5))
                return;
            // Colours 0 to 4 are normal suits. Ranks above 10 use a per-suit person head instead
            // of the suit head. The value sprite set is chosen by bColor % 2, so colours of the
            // same parity share value images.
            if (this.bColor <= 4)
            {
                if (this.bValue > 10)
                {
                    this.cardHead_person.sprite = ResourceManager.LoadABSprite(str + "cardHead_person_" + this.bColor.ToString() + "_" + this.bValue.ToString());
                    this.cardValue.sprite = ResourceManager.LoadABSprite(str + "cardValue_" + (this.bColor % 2).ToString() + "_" + this.bValue.ToString());
                    this.cardCorol.sprite = ResourceManager.LoadABSprite(str + "cardCorol_" + this.bColor.ToString());
                    this.cardHead.gameObject.SetActive(false);
                    this.cardHead_person.gameObject.SetActive(true);
                }
                else
                {
                    this.cardHead.sprite = ResourceManager.LoadABSprite(str + "head_" + this.bColor.ToString());
                    this.cardValue.sprite = ResourceManager.LoadABSprite(str + "cardValue_" + (this.bColor % 2).ToString() + "_" + this.bValue.ToString());
                    this.cardCorol.sprite = ResourceManager.LoadABSprite(str + "cardCorol_" + this.bColor.ToString());
                    this.cardHead.gameObject.SetActive(true);
                    this.cardHead_person.gameObject.SetActive(false);
                }
                // Sizes are reset to each sprite's native size after the swap, including
                // kingColor, which is then hidden.
                this.cardHead.SetNativeSize();
                this.cardValue.SetNativeSize();
                this.cardCorol.SetNativeSize();
                this.kingColor.SetNativeSize();
                this.kingColor.gameObject.SetActive(false);
                this.cardValue.gameObject.SetActive(true);
                this.cardCorol.gameObject.SetActive(true);
            }
            else
            {
                // Colour 5 uses king sprites indexed by bValue minus 15, so rank 16 loads king_1
                // and kingHead_1.
                this.kingColor.sprite = ResourceManager.LoadABSprite(str + "king_" + (this.bValue - 15).ToString());
                this.cardHead_person.sprite = ResourceManager.LoadABSprite(str + "kingHead_" + (this.bValue - 15).ToString());
                this.kingColor.gameObject.SetActive(true);
                this.cardValue.gameObject.SetActive(false);
                this.cardCorol.gameObject.SetActive(false);
                this.cardHead.gameObject.SetActive(false);
                this.cardHead_person.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Durations under 0.01 s jump straight to the target instead of tweening. It uses
        /// tranSelf, so OnStart must have run first.
        /// </summary>
        public void Move(Vector3 toPosition, float time)
        {
            if ((double)time < 0.00999999977648258)
            {
                this.tranSelf.localPosition = toPosition;
            }
            else
            {
                DOTween.Sequence().Append(this.tranSelf.DOLocalMove(toPosition, time, false));
            }
        }

        /// <summary>
        /// Places the card at the start position before moving, so the tween always begins from
        /// fromPosition.
        /// </summary>
        public void Move(Vector3 fromPosition, Vector3 toPosition, float time)
        {
            this.tranSelf.localPosition = fromPosition;
            this.Move(toPosition, time);
        }

        /// <summary>
        /// Marked cards return before anything else. Each other click adds the CardPanel static
        /// panel and then toggles selection through the IsSelected setter.
        /// </summary>
        private void onClick(GameObject o)
        {
            Debug.Log("点击 " + this.IsMarked.ToString());
            if (this.IsMarked)
                return;
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0, 0, 0, null);
            GameDebug.LogGreen("測試點擊卡片");
            if (!this.IsSelected)
            {
                Debug.Log("选中");
                this.IsSelected = true;
            }
            else
            {
                Debug.Log("移除");
                this.IsSelected = false;
            }
        }
    }
}
