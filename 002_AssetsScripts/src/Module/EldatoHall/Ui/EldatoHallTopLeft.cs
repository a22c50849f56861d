/*
 * Shows the player's role id, VIP level, level, portrait and frame from CommonManager.UserData,
 * and opens the personal info room when the button is pressed. Start subscribes to two
 * EldatoHallManager events that refresh the id text or the images, and OnDestroy removes the same
 * handlers.
 */
using Assets.Scripts.Core.UI;
using foundation;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Common.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoHall.Ui
{
    public class EldatoHallTopLeft : MonoBehaviour
    {
        public Text TextUserId;
        public Text TextVipLevel;
        public Text TextLevel;
        public Image HeadImage;
        public Image HeadFrame;
        public Button PersonalBtn;

        private void Start()
        {
            // Each listener added here is removed in OnDestroy with the same method reference, so
            // the pairs must stay matched.
            EldatoHallManager.Instance.addEventListener("HeadAndFreamUpdata", UpdataHeadAndFream);
            EldatoHallManager.Instance.addEventListener("SetUserName", UpUserName);
            TextUserId.text = CommonManager.UserData.roleId.ToString();
            TextVipLevel.text = CommonManager.UserData.vip.ToString();
            // A level of 7 shows as "Lv.7".
            TextLevel.text = "Lv." + CommonManager.UserData.level.ToString();
            PersonalBtn.onClick.AddListener(GotoPersonalInfoView);
            setHeadAndFream();
        }

        /// <summary>
        /// Refreshes only the role id text from UserData.
        /// </summary>
        private void UpUserName(EventX obj)
        {
            TextUserId.text = CommonManager.UserData.roleId.ToString();
        }

        private void setHeadAndFream()
        {
            // Portrait 3 loads Common/Lobby/Image/Person/icon_3, and headFrame 2 loads frame_2.
            HeadImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_"
                                                          + CommonManager.UserData.portrait.ToString());
            HeadFrame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_"
                                                          + CommonManager.UserData.headFrame.ToString());
        }

        private void GotoPersonalInfoView()
        {
            EldatoHallManager.Instance.JumpPersonalInfoRoom();
        }

        private void Update()
        {
        }

        private void UpdataHeadAndFream(EventX x)
        {
            setHeadAndFream();
        }

        private void OnDestroy()
        {
            EldatoHallManager.Instance.removeEventListener("HeadAndFreamUpdata", UpdataHeadAndFream);
            EldatoHallManager.Instance.removeEventListener("SetUserName", UpUserName);
        }
    }
}
