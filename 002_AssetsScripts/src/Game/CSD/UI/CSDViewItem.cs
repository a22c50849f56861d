/*
 * A single symbol cell on a scrolling reel that shows its value as a sprite and reacts to win
 * display events from CSDGameManager. RefreshChildData takes a LineData whose data and lie fields
 * become Value and Lie; cells at ViewItemIndex 0 to 5 get the normal sprite and the rest get a
 * blurred one. OnInit subscribes to ShowWinResult and CloseShowWinResult, and OnRemove drops both.
 * On ShowWinResult, cells 3 to 5 check their slot against the chain list and then either highlight
 * and animate themselves or dim behind Mask, and CloseShowWinResult undoes both states.
 * IconAnimation is built at most once until RestState clears it, and a landing 10 may already have
 * built it in RefreshChildData.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.CSD.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool.iOSTool;
using Newtonsoft.Json.Linq;
using System;
using Assets.Scripts.Game.GameTool;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.UI
{
    class CSDViewItem : ViewItem
    {
        public int Index;
        public int Lie;
        public int Value;
        public Image Item;
        public Image Mask;
        public Text ChainMoney;
        public GameObject KuangEffect;
        public GameObject IconAnimationGameObject;
        public UGUISpriteAnimation IconAnimation;
        public CSDGameController.LineData LineData;

        public override void OnReceived(bool isMine)
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
            GameSingle<CSDGameManager>.Instance.addEventListener("CloseShowWinResult", CloseShowWinResult);
            GameSingle<CSDGameManager>.Instance.addEventListener("ShowWinResult", ShowResult);
        }

        protected override void OnRemove()
        {
            GameSingle<CSDGameManager>.Instance.removeEventListener("CloseShowWinResult", CloseShowWinResult);
            GameSingle<CSDGameManager>.Instance.removeEventListener("ShowWinResult", ShowResult);
        }

        private void CloseShowWinResult(EventX obj)
        {
            RestState();
        }

        /// <summary>
        /// Returns the cell to its plain look and clears IconAnimation, so the next
        /// CreateIconAnimation builds a fresh instance instead of returning early.
        /// </summary>
        private void RestState()
        {
            Mask.enabled = false;
            Item.enabled = true;
            if (KuangEffect.activeSelf)
            {
                KuangEffect.SetActive(false);
            }

            if (IconAnimationGameObject != null)
            {
                GameObject.Destroy(IconAnimationGameObject);
            }

            if (ChainMoney.gameObject.activeSelf)
            {
                ChainMoney.gameObject.SetActive(false);
            }
            if (IconAnimation != null)
            {
                IconAnimation = null;
            }
        }


        private void ShowResult(EventX obj)
        {
            if (Index > 5 || Index < 3)
                return;
            var winResult = (CSDGameController.WinResult)obj.mData;
            var chains = winResult.chain;
            // Three slots per Lie, so Index 4 on Lie 2 gives 4 - 3 + 2 * 3 = 7, which must appear
            // in winResult.chain for this cell to light.
            var tag = Index - 3 + Lie * 3;
            foreach (var chainIndex in chains)
            {
                if (tag == chainIndex)
                {
                    Item.enabled = false;
                    Mask.enabled = false;
                    KuangEffect.SetActive(true);
                    // A 10 keeps the animation left by its landing effect; one that landed
                    // without it (reels 3 and 4) gets its own here.
                    if (Value != 10 || IconAnimation == null)
                    {
                        CreateIconAnimation(Value);
                    }
                    // The payout shows only on the cell whose Lie equals half the chain count by
                    // integer division, e.g. a 5-entry chain puts it on Lie 2. Gold is divided by
                    // 1000 and rounded to two places, so 2500 shows 2.50.
                    if (Lie == chains.Count / 2 && winResult.gold > 0)
                    {
                        ChainMoney.gameObject.SetActive(true);
                        ChainMoney.text = Math.Round((winResult.gold / 1000f), 2).ToString("#0.00");
                    }
                    else
                    {
                        ChainMoney.gameObject.SetActive(false);
                    }

                    // By this point IconAnimation has been set, either by CreateIconAnimation just
                    // above or earlier by the landing effect.
                    IconAnimation.Rewind();
                    // Leaving here keeps cells in the chain out of the dimming steps below.
                    return;
                }
            }

            // Cells outside the chain drop their icon animation, show their sprite under the Mask
            // and hide the frame effect.
            if (IconAnimationGameObject != null)
            {
                GameObject.Destroy(IconAnimationGameObject);
            }
            if (IconAnimation != null)
            {
                IconAnimation.Stop();
            }

            if (ChainMoney.gameObject.activeSelf)
            {
                ChainMoney.gameObject.SetActive(false);
            }
            Item.enabled = true;
            Mask.enabled = true;
            KuangEffect.SetActive(false);
        }



        /// <summary>
        /// Returns at once when IconAnimation is already set, so repeated calls reuse one instance.
        /// The prefab path appends Value, e.g. Value 10 loads GameIcon10, and the copy is parented
        /// to Item at its centre and scaled to 0.8.
        /// </summary>
        private void CreateIconAnimation(int value)
        {
            if (IconAnimation != null)
            {
                return;
            }

            IconAnimationGameObject = GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/CSD/Prefabs/GameIcon" + Value));
            IconAnimationGameObject.transform.SetParent(Item.transform);
            IconAnimationGameObject.transform.localPosition = Vector3.zero;
            IconAnimationGameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            IconAnimation = IconAnimationGameObject.GetComponent<UGUISpriteAnimation>();
        }

        /// <summary>
        /// Sprite names use Value - 1, so Value 1 loads item_nml_0 and Value 10 loads item_nml_9.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            Index = ViewItemIndex;
            LineData = (CSDGameController.LineData)data;
            Value = LineData.data;
            Lie = LineData.lie;
            if (Index >= 0 && Index <= 5)
            {
                Item.sprite = ResourceManager.LoadABSprite($"Game/CSD/Image/item_nml_{Value - 1}");
                Item.SetNativeSize();

                var luoY = transform.parent.localPosition.y;
                // A 10 gets its landing effect only while the reels scroll and the parent's y lies
                // strictly between 0 and -3720.
                if (Value == 10 && luoY < 0 && luoY > -(186 * 20) && GameSingle<CSDGameController>.Instance.isScrolling)
                {
                    GameDebug.LogGame(
                        "列:" + Lie + "坐标位置："+ transform.parent.localPosition.y + "Value：" + Value);
                    // Lie values above 2 never get it; Lie 1 or 2 gets it only when LuoPosInts for
                    // the previous Lie is nonzero, which this method sets after a landing. Lie 0
                    // has no such check.
                    if (Lie > 2 || Lie > 0 && GameSingle<CSDGameController>.Instance.LuoPosInts[Lie - 1] == 0)
                    {
                        return;
                    }
                    Item.enabled = false;
                    CreateIconAnimation(Value);
                    IconAnimation.Rewind();
                    // Marks this Lie, which lets a 10 on the next Lie play its landing effect.
                    GameSingle<CSDGameController>.Instance.LuoPosInts[Lie] = 1;
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_gong");
                }
            }
            else
            {
                Item.sprite = ResourceManager.LoadABSprite($"Game/CSD/Image/item_blur_{Value - 1}");
                Item.SetNativeSize();
            }
        }
    }
}
