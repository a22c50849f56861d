/*
 * Displays one meld of two to four tile images on a UI object and records what it shows.
 * ShowOperate maps a network meld to the peng, chi or gang setter. That setter picks sprites from
 * CardSpritePool and stores meld_type and card. Unless the meld is being redrawn, it also spawns a
 * short effect that DestroyAnim removes 1.2 seconds later. ChgPengToGang reuses the stored card to
 * add the fourth tile, so a peng setter must run first. The _Result setters draw hand-card sprites
 * and resize the object to fit the tile count, without touching the stored fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.NetWork.ERMJ;
using System;

namespace Assets.Scripts.Game.ERMJ
{
    public class HeapCard : MonoBehaviour
    {
        private Image img1;
        private Image img2;
        private Image img3;
        private Image img4;
        private Button btn;

        /// <summary>
        /// Holds the effect from the latest CreateAnim until DestroyAnim clears it.
        /// </summary>
        private GameObject animGo;

        /// <summary>
        /// The non-result setters assign this; ChgPengToGang reads it to draw the fourth tile.
        /// </summary>
        public int card;
        public int meld_type;
        public int sub_tye; //吃牌由此值判断是 上 中 下


        void Awake()
        {
            // The prefab needs at least four children with Image components, in this order; img4
            // is only shown for four-tile melds.
            img1 = transform.GetChild(0).GetComponent<Image>();
            img2 = transform.GetChild(1).GetComponent<Image>();
            img3 = transform.GetChild(2).GetComponent<Image>();
            img4 = transform.GetChild(3).GetComponent<Image>();
            // Stays null when no Button is on the object, a case SetOnClickCall handles by adding
            // one.
            btn = transform.GetComponent<Button>();
        }

        #region common

        /// <summary>
        /// 碰牌、吃牌、杠牌
        /// </summary>
        public void ShowOperate(PBMeld meld, bool isReset)
        {
            // Types 1, 2 and 3 map to peng, chi and gang; any other value leaves the object
            // unchanged. With isReset true the tiles are redrawn without the effect.
            switch (meld.meld_type)
            {
                case 1:
                    SetPengSprites(meld.card);
                    if (!isReset) CreateAnim(OperateType.peng);
                    break;
                case 2:
                    SetChiSprites(meld.card, meld.sub_tye);
                    if (!isReset) CreateAnim(OperateType.chi);
                    break;
                case 3:
                    SetGangSprites(meld.card, meld.sub_tye);
                    if (!isReset) CreateAnim(OperateType.gang);
                    break;
            }
        }

        private void DestroyAnim()
        {
            if (animGo != null)
            {
                GameObjectUtils.DestroySelf(animGo, true);
                animGo = null;
            }
        }

        private void CreateAnim(OperateType type)
        {
            animGo = Instantiate(AnimPool.Instance.GetAnimByType(type));
            animGo.transform.SetParent(transform);
            animGo.transform.localPosition = Vector3.zero;
            animGo.transform.localScale = Vector3.one;
            // Called by name, so renaming DestroyAnim stops the delayed removal without any
            // compile error.
            Invoke("DestroyAnim", 1.2f);
        }

        public void SetPengSprites(int v)
        {
            img4.gameObject.SetActive(false);
            img1.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            img2.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            img3.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            meld_type = 1;
            card = v;
        }

        public void SetChiSprites(int v, int sub)
        {
            // sub places v within a run of three: v=5 with sub=2 gives 4, 5, 6; sub=1 gives 5, 6,
            // 7; sub=3 gives 3, 4, 5. When the run leaves 1 to 9 the check only logs, and the
            // sprites are still looked up.
            if (v - sub + 1 < 1 || v - sub + 3 > 9)
            {
                GameDebug.LogError("牌值错误！！！");
            }

            img4.gameObject.SetActive(false);
            img1.sprite = CardSpritePool.Instance.GetPlayerCard(v - sub + 1);
            img2.sprite = CardSpritePool.Instance.GetPlayerCard(v - sub + 2);
            img3.sprite = CardSpritePool.Instance.GetPlayerCard(v - sub + 3);
            meld_type = 2;
            sub_tye = sub;
            card = v;
        }

        public void SetGangSprites(int v, int sub)
        {
            img4.gameObject.SetActive(true);
            img1.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            img2.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            img3.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            img4.sprite = CardSpritePool.Instance.GetPlayerCard(v);
            meld_type = 3;
            card = v;
        }

        /// <summary>
        /// 碰牌变杠牌
        /// </summary>
        public void ChgPengToGang()
        {
            img4.gameObject.SetActive(true);
            // Relies on card from an earlier setter, since this adds only the fourth image.
            img4.sprite = CardSpritePool.Instance.GetPlayerCard(card);
            CreateAnim(OperateType.gang);
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        public void SetOnClickCall(Action<int> call, int i)
        {
            if (btn == null)
            {
                btn = this.gameObject.AddComponent<Button>();
            }
            // Each call adds one more listener, so two calls make one click invoke call twice; i
            // is captured per call.
            btn.onClick.AddListener(()=> { call(i); });
        }
        #endregion


        #region 比赛

        public void SetJiangSprites_Result(int v)
        {
            img1.sprite = CardSpritePool.Instance.GetHandCard(v);
            img2.sprite = CardSpritePool.Instance.GetHandCard(v);
            // A pair: only the first two tiles stay visible.
            img3.gameObject.SetActive(false);
            img4.gameObject.SetActive(false);
            // Width grows by 42 per visible tile at height 60: 84 for two, 126 for three, 168 for
            // four.
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(84, 60);
        }

        public void SetPengSprites_Result(int v)
        {
            img4.gameObject.SetActive(false);
            img1.sprite = CardSpritePool.Instance.GetHandCard(v);
            img2.sprite = CardSpritePool.Instance.GetHandCard(v);
            img3.sprite = CardSpritePool.Instance.GetHandCard(v);
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(126, 60);
        }

        public void SetChiSprites_Result(int v, int sub)
        {
            if (v - sub + 1 < 1 || v - sub + 3 > 9)
            {
                GameDebug.LogError("牌值错误！！！");
            }

            img4.gameObject.SetActive(false);
            img1.sprite = CardSpritePool.Instance.GetHandCard(v - sub + 1);
            img2.sprite = CardSpritePool.Instance.GetHandCard(v - sub + 2);
            img3.sprite = CardSpritePool.Instance.GetHandCard(v - sub + 3);
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(126, 60);
        }

        public void SetGangSprites_Result(int v)
        {
            img1.sprite = CardSpritePool.Instance.GetHandCard(v);
            img2.sprite = CardSpritePool.Instance.GetHandCard(v);
            img3.sprite = CardSpritePool.Instance.GetHandCard(v);
            img4.sprite = CardSpritePool.Instance.GetHandCard(v);
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(168, 60);
        }

        #endregion
    }
}
