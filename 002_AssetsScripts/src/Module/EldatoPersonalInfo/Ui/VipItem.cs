/*
 * Draws one VIP level row from a Vipdata. It shows the cumulative amount and level, up to three
 * unlockable frame icons and the level's gun, base, name and battery images. The battery button
 * opens a VipGunShow panel for that level. RefreshChildData stores the level that DemoPlay later
 * uses.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Ui;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Assets.Scripts.Module.EldatoPersonalInfo.Ui
{
    public class VipItem : ViewItem
    {
        /// <summary>
        /// VipLevel is kept from the last refresh so DemoPlay previews this row's gun.
        /// </summary>
        int VipLevel;
        public Text cumulativeText;
        public Text vip_text;
        public Image pao_img;
        public Image pao_di_img;
        public Image pao_name_img;
        public Button DemoPlayButton;
        public Image fream_1;
        public Image fream_2;
        public Image fream_3;
        protected override void OnStart()
        {

        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {
            
        }

        public override void OnReceived(bool isMine)
        {

        }

        protected override void RefreshChildData(object data)
        {
            var vipdata = (Vipdata)data;
            VipLevel = vipdata.vipLeve;
            cumulativeText.text = vipdata.cumulativeAmount.ToString();
            vip_text.text = vipdata.vipLeve.ToString();
            // With one frame the other two slots are hidden; otherwise indexes 0, 1 and 2 are all
            // read, so any row with more than one frame needs at least three.
            if (vipdata.Vip_Fream.Length==1)
            {
                fream_1.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + vipdata.Vip_Fream[0].ToString());
                fream_2.transform.setActive(false);
                fream_3.transform.setActive(false);
            }
            else
            {
                fream_1.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + vipdata.Vip_Fream[0].ToString());
                fream_2.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + vipdata.Vip_Fream[1].ToString());
                fream_3.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + vipdata.Vip_Fream[2].ToString());
                fream_2.transform.setActive(true);
                fream_3.transform.setActive(true);
            }

            // Gun and base art use the level plus one with a "0" prefix, e.g. vipLeve 2 loads
            // "pao03" and "paobg03". The name and battery images use the level itself, e.g.
            // "cannon_gun_name_2".
            pao_img.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/GunType/pao0" + (vipdata.vipLeve + 1).ToString());
            pao_img.SetNativeSize();

            pao_di_img.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/GunType/paobg0" + (vipdata.vipLeve + 1).ToString());
            pao_di_img.SetNativeSize();

            pao_name_img.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/GunType/cannon_gun_name_" + vipdata.vipLeve.ToString());
            pao_name_img.SetNativeSize();

            DemoPlayButton.transform.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/GunType/vip_battery_" + vipdata.vipLeve.ToString());
            DemoPlayButton.transform.GetComponent<Image>().SetNativeSize();

            // RefreshChildData can run many times on the same cell, so removing before adding
            // keeps a single DemoPlay listener instead of stacking one per refresh.
            DemoPlayButton.onClick.RemoveListener(DemoPlay);
            DemoPlayButton.onClick.AddListener(DemoPlay);
        }

        private void DemoPlay()
        {
            var p= NuiManager.Instance.AddStaticPanel<VipGunShow>(typeof(VipGunShow));
            // Only in the scene named "Fishing" is the panel's parent scaled to 0.85 in x and y;
            // elsewhere its scale is left unchanged.
            if(SceneManager.GetActiveScene().name == "Fishing")
            {
                p.transform.parent.localScale = new Vector3(0.85f , 0.85f, 1);
            }
            // The level passed here comes from the most recent RefreshChildData, not from the
            // click.
            p.VipGunShowStart(VipLevel);
        }
    }
}
