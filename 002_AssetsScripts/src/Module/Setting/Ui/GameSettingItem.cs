/*
 * Drives one selectable entry in a settings list: RefreshChildData loads the entry's image and
 * shows it as selected when its ViewItemIndex equals the type stored in SettingMananger for its
 * group. IsUpIndex picks the group, ZhuoZi type for 0 and brand type otherwise. A click stores the
 * index through the matching SettingMananger setter, marks the entry selected and calls
 * SendAllViewItem. OnReceived with isMine false switches an entry back to its unselected look.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Setting.Mananger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Setting.Ui
{
    public class GameSettingItemData
    {
        /// <summary>
        /// 0 selects the SetZhuoZiType group; any other value selects the SetBrandType group.
        /// </summary>
        public int IsUpIndex;
        public string ImageUrl;
    }

    public class GameSettingItem : ViewItem
    {
        public Image ImageBg;

        public GameObject Select;

        public GameObject NotSelect;

        /// <summary>
        /// Set by RefreshChildData so OnSelect knows the group; a click before the first refresh
        /// would find it null.
        /// </summary>
        private GameSettingItemData _lastData;


        public override void OnReceived(bool isMine)
        {
            if (isMine)
            {
                return;
            }
            this.Select.SetActive(false);
            this.NotSelect.SetActive(true);
        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(ImageBg.gameObject).onClick += OnSelect;
        }
        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            GameSettingItemData itemData = (GameSettingItemData)data;
            _lastData = itemData;
            Texture tex = ResourceManager.LoadABTexture(itemData.ImageUrl);
            // The rect spans the whole texture with a bottom-left pivot; the cast requires the
            // loaded asset to be a Texture2D.
            ImageBg.sprite = Sprite.Create((Texture2D)tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            if (itemData.IsUpIndex == 0)
            {
                Select.SetActive(ViewItemIndex == SettingMananger.Instance.SetZhuoZiType);
                NotSelect.SetActive(ViewItemIndex != SettingMananger.Instance.SetZhuoZiType);
            }
            else
            {
                Select.SetActive(ViewItemIndex == SettingMananger.Instance.SetBrandType);
                NotSelect.SetActive(ViewItemIndex != SettingMananger.Instance.SetBrandType);
            }
        }
        private void OnSelect(GameObject obj)
        {
            if (_lastData.IsUpIndex == 0)
            {
                SettingMananger.Instance.SetUpTypeState(ViewItemIndex);
            }
            else
            {
                SettingMananger.Instance.SetDownTypeState(ViewItemIndex);
            }

            Select.SetActive(true);
            NotSelect.SetActive(false);
            SendAllViewItem();
        }
    }
}
