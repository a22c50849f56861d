/*
 * Gun-selection panel. On start it reads the local player's VIP level and selected gun, then marks
 * each gun entry as locked, current or selectable by turning on child objects. Clicking a
 * selectable entry stores the new gun on the player, dispatches PlayerChangeGun and closes the
 * panel. Clicking a locked entry opens the VIP panel at a matching page and closes the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Module.EldatoPersonInfo.Ui;
using Assets.Scripts.NetWork.SDModel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Game.Fishing.Ui
{
    public class ChangeGunPanel : NBasePanel
    {
        public Button CloseButton;

        private PlayerBase myPlyaerBase;
        /// <summary>
        /// An entry's position here is its gun type. Click handlers recover it with IndexOf on the
        /// clicked object's parent, so clickable children must sit directly under their entry.
        /// </summary>
        public List<GameObject> SelectItem;//炮台列表是由对象列表组成
        protected override void OnStart()
        {
            myPlyaerBase = GameSingle<FishGameManager>.Instance.FindPlayerDataById(GameSingle<FishGameManager>.Instance.MyPlayerId);

            CloseButton.onClick.AddListener(ClosePanel);//添加点击事件，事件名为ClosePanel
            for (int i = 0; i < SelectItem.Count; i++)
            {
                // Entries above the VIP level are locked. With vip_level 2 and SelectGunType 1,
                // entry 1 shows child 1, entries 0 and 2 get the ChangeGun button, and entries 3
                // upward show children 3 and 4.
                if (i > myPlyaerBase.vip_level)
                {
                    SelectItem[i].transform.GetChild(3).gameObject.SetActive(true);
                    SelectItem[i].transform.GetChild(4).gameObject.SetActive(true);
                    UGUIEventTriggerListener.Get(SelectItem[i].transform.GetChild(3).gameObject).onClick += GetGun;
                }
                else
                {
                    if (i == myPlyaerBase.SelectGunType)
                    {
                        SelectItem[i].transform.GetChild(1).gameObject.SetActive(true);
                    }
                    else
                    {
                        SelectItem[i].transform.GetChild(2).gameObject.SetActive(true);
                        UGUIEventTriggerListener.Get(SelectItem[i].transform.GetChild(2).gameObject).onClick += ChangeGun;
                    }

                }
            }

        }

        private void ClosePanel()
        {
            RemoveStaticPanel();
        }

        protected override void OnInit()//打开动画
        {
            BaseNDoTween.StartScaleAnimaton(null);
        }

        private void GetGun(GameObject go)//获得vip的炮台方法
        {
            int GunType = SelectItem.IndexOf(go.transform.parent.gameObject);
            var tipPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<VipPanel>(typeof(VipPanel));
            tipPanel.transform.parent.localScale = new Vector3(0.85f, 0.85f, 1);
            // The page is the gun index minus one, so clicking locked gun 3 opens page 2.
            tipPanel.SetVipScrollViewPage(GunType - 1);

            RemoveStaticPanel();
        }

        private void ChangeGun(GameObject go)//改变炮台方法
        {
            int GunType = SelectItem.IndexOf(go.transform.parent.gameObject);
            myPlyaerBase.SelectGunType = GunType;
            GameSingle<FishGameManager>.Instance.simpleDispatch("PlayerChangeGun", GunType);
            ClosePanel();
        }

        protected override void OnRemove()
        {

        }
    }
}
