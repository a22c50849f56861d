/*
 * Renders one gift row in the scroll list: RefreshChildData copies a GoodMannersItemData into the
 * texts and takes the picture from the manager's sprite cache, downloading it only on a miss. The
 * finished download becomes a sprite stored back in the cache under the gift id. A tap plays the
 * click sound and notifies the other items through SendAllViewItem, and OnReceived toggles the
 * Select marker by whether this item is the chosen one.
 */
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.GoodManners.Mananger;
using Assets.Scripts.Module.Tool;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.GoodManners.Ui
{
    public class GoodMannersItemData
    {
        public string Id;
        public bool InitSelect;
        public string HeadUrl;
        public string GoodsName;
        /// <summary>
        /// Coupon cost as text; the panel's RefreshShareBtn parses it with int.Parse.
        /// </summary>
        public string LiQuan;
        public string Price;
    }


    public class GoodMannersItem : ViewItem
    {
        public Image ImageHead;
        public Text TextName;
        public Text TextLiQuan;
        public Text TextPrice;
        public GameObject Select;

        private Button BtnSelect;
        private GoodMannersItemData _goodMannersItemData;

        /// <summary>
        /// One loader per row, reused on every refresh of that row.
        /// </summary>
        private readonly LoaderWWW _loader = new LoaderWWW();

        public override void OnReceived(bool isMine)
        {
            Select.SetActive(isMine);
        }

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
            BtnSelect = GetComponent<Button>();
            BtnSelect.onClick.AddListener(BtnCall);
        }

        protected override void OnRemove()
        {
            _loader.OnCompleted -= LoaderOnOnCompleted;
        }

        protected override void RefreshChildData(object data)
        {
            _goodMannersItemData = (GoodMannersItemData)data;

            TextName.text = _goodMannersItemData.GoodsName;
            TextLiQuan.text = _goodMannersItemData.LiQuan;
            // Price gets the yuan suffix, e.g. "12" becomes "12元".
            TextPrice.text = _goodMannersItemData.Price + "元";

            Sprite sprite = AlwaySingle<GoodMannersMananger>.Instance.GetGoodMannersDicttionary(_goodMannersItemData.Id);

            if (sprite == null)
            {
                _loader.LoadAsync(_goodMannersItemData.HeadUrl);
                // The handler removes itself after running, and OnRemove removes it too, so a
                // removed row keeps no subscription.
                _loader.OnCompleted += LoaderOnOnCompleted;
            }
            else
            {
                ImageHead.sprite = sprite;
                ImageHead.SetNativeSize();
                ImageHead.gameObject.SetActive(true);
            }

        }

        private void LoaderOnOnCompleted()
        {
            Texture2D tex = _loader.Www.texture;

            // Pivot Vector2.zero puts the sprite origin at the bottom-left, and the rect spans the
            // whole downloaded texture.
            ImageHead.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),
                Vector2.zero);
            ImageHead.gameObject.SetActive(true);
            ImageHead.SetNativeSize();
            AlwaySingle<GoodMannersMananger>.Instance.SetGoodMannersDicttionary(_goodMannersItemData.Id, ImageHead.sprite);
            _loader.OnCompleted -= LoaderOnOnCompleted;
        }

        private void BtnCall()
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);

            SendAllViewItem();
        }
    }
}
