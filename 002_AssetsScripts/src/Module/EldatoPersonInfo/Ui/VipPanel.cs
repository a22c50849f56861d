/*
 * Shows the player's VIP progress and the reward list for each level. OnInit reads the level and
 * the total top-up from CommonManager.UserData, then fills the level labels, the remaining amount,
 * the progress text and the slider from a threshold table. It then feeds a fixed list of six
 * Vipdata entries to the scroll view and registers the VipGunShow prefab with NuiManager. The
 * recharge button opens ChongZhiPanel, and SetVipScrollViewPage forwards a page number to the
 * child vipScrollView.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Event;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Tools;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Assets.Scripts.Game.Fishing.Ui;

namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class VipPanel : NBasePanel
    { /** 充值按钮 */
        public Button RechargeButton;
        /** vip等级 */
        public Text vip_text_1;
        /** vip等级 */
        public Text vip_text_2;
        /** 关闭按钮 */
        public Button Btn_X;
        /** 距升级还需充值 */
        public Text vipMoeny;
        /// 当前经验值/升级经验值
        public Text expText;
        /// 当前经验值百分比
        public Slider expSlider;
        /// 传递数据的List
        private List<Vipdata> vipdata;

        /// vip功能列表滚动视图
        public BaseScrollView VipScrollView;

        protected override void OnInit()
        {
            // Registers the VipGunShow panel type with its prefab path, so NuiManager can create
            // it by type later.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<VipGunShow>(typeof(VipGunShow), "Game/Fishing/Prefab/UI/VipGunShow");
            BaseNDoTween.StartScaleAnimaton();
            // 升级所需的经验值
            int[] vipmoony = { 30, 500, 3000, 10000, 30000, 70000 };
            // Level 6 is past the end of the threshold table, so it is handled separately: nothing
            // remains to pay, the target shows 0 and the slider is full. Every other level indexes
            // the table by the current level.
            if (CommonManager.UserData.vip == 6)
            {
                // 文本
                vip_text_1.text = CommonManager.UserData.vip.ToString();
                vip_text_2.text = (CommonManager.UserData.vip + 1).ToString();
                vipMoeny.text = "0";
                expText.text = CommonManager.UserData.topup.ToString() + "/" + 0;
                // 经验条
                expSlider.value = 1;
            }
            else
            {
                // VIP等级文本
                vip_text_1.text = CommonManager.UserData.vip.ToString();
                // Example: level 2 with a top-up of 1200 uses vipmoony[2] = 3000, giving a
                // remaining 1800, the text "1200/3000" and a slider of 0.4. The float cast keeps
                // the ratio from truncating to 0 under integer division.
                vip_text_2.text = (CommonManager.UserData.vip + 1).ToString();
                // 距离升级还差的钱（当前VIP等级的上限除去已经充值）
                vipMoeny.text = (vipmoony[CommonManager.UserData.vip] - CommonManager.UserData.topup).ToString();
                // 当前VIP等级的上限钱
                expText.text = CommonManager.UserData.topup.ToString() +
                    "/" + vipmoony[CommonManager.UserData.vip].ToString();
                // 经验条
                expSlider.value = (float)CommonManager.UserData.topup / vipmoony[CommonManager.UserData.vip];
            }

            // vip奖励数据
            vipdata = new List<Vipdata>()
             {
                new Vipdata()
                {
                    // Each entry's cumulativeAmount equals vipmoony at index vipLeve - 1; the
                    // Vip_Fream arrays are passed on unchanged.
                    vipLeve=1,cumulativeAmount=30,Vip_Fream=new int[]{2}
                },
                new Vipdata()
                {
                    vipLeve = 2,cumulativeAmount=500,Vip_Fream=new int[]{3}
                },
                new Vipdata()
                {
                    vipLeve=3, cumulativeAmount=3000,Vip_Fream=new int[]{4}
                },
                new Vipdata()
                {
                    vipLeve=4,cumulativeAmount=10000,Vip_Fream=new int[]{5}
                },
                new Vipdata()
                {
                       vipLeve=5,cumulativeAmount=30000,  Vip_Fream=new int[]{6,7,8}
                },
                 new Vipdata()
                {
                       vipLeve=6,cumulativeAmount=70000,Vip_Fream=new int[]{9,10,11}
                },
            };
            VipScrollView.RefreshPrefabs(vipdata);
        }
        protected override void OnStart()
        {
            //点击关闭按钮
            Btn_X.onClick.AddListener(BtnXClick);
            //点击充值按钮
            RechargeButton.onClick.AddListener(RechargeButtonClick);
        }
        /// <summary>
        /// 充值按钮回调函数
        /// </summary>
        private void RechargeButtonClick()
        {
            // Opens ChongZhiPanel through NuiManager; in the Fishing scene the panel's parent is
            // scaled to 0.75 on every axis.
            var chongZhiPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), 0);           
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name == "Fishing")
            {
                chongZhiPanel.transform.parent.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
        }


        /// <summary>
        /// 关闭按钮回调函数
        /// </summary>      
        private void BtnXClick()
        {
            RemoveStaticPanel();
        }

        protected override void OnRemove()
        {

        }


        /// <summary>
        /// 跳到哪个vip界面
        /// </summary>
        /// <param name="page"></param>
        public void SetVipScrollViewPage(int page)
        {
            // Finds the first vipScrollView on this object or among its children and passes the
            // page number to it.
            GetComponentInChildren<vipScrollView>().vipPageNumber(page);
        }

    }
}
