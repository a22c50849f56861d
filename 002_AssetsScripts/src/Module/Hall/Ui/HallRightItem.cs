/*
 * A button item in the hall's right-hand scroll list. RefreshChildData stores the item's
 * HallRightItemData and loads its sprite, and that data must be set before a click or setSmrzIcon
 * reads it. A click plays the click sound and sends the item's Index to the matching manager.
 * setSmrzIcon switches the Smrz item between two sprites according to a bool in the event payload,
 * and every other item ignores it.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Hall.Manager;
using Assets.Scripts.Module.Rule.Manager;
using Assets.Scripts.Module.Setting.Mananger;
using Assets.Scripts.Module.Share.Mananger;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallRightItem
        : ViewItem
    {
        public Image BgImage;
        HallRightItemData _hallRightItemData;
        public override void OnReceived(bool isMine)
        {

        }


        protected override void OnStart()
        {
            // The click handler is attached once when the item starts, and it reads whatever data
            // the latest refresh left.
            UGUIEventTriggerListener.Get(BgImage.gameObject).onClick += OnBgImage;
        }


        protected override void OnInit()
        {

        }


        protected override void OnRemove()
        {

        }


        protected override void RefreshChildData(object data)
        {
            // The cast throws if data is not a HallRightItemData.
            _hallRightItemData = (HallRightItemData)data;


            if (_hallRightItemData.Index == HallRightItemEnum.Smrz)
            {
                // This is added on every refresh, so an item refreshed three times as Smrz sits 6
                // units higher than the first time.
                BgImage.transform.localPosition += new Vector3(0, 2, 0);

            }

            BgImage.sprite = ResourceManager.LoadABSprite(_hallRightItemData.NameSprite);
            // SetNativeSize resizes the image to the loaded sprite, so the item's size follows the
            // artwork.
            BgImage.SetNativeSize();
        }

        public void setSmrzIcon(EventX obj)
        {
            string sptriteString;
            // The payload must be a boxed bool, or this cast throws.
            bool isLight = (bool)obj.mData;
            sptriteString = "";

            if (isLight)
            {
                sptriteString = "Image/Hall/img-smrz2";
            } else
            {
                sptriteString = "Image/Hall/img-smrz1";
            }

            // Only the Smrz item swaps its sprite, and other items receiving the event keep
            // theirs.
            if (_hallRightItemData.Index == HallRightItemEnum.Smrz)
            {

                BgImage.sprite = ResourceManager.LoadABSprite(sptriteString);
                BgImage.SetNativeSize();
            }

        }


        void OnBgImage(GameObject go)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // An Index with no case below only plays the sound.
            switch (_hallRightItemData.Index)
            {
			case HallRightItemEnum.YaoQingMa:
				AlwaySingle<ShareMananger>.Instance.GoToYaoQingYouLi();
                    break;
                case HallRightItemEnum.Help:
                    AlwaySingle<RuleMananger>.Instance.GoToRulePanel();
                    break;
                case HallRightItemEnum.Share:

                    AlwaySingle<ShareMananger>.Instance.GoToShare();
                    break;
                case HallRightItemEnum.SetUp:
                    AlwaySingle<SettingMananger>.Instance.GoToSettingPanel();
                    break;
                case HallRightItemEnum.Smrz:
                    AlwaySingle<HallLeftUpManager>.Instance.JumpToSmrz();
                    break;
            }
        }
    }
}
