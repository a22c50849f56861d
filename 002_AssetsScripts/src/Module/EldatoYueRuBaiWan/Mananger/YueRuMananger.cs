/*
 * Decides at restart whether to start the new-player guide or show the registration prompt, and
 * keeps the list delivered by PBStringList events. Init subscribes BackMyList and OnReset
 * unsubscribes it; Restart runs base.Restart, then InitYinDao. InitYinDao weighs the login flag
 * from EldatoHallManager, VIP level, money, phone number and the guide stage saved in PlayerPrefs;
 * StepStart resets that stage to Splite, sets fristLogin to 1 and opens YinDaoPanel.
 */
namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger
{
    using Assets.Scripts.Manager.NetWork.Manager;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.Module.EldatoHall.Mananger;
    using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
    using Assets.Scripts.NetWork.Common;
    using Assets.Scripts.Core.foundation;
    using Assets.Scripts.Core.UI;
    using foundation;
    using UnityEngine;

    public class YueRuMananger : AlwaySingle<YueRuMananger>
    {
        /// <summary>
        /// Replaced by BackMyList on each PBStringList event; null until the first one arrives.
        /// </summary>
        public PBStringList MyList;

        /// <summary>
        /// 当前引导页id
        /// </summary>
        public int MyYinDaoState;
        /// <summary>
        /// 引导注册阶段key
        /// </summary>
        public const string MyYinDaoStateKey = "MyYinDaoStateKey";
        /// <summary>
        /// 第一次打开判断
        /// </summary>
        private bool IsFristZhuCe;

        protected override void Init()
        {
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBStringList>(BackMyList);
        }

        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBStringList>(BackMyList);
        }

        public override void Restart()
        {
            base.Restart();
            this.InitYinDao();
        }

        private void InitYinDao()
        {
            // mIsHasKeyMM is true when fristLogin is 0, and mIsHasPhone is true when the phone
            // number is null or empty.
            bool mHasKeyYinDao = PlayerPrefs.HasKey(MyYinDaoStateKey);
            bool mIsHasKeyMM = AlwaySingle<EldatoHallManager>.Instance.beginSuccdata.fristLogin == 0;
            bool mIsHasPhone = string.IsNullOrEmpty(CommonManager.UserData.phoneNo);

            // A fristLogin of 0 ends here, and then only players with VIP 0 and money exactly
            // equal to 0.05f go on; a balance of 0.06, for example, exits.
            if (mIsHasKeyMM)
                return;

            /// 如果VIP等级大于0 则是老用户
            if (CommonManager.UserData.vip > 0 || CommonManager.Money != 0.05f)
                return;

            /// 这里只表示缓存中有引导标志
            /// 缓存中如果没有引导标志可能是新登陆，这时候就取正常引导状态，如果检测到有引导状态就代表第二次登陆
            if (mHasKeyYinDao && !mIsHasKeyMM)
            {
                // With a saved stage present, the stored value is read and then replaced by GoReg
                // before the branches below test it.
                MyYinDaoState = PlayerPrefs.GetInt(MyYinDaoStateKey);
                MyYinDaoState = (int)YinDaoState.GoReg;
                {
                    /// 这里面是没注册过
                    if (MyYinDaoState == (int)YinDaoState.Splite || MyYinDaoState == (int)YinDaoState.Zhuan || (MyYinDaoState == (int)YinDaoState.Hong && CommonManager.Money > 0.01f))
                    {
                        // Stage Splite or Zhuan, or Hong with money above 0.01f, restarts the
                        // guide from the beginning.
                        StepStart();
                    }
                    else if (MyYinDaoState == (int)YinDaoState.Zhuce)
                    {
                        /// 如果是单步5 代表已经介绍完了红利 现在模拟一个提款 提示下一步是注册就行了
                        MyYinDaoState = (int)YinDaoState.GoReg;
                        // Saving GoReg at once means the next InitYinDao reads GoReg rather than
                        // Zhuce.
                        PlayerPrefs.SetInt(MyYinDaoStateKey, (int)YinDaoState.GoReg);
                        PlayerPrefs.Save();
                        /// 是否有手机号判断，是否防止登陆界面
                        if (mIsHasPhone && !IsFristZhuCe && !LuaFramework.AppConst.GetExternalNetwork)
                        {
                            // Shown only with no phone number, not yet shown by this instance, and
                            // GetExternalNetwork false; IsFristZhuCe is set afterwards either way,
                            // so it opens at most once per instance.
                            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ZhuCePanel>(typeof(ZhuCePanel));
                        }
                        IsFristZhuCe = true;

                    }
                    else if (mIsHasPhone && !IsFristZhuCe)
                    {
                        /// 这里面是注册过的 注册过了的话一般不会出现关闭页面，不出现的话是第一步进去就提示注册- -
                        /// 手机号是最后一个标志状态量
                        if (!LuaFramework.AppConst.GetExternalNetwork)
                        {
                            // Same once-per-instance gate for any other stage, skipped when
                            // GetExternalNetwork is true.
                            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ZhuCePanel>(typeof(ZhuCePanel));
                        }
                        IsFristZhuCe = true;
                    }
                }
            }
            /// 缓存中没有引导标志有2种情况
            /// 1、第一次登陆
            /// 2、有手机号的情况下
            else
            {
                // No saved stage, so the guide starts from Splite.
                StepStart();
            }
        }

        /// <summary>
        /// 开始工作
        /// </summary>
        private void StepStart()
        {
            // The login flag, the field and the saved stage are all updated before YinDaoPanel
            // opens, so the next restart resumes from Splite.
            AlwaySingle<EldatoHallManager>.Instance.beginSuccdata.fristLogin = 1;
            MyYinDaoState = (int)YinDaoState.Splite;
            PlayerPrefs.SetInt(MyYinDaoStateKey, (int)YinDaoState.Splite);
            PlayerPrefs.Save();
            Debug.Log("引导Step： " + MyYinDaoState.ToString());
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<YinDaoPanel>(typeof(YinDaoPanel));
        }

        /// <summary>
        /// 发送获取月入页面数据
        /// </summary>
        public void SendYueRuList()
        {
            // Command 918 carries no payload; nothing comes back here, and MyList changes only
            // when a PBStringList event reaches BackMyList.
            CPacket data = new CPacket
            {
                cmd = 918
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(data);
        }

        private void BackMyList(foundation.EventX obj)
        {
            // A payload of another type throws InvalidCastException on this cast.
            this.MyList = (PBStringList)obj.mData;
        }
    }
}
