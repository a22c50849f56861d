/*
 * Turns mouse presses and drags over the hand in CardView[0] into toggled card selections, then
 * asks the attached SelectCard component to check or complete them through CardTip, IsNoMore and
 * IsOutCard. It also plays tweened deal animations and shows per-seat card-type badges with
 * sounds. Selection state lives on each CardItem in two flags. IsMarked is a temporary mark set
 * during a drag, or while SelectCard examines a candidate set. IsSelected is the committed choice
 * that SelectCard() reads back. The helper methods raise isLock while they rewrite marks, so a
 * mouse-up that arrives meanwhile only clears the drag marks instead of toggling cards.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Tools;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Card
{
    /// <summary>
    /// A panel that reads the player's pointer input every GUI event and owns the hand, deal and
    /// badge visuals; it needs a SelectCard component on the same GameObject, because most methods
    /// call it through GetComponent.
    /// </summary>
    public class CardPanel : NBasePanel
    {
        /// <summary>
        /// Scroll views indexed by seat number (the station values in SendCardAnim); index 0 is the
        /// hand whose faces are revealed and the only one that selection code reads.
        /// </summary>
        public BaseScrollView[] CardView;
        private GameObject card;
        public Transform cardParent;
        /// <summary>
        /// Per-seat final positions for dealt cards; each slot's offset is added to them.
        /// </summary>
        public Transform[] cardEndTrans;
        /// <summary>
        /// Per-seat midway points that multi-card deals fly through before reaching cardEndTrans.
        /// </summary>
        public Transform[] cardMiddleTrans;
        /// <summary>
        /// Per-seat badge image set by SetCardType; cardTypeBg holds the matching background, which
        /// ShowCardType reveals after a delay.
        /// </summary>
        public Image[] cardType;
        public Image[] cardTypeBg;
        public GridLayoutGroup[] _grid;
        /// <summary>
        /// Gates all drag selection in OnGUI; when false, only the multi-touch reset there still
        /// runs.
        /// </summary>
        public bool isCanSelect;
        /// <summary>
        /// True while a helper is rewriting marks; a mouse-up then clears the swept marks and
        /// returns without toggling anything.
        /// </summary>
        public bool isLock;
        /// <summary>
        /// Set by IsNoMore when no playable set was found; while true, a mouse-up discards the drag
        /// and multi-touch leaves marks as they are.
        /// </summary>
        public bool isNoMore;
        private bool isSelect;
        /// <summary>
        /// Press position and latest drag position; if they are still equal at mouse-up, the
        /// pointer never dragged and no card is toggled.
        /// </summary>
        private Vector3 _first = Vector3.zero;
        private Vector3 _second = Vector3.zero;
        /// <summary>
        /// The two most recent drag samples, with Vector3.zero meaning "not yet taken"; they form a
        /// sliding window so that fast drags can sweep cards the pointer skipped.
        /// </summary>
        private Vector3 dragFirst = Vector3.zero;
        private Vector3 dragSecond = Vector3.zero;

        /// <summary>
        /// Cards swept in the current drag, keyed by their 1-based position in CardView[0].ListData
        /// so that no card is added twice; cleared on every mouse-down.
        /// </summary>
        private Dictionary<int, CardItem> cardDict = new Dictionary<int, CardItem>();

        protected override void OnInit()
        {
            // Sets both static flags on BaseNMaskCollider to false and re-enables every grid
            // layout when the panel initialises.
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            for (int i = 0; i < _grid.Length; i++)
            {
                _grid[i].enabled = true;
            }
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// OnGUI can run several times per frame, once per event, so each branch tests
        /// Event.current.type. With at most one touch, a press starts a drag, each drag event marks
        /// the cards under or passed by the pointer, and the release toggles the marked cards.
        /// </summary>
        private void OnGUI()
        {
            if (isCanSelect && Input.touchCount <= 1)
            {
                if (UnityEngine.Event.current.type == EventType.MouseDown)
                {
                    _first = Input.mousePosition;
                    _second = Input.mousePosition;
                    // Starts a fresh sweep; marks left from a previous drag are not cleared here.
                    cardDict.Clear();
                }
                if (UnityEngine.Event.current.type == EventType.MouseDrag)
                {
                    _second = Input.mousePosition;
                    // The first drag event fills dragFirst, the second fills dragSecond, and later
                    // events shift the window, so dragFirst always holds the sample before
                    // dragSecond.
                    if (dragFirst == Vector3.zero)
                    {
                        dragFirst = Input.mousePosition;
                    }
                    else if (dragSecond == Vector3.zero)
                    {
                        dragSecond = Input.mousePosition;
                    }
                    else
                    {
                        dragFirst = dragSecond;
                        dragSecond = Input.mousePosition;
                    }                    
                    // At least two cards are needed to measure the on-screen spacing that scales
                    // the hit box.
                    if (CardView[0].ListData.Count >= 2)
                    {
                        var sPos1 = Camera.main.WorldToScreenPoint(CardView[0].ListData[0].transform.position);
                        var sPos2 = Camera.main.WorldToScreenPoint(CardView[0].ListData[1].transform.position);
                        // The screen-x gap between the first two cards. The fixed offsets below
                        // are multiplied by cardWidth / 97.42, so with a gap of 97.42 the box
                        // spans x from v.x-114 to v.x-114+97.42 and y from v.y-151 to v.y+169, and
                        // with a gap of 48.71 every offset halves (57, 75.5, 84.5).
                        var cardWidth = Math.Abs(sPos2.x - sPos1.x);
                        var count = 0;
                        foreach (var item in CardView[0].ListData)
                        {
                            // Incremented before the null check, so keys stay aligned with list
                            // positions even when some entries are null.
                            count++;
                            if (item != null)
                            {
                                var v = Camera.main.WorldToScreenPoint(item.transform.position);
                                // With only one drag sample so far, the pointer must lie inside
                                // the card's box. Otherwise a card is swept when its x lies
                                // between the two latest samples (rightward: beyond dragFirst and
                                // its left edge before dragSecond; leftward: between them the
                                // other way) and the pointer is within its vertical band.
                                if (dragSecond == Vector3.zero)
                                {
                                    if (Input.mousePosition.x > v.x - 114 * (cardWidth / 97.42f) && Input.mousePosition.x < (v.x - 114 * (cardWidth / 97.42f)) + cardWidth &&
                                        Input.mousePosition.y > (v.y - 151 * (cardWidth / 97.42f)) && Input.mousePosition.y < (v.y + 169 * (cardWidth / 97.42f)))
                                    {
                                        // Cards already marked are skipped, so a card is added at
                                        // most once per sweep.
                                        if (!cardDict.ContainsKey(count) && !item.GetComponent<CardItem>().IsMarked)
                                        {
                                            item.GetComponent<CardItem>().IsMarked = true;
                                            cardDict.Add(count, item.GetComponent<CardItem>());
                                        }
                                        isSelect = true;
                                    }
                                }
                                else if (v.x > dragFirst.x && v.x - 114 * (cardWidth / 97.42f) < dragSecond.x || v.x < dragFirst.x && v.x > dragSecond.x)
                                {
                                    if (Input.mousePosition.y > (v.y - 151 * (cardWidth / 97.42f)) && Input.mousePosition.y < (v.y + 169 * (cardWidth / 97.42f)))
                                    {
                                        if (!cardDict.ContainsKey(count) && !item.GetComponent<CardItem>().IsMarked)
                                        {
                                            item.GetComponent<CardItem>().IsMarked = true;
                                            cardDict.Add(count, item.GetComponent<CardItem>());
                                        }
                                        isSelect = true;
                                    }
                                }
                            }
                        }

                    }
                }
                if (UnityEngine.Event.current.type == EventType.MouseUp)
                {
                    // A click with no drag, or a hand flagged as having no play, resets the drag
                    // state and leaves every selection unchanged.
                    if(_first == _second || isNoMore)
                    {
                        _first = Vector3.zero;
                        _second = Vector3.zero;
                        dragFirst = Vector3.zero;
                        dragSecond = Vector3.zero;
                        return;
                    }
                    if (isLock)
                    {
                        // Under isLock the swept marks are cleared so that the cards do not stay
                        // marked, and nothing is toggled.
                        foreach (var item in cardDict.Values)
                        {
                            if(item != null)
                            item.IsMarked = false;
                        }
                        return;
                    }
                    var markData = new List<CardItem>();//被选中的牌集合
                    foreach (var item in cardDict.Values)
                    {
                        if (item != null)
                            markData.Add(item);
                    }
                    // Each swept card flips its selection: a selected card is deselected, an
                    // unselected one is selected, and its drag mark is cleared.
                    foreach (var item in markData)
                    {
                        if (item != null)
                        {
                            if (item.IsSelected)
                            {
                                item.IsSelected = false;
                            }
                            else
                            {
                                item.IsSelected = true;
                            }
                            item.IsMarked = false;
                        }
                    }
                    // Passes the new selection as the candidate set, so CardTip can check it
                    // against SelectCard's cardTypeIsMine rule.
                    CardTip(gameObject.GetComponent<SelectCard>().cardTypeIsMine,SelectCard());
                    isSelect = false;
                    _first = Vector3.zero;
                    _second = Vector3.zero;
                    dragFirst = Vector3.zero;
                    dragSecond = Vector3.zero;
                }
            }
            // A second finger cancels any drag: positions reset, and unless isNoMore is set every
            // hand card loses its mark.
            if (Input.touchCount > 1)
            {
                //直接恢复
                _first = Vector3.zero;
                _second = Vector3.zero;
                dragFirst = Vector3.zero;
                dragSecond = Vector3.zero;
                if (isNoMore == false)
                    foreach (var item in CardView[0].ListData)
                    {
                        item.GetComponent<CardItem>().IsMarked = false;
                    }
            }
        }

        public bool IsNoMore()
        {
            // Finds which cards can take part in a play, and records in isNoMore whether none can.
            // Every remaining card is marked and passed to SetIsSelected. Cards still marked after
            // the call count as found and move to markData. The pass repeats on what is left until
            // a pass finds nothing, or stops after one pass when cardTypeIsMine is set. Example: 5
            // cards, the first pass finds 2, the second finds none of the remaining 3, so flag is
            // true.
            isLock = true;
            var markData = new List<CardItem>();
            var flag = false;
            var tempList = new List<ViewItem>();
            foreach (var item in CardView[0].ListData)
            {
                tempList.Add(item);
            }
            while (tempList.Count > 0)
            {
                var datas = new List<CardItem>();
                foreach (var item in tempList)
                {
                    item.GetComponent<CardItem>().IsMarked = true;
                    datas.Add(item.GetComponent<CardItem>());
                }
                
                // The current selection (SelectCard()) is passed as the second argument alongside
                // the marked candidates.
                gameObject.GetComponent<SelectCard>().SetIsSelected(datas, SelectCard());

                var selectNum = 0;
                var i = 0;
                while (i < tempList.Count)
                {
                    if (tempList[i] != null)
                    {
                        if (tempList[i].GetComponent<CardItem>().IsMarked)
                        {
                            selectNum++;
                            markData.Add(tempList[i].GetComponent<CardItem>());
                            flag = true;
                            tempList.Remove(tempList[i]);
                        }
                        else
                        {
                            i++;
                        }                        
                    }
                }
                // A pass that finds nothing ends the search, since further passes would examine
                // the same cards.
                if (selectNum == 0 || gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                {
                    tempList.Clear();
                }                
            }
            // Marks every card and sets isOut false first, so only cards cleared below remain
            // usable.
            foreach (var item in CardView[0].ListData)
            {
                var views = item;
                var cardItem = views.GetComponent<CardItem>();
                cardItem.IsMarked = true;
                cardItem.isOut = false;
            }
            for (var i = 0; i < markData.Count; i++)
            {
                // If SelectCard's current type is one of these combination types, the whole hand
                // is unmarked and flagged isOut, and the per-value loop is skipped.
                if (gameObject.GetComponent<SelectCard>().cardType == CardType.CT_THREE_SINGLE || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_THREE_DOUBLE
                    || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_Four_SINGLE || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_Four_DOUBLE
                    || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_Four_THREE || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_Plane_SINGLE
                    || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_Plane_DOUBLE || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_THREE_TWO
                    || gameObject.GetComponent<SelectCard>().cardType == CardType.CT_Four_TWO
                    )
                {
                    for (var j = 0; j < CardView[0].ListData.Count; j++)
                    {
                        CardView[0].ListData[j].GetComponent<CardItem>().IsMarked = false;
                        CardView[0].ListData[j].GetComponent<CardItem>().isOut = true;
                    }
                    break;
                }
                // Otherwise every hand card sharing a GetValue with a found card is unmarked and
                // flagged isOut; cards whose values were never found stay marked.
                for (var j = 0; j < CardView[0].ListData.Count; j++)
                {
                    if (markData[i].GetValue == CardView[0].ListData[j].GetComponent<CardItem>().GetValue)
                    {
                        CardView[0].ListData[j].GetComponent<CardItem>().IsMarked = false;
                        CardView[0].ListData[j].GetComponent<CardItem>().isOut = true;
                    }
                }
            }
            markData.Clear();
            isLock = false;
            // isNoMore is the inverse of the result, and OnGUI reads it on mouse-up and on
            // multi-touch.
            isNoMore = !flag;
            return flag;
        }

        /// <summary>
        /// 能否组成牌型提示
        /// </summary>
        public void CardTip(bool cardTypeIsMine = false, List<CardItem> allData = null)
        {
            // When allData is null, every unmarked hand card is marked and becomes a candidate;
            // otherwise the caller's list (from OnGUI, the toggled selection) is used. After
            // SetIsSelected runs, candidates still marked are selected one by one.
            isLock = true;

            var isTip = false;
            if (allData == null)
            {
                allData = new List<CardItem>();
                foreach (var item in CardView[0].ListData)
                {
                    if (item.GetComponent<CardItem>().IsMarked == false)
                    {
                        item.GetComponent<CardItem>().IsMarked = true;
                        allData.Add(item.GetComponent<CardItem>());
                    }
                }
            }
            gameObject.GetComponent<SelectCard>().SetIsSelected(allData, SelectCard());

            // i is declared outside the loop so that the catch block can log the index that was
            // reached.
            var i = 0;
            try
            {
                // When cardTypeIsMine is set, the loop walks every candidate. Otherwise it runs
                // while the selected count is below a limit: cardValue.Length when there are at
                // least that many candidates, otherwise the candidate count. Example: 6 candidates
                // and a cardValue of length 3 stop once 3 cards are selected.
                for (i = 0; cardTypeIsMine ? i < allData.Count : SelectCard().Count < (allData.Count >= gameObject.GetComponent<SelectCard>().cardValue.Length && (allData.Count != 4 || allData.Count != 2) ? gameObject.GetComponent<SelectCard>().cardValue.Length : allData.Count); i++)
                {                    
                    if (allData[i] != null)
                    {
                        if (allData[i].IsMarked)
                        {
                            allData[i].IsSelected = true;
                        }
                    }
                    var data = SelectCard();
                    // Two selected cards that both have GetValue above 20 end the filling at once.
                    if (data.Count == 2 && data[0].GetValue > 20 && data[1].GetValue > 20)
                    {
                        break;
                    }
                    // Four selected cards of equal value: the four are set aside and the other
                    // marked candidates are selected to ask IsOutCard whether those form a set.
                    // Either way the four are restored as the selection and the loop stops, but a
                    // true answer sets isTip so the tip is recomputed.
                    if (data.Count == 4 && data[0].GetValue == data[1].GetValue && data[0].GetValue == data[2].GetValue && data[0].GetValue == data[3].GetValue)
                    {
                        var tempList = new List<CardItem>(data);
                        foreach (var item in data)
                        {
                            item.IsSelected = false;
                        }
                        foreach (var item in allData)
                        {
                            if (item.GetValue != tempList[0].GetValue)
                            {
                                if (item.IsMarked)
                                {
                                    item.IsSelected = true;
                                }
                            }
                        }
                        if (IsOutCard())
                        {
                            isTip = true;
                            foreach (var item in data)
                            {
                                item.IsSelected = false;
                            }
                            foreach (var item in tempList)
                            {
                                item.IsSelected = true;
                            }
                            break;
                        }
                        else
                        {
                            foreach (var item in data)
                            {
                                item.IsSelected = false;
                            }
                            foreach (var item in tempList)
                            {
                                item.IsSelected = true;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the exception together with cardTypeIsMine, the candidate count, the
                // selected count and the index reached, so that a failed fill does not stop the
                // clean-up below.
                Debug.LogException(e);
                Debug.LogError("上家是否是我:" + cardTypeIsMine + " 手牌:" + allData.Count + "  选中的牌数:" + SelectCard().Count + "  越界下标:" + i);
            }
            // Clears every candidate's mark so that later drags and IsOutCard start unmarked.
            foreach (var item in allData)
            {
                item.IsMarked = false;
            }
            if (cardTypeIsMine)
            {
                foreach (var item in CardView[0].ListData)
                {
                    item.GetComponent<CardItem>().IsMarked = false;
                }
            }
            // Retries with allData null, so the candidates become every hand card that is unmarked
            // at that moment.
            if (isTip)
            {
                Debug.Log("重新选择");
                CardTip(cardTypeIsMine);
            }
            isLock = false;
        }

        /// <summary>
        /// 当前选中的牌能否成为牌型
        /// </summary>
        public bool IsOutCard()
        {
            // Collects the selected hand cards, marks them and passes them as both arguments to
            // SetIsSelected. Only when the first one comes back deselected does it reselect them
            // all and test their shape. A count equal to cardValue.Length passes. Two cards pass
            // when both GetValue exceed 16 (17 and 18 pass, 16 and 17 fail). Four cards pass when
            // all their values are equal. Any other case returns false, and the marks are cleared
            // before returning.
            isLock = true;
            var flag = false;
            var allData = new List<CardItem>();
            foreach (var item in CardView[0].ListData)
            {
                if(item.GetComponent<CardItem>().IsSelected)
                {
                    item.GetComponent<CardItem>().IsMarked = true;
                    allData.Add(item.GetComponent<CardItem>());
                }                
            }
            gameObject.GetComponent<SelectCard>().SetIsSelected(allData, allData);
            if (allData.Count > 0 && allData[0].IsSelected == false) //排除玩家取消选择的牌
            {
                foreach (var item in allData)
                {
                    item.IsSelected = true;
                }
                if (allData.Count == gameObject.GetComponent<SelectCard>().cardValue.Length) //牌数正好 符合皮癞 和 5龙
                {
                    flag = true;
                }
                else if (allData.Count == 2)
                {
                    if (allData[0].GetValue > 16 && allData[1].GetValue > 16)
                    {
                        flag = true;
                    }
                }
                else if (allData.Count == 4)
                {
                    if (allData[0].GetValue == allData[1].GetValue && allData[1].GetValue == allData[2].GetValue && allData[2].GetValue == allData[3].GetValue)
                    {
                        flag = true;
                    }
                }
            }
            foreach (var item in allData)
            {
                item.IsMarked = false;
            }
            isLock = false;
            return flag;
        }

        /// <summary>
        /// 选择的牌
        /// </summary>
        public List<CardItem> SelectCard()
        {
            // Builds a new list in hand order on each call, so callers that mutate flags must call
            // it again to see the change.
            var data = new List<CardItem>();
            foreach (var item in CardView[0].ListData)
            {
                if (item.GetComponent<CardItem>().IsSelected)
                {
                    data.Add(item.GetComponent<CardItem>());
                }
            }
            return data;
        }

        /// <summary>
        /// 重置选牌
        /// </summary>
        public void ReSelectCard()
        {
            // Deselects every hand card; marks and isOut are left as they are.
            foreach (var item in CardView[0].ListData)
            {
                item.GetComponent<CardItem>().IsSelected = false;
            }
        }

        /// <summary>
        /// 设置牌型选择
        /// </summary>
        public IEnumerator DelaySetCardType(int type, int station, string path, float timer)
        {
            // Waits timer seconds, then calls SetCardType with isSetNative false, so the images
            // keep their current size.
            yield return new WaitForSeconds(timer);
            SetCardType(type, station, path, false);
        }

        /// <summary>
        /// 开始新一局
        /// </summary>
        public void StartAnewRound()
        {
            foreach (var item in CardView)
            {
                item.DeleteAllItem();
            }

            foreach (var item in cardType)
            {
                item.gameObject.SetActive(false);
            }

            foreach (var item in cardTypeBg)
            {
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置牌型
        /// </summary>
        public void SetCardType(int type, int station, string path, bool isSetNative = true)
        {
            // The badge sprite always comes from this fixed folder as "cow_" plus the type. The
            // path parameter is used only as the prefix for the background sprites.
            var _path = "Common/NN/Image/CradType/";
            cardType[station].sprite = ResourceManager.LoadABSprite(_path + "cow_" + type.ToString());
            if (isSetNative)
                cardType[station].SetNativeSize();
            cardType[station].gameObject.SetActive(true);
            // Type 0 gets the black background. Types 10 and above get the red one with child 1
            // shown. Types 1 to 9 get the yellow one with child 0 shown. The background is
            // activated only later, by ShowCardType.
            if (type == 0)
            {
                cardTypeBg[station].sprite = ResourceManager.LoadABSprite(path + "cow_bg_black");
                if (isSetNative)
                    cardTypeBg[station].SetNativeSize();
            }
            else if (type >= 10)
            {
                cardTypeBg[station].sprite = ResourceManager.LoadABSprite(path + "cow_bg_red");
                if (isSetNative)
                    cardTypeBg[station].SetNativeSize();
                // The red case needs the background to have at least two children.
                cardTypeBg[station].transform.GetChild(1).setActive(true);
            }
            else
            {
                cardTypeBg[station].sprite = ResourceManager.LoadABSprite(path + "cow_bg_yellow");
                if (isSetNative)
                    cardTypeBg[station].SetNativeSize();
                cardTypeBg[station].transform.GetChild(0).setActive(true);
            }

            // The badge is visible immediately, while its background and sound follow 0.2 s later.
            StartCoroutine(ShowCardType(station, type));
        }

        public IEnumerator ShowCardType(int station, int type)
        {
            // After 0.2 s, plays the sound named by the type and shows the background that
            // SetCardType prepared.
            yield return new WaitForSeconds(0.2f);
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/NN/Audio/niu_" + type);
            cardTypeBg[station].gameObject.SetActive(true);
        }

        /// <summary>
        /// 发牌动画
        /// </summary>
        public IEnumerator SendCardAnim(int[] station, int playerCount, int cardCount, List<CardItemData> data, bool isLiang = false)
        {
            // Deals playerCount*cardCount pooled card backs one after another. Index i goes to
            // seat station[i / cardCount] and slot i % cardCount; for example, with cardCount 5, i
            // = 7 goes to station[1], slot 2. The anonymous object carries data and isLiang into
            // the tween callbacks.
            var parms = new
            {   
                data = data,
                isLiang = isLiang
            };
            // Counts completed seats so that a 0.1 s pause is added after each group of cardCount
            // cards.
            var times = 1;
            for (var i = 0; i < playerCount * cardCount; i++)
            {
                // The for-loop variable is shared across iterations, so callbacks must capture
                // this per-iteration copy to see their own index.
                var index = i;
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/sendcard");
                var card = GameSingle<GamePoolManager>.Instance.GetPool("Common/Poker/Prefab/CardBack", Vector3.zero, cardParent);
                card.transform.localPosition = Vector3.zero;
                card.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                var localScale = new Vector3(0.5f, 0.5f, 0.5f);
                var tempIndex = station[index / cardCount];
                var num = index % cardCount;                
                // Seat 0 grows to 1.1 when isLiang is not set, other seats to 0.5, and any seat to
                // 0.7 when isLiang is set.
                if (tempIndex == 0 && !parms.isLiang)
                {
                    localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }
                var pos = cardMiddleTrans[tempIndex].position;
                var posOffset = tempIndex > 0 ? new Vector3(4.5f, 0f, 0f) : new Vector3(25f, 0f, 0f);
                
                if (parms.isLiang)
                {
                    localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    posOffset = new Vector3(0.33f, 0, 0);
                }
                // The per-slot offset scales with the slot: seat 0 without isLiang places slot 2
                // at 50 units, another seat at 9, and an isLiang deal at 0.66.
                posOffset = posOffset * (index % cardCount);
                
                // A single-card deal flies straight to the seat's end position plus a fixed offset
                // (80 for seat 0, 24 for others) and then updates hand slot 4, so that slot must
                // exist in the target view.
                if (cardCount == 1)
                {
                    posOffset = tempIndex > 0 ? new Vector3(24f, 0f, 0f) : new Vector3(80f, 0f, 0f);
                    var tween = card.transform.DOMove(cardEndTrans[tempIndex].position + posOffset, 0.2f);
                    card.transform.DOScale(localScale, 0.15f);
                    tween.onComplete = () =>
                    {
                        
                        card.SetActive(false);
                        GameSingle<GamePoolManager>.Instance.IntoPool(card);
                        if (tempIndex == 0)
                        {
                            // Seat 0 reveals slot 4 using data[0]; other seats only show the card
                            // back.
                            StartCoroutine(CardView[tempIndex].ListData[4].GetComponent<CardItem>().SendCard(data[0].value, data[0].num, data[0].player, data[0].isLiang));
                        }
                        else
                        {
                            CardView[tempIndex].ListData[4].GetComponent<CardItem>().back.gameObject.SetActive(true);
                        }
                    };
                }
                else
                {
                    var tween = card.transform.DOMove(pos, 0.2f);
                    card.transform.DOScale(localScale, 0.25f);
                    tween.SetEase(Ease.OutQuad);
                    tween.onComplete = () =>
                    {
                        // pos and tween are captured by all three nested callbacks and reassigned
                        // in each, giving a chain of middle, end, then end plus offset.
                        pos = cardEndTrans[tempIndex].position;
                        tween = card.transform.DOMove(pos, 0.15f);
                        tween.SetEase(Ease.OutQuad);
                        tween.onComplete = () =>
                        {
                            pos = cardEndTrans[tempIndex].position + posOffset;
                            tween = card.transform.DOMove(pos, 0.1f);
                            tween.SetEase(Ease.OutQuad);
                            tween.onComplete = () =>
                            {
                                // The flying card returns to the pool only after the last leg, and
                                // then the real hand slot is updated.
                                card.SetActive(false);
                                GameSingle<GamePoolManager>.Instance.IntoPool(card);
                                if (!parms.isLiang)
                                {
                                    if (tempIndex == 0)
                                    {
                                        StartCoroutine(CardView[tempIndex].ListData[num].GetComponent<CardItem>().SendCard(parms.data[num].value, parms.data[num].num, parms.data[num].player, parms.data[num].isLiang));
                                    }
                                    else
                                    {
                                        CardView[tempIndex].ListData[num].GetComponent<CardItem>().back.gameObject.SetActive(true);
                                    }
                                }
                                else
                                {
                                    // With isLiang set, every seat is revealed; the index num + 1
                                    // + (tempIndex*5 - 1) equals num + tempIndex*5, so seat 2,
                                    // slot 3 reads data[13], which assumes five entries per seat
                                    // in data.
                                    StartCoroutine(CardView[tempIndex].ListData[num].GetComponent<CardItem>().SendCard(parms.data[num + 1 + (tempIndex * 5 - 1)].value, parms.data[num + 1 + (tempIndex * 5 - 1)].num, parms.data[num + 1 + (tempIndex * 5 - 1)].player, parms.data[num + 1 + (tempIndex * 5 - 1)].isLiang));
                                }
                            };
                        };
                    };
                }
                
                if (cardCount == 1)
                {
                    yield return new WaitForSeconds(0.2f); //发一张牌等0.2秒 免得偷看明牌
                }
                // Each card waits 0.04 s, and the single-card wait above comes first, so one-card
                // deals space cards by 0.24 s.
                yield return new WaitForSeconds(0.04f);
                // With cardCount 5, index 4 gives 1 >= 1, so there is a pause and times becomes 2;
                // index 9 gives 2 >= 2, the next pause.
                if ((index + 1) / cardCount >= times)
                {
                    times++;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        public IEnumerator SendCardAnim(int cardCount, List<CardItemData> data, bool isLiang = false)
        {
            // Deals cardCount face-up cards to seat 0 only. Each flying card shows its face at
            // once, starts 55*i right and 80 up from the end point, grows from 0.3 to 1.2 and
            // moves to the end position plus 9.7*i. On arrival, hand slot i is moved to the same
            // spot and shown; the flying card is pooled after a further 0.005 s scale tween.
            var parms = new
            {
                data = data,
                isLiang = isLiang
            };
            for (var i = 0; i < cardCount; i++)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/sendcard");
                var card = GameSingle<GamePoolManager>.Instance.GetPool("Common/Poker/Prefab/Card", Vector3.zero, cardParent);
                card.GetComponent<CardItem>().ShowCard(parms.data[i].value, parms.isLiang);
                card.transform.localPosition = cardEndTrans[0].localPosition + new Vector3(55 * i, 80, 0);
                card.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                var localScale = new Vector3(1.2f, 1.2f, 1.2f);               
                // A per-iteration copy of i, for the same closure reason as in the other overload.
                var num = i;
                var pos = cardEndTrans[0].position;

                var posOffset = new Vector3(9.7f, 0, 0);
                posOffset = posOffset * i;
               
                var tween = card.transform.DOMove(pos + posOffset, 0.25f);
                card.transform.DOScale(localScale, 0.25f); 
                tween.SetEase(Ease.OutQuad);
                tween.onComplete = () =>
                {
                    CardView[0].ListData[num].transform.position = pos + posOffset;
                    CardView[0].ListData[num].GetComponent<CardItem>().ShowCard(parms.data[num].value, parms.isLiang);
                    tween = card.transform.DOScale(localScale, 0.005f);
                    tween.onComplete = () =>
                    {
                        card.SetActive(false);
                        GameSingle<GamePoolManager>.Instance.IntoPool(card);
                    };
                };
                
                yield return new WaitForSeconds(0.04f);
            }
        }

        public IEnumerator InsertCardAnim(int[] cardValue)
        {
            // Waits one fixed update, then selects the first hand card whose GetCardTex matches
            // each given value, waits 0.8 s and deselects them again.
            yield return new WaitForFixedUpdate();
            var items = new List<CardItem>();
            for (var i = 0; i < cardValue.Length; i++)
            {
                for (var j = 0; j < CardView[0].ListData.Count; j++)
                {
                    if (CardView[0].ListData[j].GetComponent<CardItem>().GetCardTex == cardValue[i])
                    {
                        CardView[0].ListData[j].GetComponent<CardItem>().IsSelected = true;
                        items.Add(CardView[0].ListData[j].GetComponent<CardItem>());
                        break;
                    }
                }
            }
            yield return new WaitForSeconds(0.8f);
            foreach (var item in items)
            {
                item.IsSelected = false;
            }
        }

        #region 手牌大小排序方法
        //手牌大小排序方法
        public List<CardItemData> SortHandPai(List<CardItemData> cardList, bool big)
        {
            // Sorts the list in place with an exchange sort and returns the same list; a null list
            // returns null, and equal keys may change their order. Keys use the low byte of value.
            // With big true, keys below 3 or above 13 get 13 added and the order is descending:
            // low bytes 1, 5, 13 give keys 14, 5, 13, so the order is 1, 13, 5. With big false,
            // only 1 and 2 get 13 added and the order is ascending: the same cards come out as 5,
            // 13, 1.
            if (cardList == null)
                return null;
            if (big == true)
            {
                for (int i = 0; i < cardList.Count - 1; i++)
                {
                    for (int j = i + 1; j < cardList.Count; j++)
                    {

                        int tempValue1 = cardList[j].value & 0xFF;
                        int tempValue2 = cardList[i].value & 0xFF;
                        if (tempValue1 < 3 || tempValue1 > 13)
                        {
                            tempValue1 += 13;
                        }
                        if (tempValue2 < 3 || tempValue2 > 13)
                        {
                            tempValue2 += 13;
                        }

                        // Each pass swaps whenever a later card beats the one at i, so position i
                        // ends up holding the largest key left.
                        if (tempValue1 > tempValue2)
                        {
                            CardItemData temp = cardList[j];
                            cardList[j] = cardList[i];
                            cardList[i] = temp;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < cardList.Count - 1; i++)
                {
                    for (int j = i + 1; j < cardList.Count; j++)
                    {

                        int tempValue1 = cardList[j].value & 0xFF;
                        int tempValue2 = cardList[i].value & 0xFF;
                        if (tempValue1 == 1 || tempValue1 == 2)
                        {
                            tempValue1 += 13;
                        }
                        if (tempValue2 == 1 || tempValue2 == 2)
                        {
                            tempValue2 += 13;
                        }

                        // This mirror comparison leaves the smallest remaining key at position i.
                        if (tempValue1 < tempValue2)
                        {
                            CardItemData temp = cardList[j];
                            cardList[j] = cardList[i];
                            cardList[i] = temp;
                        }
                    }
                }
            }
            return cardList;
        }
        #endregion
    }
}
