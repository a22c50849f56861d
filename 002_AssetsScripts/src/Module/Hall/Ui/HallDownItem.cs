/*
 * A cell in a scroll view that shows one entry of the hall's bottom bar and acts on taps.
 * RefreshChildData stores the incoming HallDownItemData and shows or hides the background image to
 * match. OnStart attaches a single click listener to that image. On a tap, OnBgImage plays a click
 * sound and switches on the stored Index to call the matching manager singleton. The More entry
 * instead toggles a child container, and it builds that container's two buttons the first time it
 * is used.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.GoodManners.Mananger;
using Assets.Scripts.Module.Paihangbang.Manager;
using Assets.Scripts.Module.Rule.Manager;
using Assets.Scripts.Module.Setting.Mananger;
using Assets.Scripts.Module.Share.Mananger;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Module.ZhaoDaiLi.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallDownItem : ViewItem
    {
        public Image BgImage;
        public GameObject More;
        /// <summary>
        /// Set by RefreshChildData and read by OnBgImage, so a tap always acts on whatever data the
        /// cell was last given.
        /// </summary>
        private HallDownItemData _hallDownItemData;

        public override void OnReceived(bool isMine)
        {
            
        }

        protected override void OnStart()
        {
            // The listener is attached once for the item's lifetime. Refreshing a reused cell only
            // replaces _hallDownItemData, so this one handler follows the current entry.
            UGUIEventTriggerListener.Get(BgImage.gameObject).onClick += OnBgImage; ;
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }

        protected override void RefreshChildData(object data)
        {
            // The payload must be a HallDownItemData; any other type makes this cast throw
            // InvalidCastException.
            _hallDownItemData = (HallDownItemData) data;
            // A None slot hides its image, so it has nothing to tap; any other entry shows
            // the image again, so a reused cell is visible.
            if (_hallDownItemData.Index == HallDownItemEnum.None)
            {
                BgImage.gameObject.SetActive(false);
            }
            else
            {
                BgImage.gameObject.SetActive(true);
                BgImage.sprite = ResourceManager.LoadABSprite(_hallDownItemData.NameSprite);
                // Each entry can load a different sprite, so the image is resized to the new
                // sprite's pixel size on every refresh.
                BgImage.SetNativeSize();
            }
        }

        private void OnBgImage(GameObject obj)
        {
            
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            switch (_hallDownItemData.Index)
            {
                case HallDownItemEnum.ChongZhi:
                    AlwaySingle<CurrencyManager>.Instance.JumpInRecharge(1);
                    break;
                case HallDownItemEnum.HuanHaoLi:
                    AlwaySingle<GoodMannersMananger>.Instance.GoToGoodPanel();
                    break;
                case HallDownItemEnum.ZhaoDaiLi:
                    AlwaySingle<ZhaoDaiLiManager>.Instance.JumpInZhaoDaiLi();
                    break;
                case HallDownItemEnum.YaoQingMa:
                    AlwaySingle<ShareMananger>.Instance.GoToYaoQingYouLi();
                    break;
                case HallDownItemEnum.ZhanJi:
                    AlwaySingle<ZhanJiManager>.Instance._clubId = 0;
                    AlwaySingle<ZhanJiManager>.Instance.GoToZhanJi();
                    break;
                case HallDownItemEnum.PaiHangBang:
                    AlwaySingle< PaihangbangManager>.Instance.GoToPaiHangBang();
                    break;
                case HallDownItemEnum.More:
                    // Each tap flips the container, so alternate taps open and close it.
                    More.SetActive(!More.activeSelf);
                    // The buttons are built only while the container is empty, which is on the
                    // first More tap. Later taps reuse them instead of adding duplicates.
                    if (More.transform.childCount == 0)
                    {
                        var btu1=NuiTool.InstancePrefabs(new GameObject("Btu1"),More.transform);
                        btu1.AddComponent<Image>().sprite = ResourceManager.LoadABSprite("Image/Hall/img-sz");
                        btu1.AddComponent<Button>().onClick.AddListener(() =>
                        {
                            AlwaySingle<SettingMananger>.Instance.GoToSettingPanel();
                        });
                        // A freshly added Image has no native-size call here, so a fixed 88x103
                        // size is set explicitly. The second button gets the same size.
                        btu1.GetComponent<RectTransform>().sizeDelta=new Vector2(88,103);
                        var btu2 = NuiTool.InstancePrefabs(new GameObject("Btu2"), More.transform);
                        btu2.AddComponent<Image>().sprite = ResourceManager.LoadABSprite("Image/Hall/img-gz");
                        btu2.AddComponent<Button>().onClick.AddListener(() =>
                        {
                            AlwaySingle<RuleMananger>.Instance.GoToRulePanel();
                        });
                        btu2.GetComponent<RectTransform>().sizeDelta=new Vector2(88,103);
                    }

                    break;
                case HallDownItemEnum.Share:
                    AlwaySingle<ShareMananger>.Instance.GoToShare();
                    break;
                // SetUp and Help fall through to an empty case, so a tap on them only plays the
                // click sound.
                case HallDownItemEnum.SetUp:
                case HallDownItemEnum.Help:
                    break;
            }
        }
    }
}
