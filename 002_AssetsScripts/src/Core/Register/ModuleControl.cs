/*
 * Registers the UI panels with NuiManager and opens them on request. Init first runs LoadRegister,
 * which pairs each panel type with a resource path string on NuiManager and restarts the Share,
 * Recharge and ZhanJi managers. It then runs RegisterManager, which registers the message-box and
 * message-log managers. The three JumpModule overloads turn Demo, Login and Hall enum values into
 * NuiManager calls that name a panel only by its type. Those calls therefore depend on a path
 * having been registered for that type. AppConst.GetExternalNetwork chooses between alternative
 * hall and recharge prefabs both when panels are registered and when they are opened.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BasePanel;
using Assets.Scripts.Module.Common.Ui.Money;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.EldatoPersonInfo.Ui;
using Assets.Scripts.Module.Login.Ui;
using Assets.Scripts.Module.Logo.Ui;
using Assets.Scripts.Module.UserInfo.Ui;
using Assets.Scripts.Tool;
using LuaFramework;
using UnityEngine.UI;
using Assets.Scripts.Module.Demo.Ui;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.GoodManners.Ui;
using Assets.Scripts.Module.Hall.Ui;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.EldatoHall.HallErJiUi;
using Assets.Scripts.Module.Paihangbang.Ui;
using Assets.Scripts.Module.Setting.Ui;
using Assets.Scripts.Module.Rule.Ui;
using Assets.Scripts.Module.RechargePanel.Ui;
using Assets.Scripts.Module.Share.Ui;
using Assets.Scripts.Module.Smrz.Ui;
using Assets.Scripts.Module.ZhanJi.Ui;
using Assets.Scripts.Module.ZhaoDaiLi.Ui;

namespace Assets.Scripts.Core.Register
{
    /// <summary>
    /// Declares no fields of its own, so all the state it builds lives in NuiManager and in the
    /// managers it calls.
    /// </summary>
    public class ModuleControl : AlwaySingle<ModuleControl>
    {
        protected override void Init()
        {
            LoadRegister();
            // Runs after LoadRegister, so MessagePanel and MessageLog already have paths
            // registered when these managers call Register.
            RegisterManager();
        }

        /// <summary>
        /// Nothing is undone here, so registrations made in Init stay in NuiManager after a reset.
        /// </summary>
        protected override void OnReset()
        {
        }

        /// <summary>
        /// Opens demo and shared utility panels by type. An enum value without a case of its own
        /// falls to default and opens nothing.
        /// </summary>
        public void JumpModule(DemoModuleType type)
        {
            switch (type)
            {
                case DemoModuleType.DemoPanel:
                    NuiManager.Instance.AddStaticPanel<DemoPanel>(typeof(DemoPanel));
                    break;
                case DemoModuleType.DemoPanel2:
                    NuiManager.Instance.AddStaticPanel<DemoPanel2>(typeof(DemoPanel2));
                    break;
                case DemoModuleType.DemoPanel2Window1:
                    // Passes the DemoPanel2 instance returned by GetStaticPanel as the second
                    // argument, so the window is added in relation to that panel. DemoPanel2 and
                    // both windows are registered together in LoadRegister.
                    NuiManager.Instance.AddSiblingPanel<Demo2Window1>(typeof(Demo2Window1), NuiManager.Instance.GetStaticPanel<DemoPanel2>(typeof(DemoPanel2)));
                    break;
                case DemoModuleType.DemoPanel2Window2:
                    NuiManager.Instance.AddSiblingPanel<Demo2Window2>(typeof(Demo2Window2), NuiManager.Instance.GetStaticPanel<DemoPanel2>(typeof(DemoPanel2)));
                    break;
                case DemoModuleType.MessagePanel:
                    NuiManager.Instance.AddStaticPanel<MessagePanel>(typeof(MessagePanel));
                    break;
                case DemoModuleType.Msg: //消息多产的界面
                    NuiManager.Instance.AddStaticPanel<MessageLog>(typeof(MessageLog));
                    break;
                case DemoModuleType.WaitPanel: //等待界面
                    NuiManager.Instance.AddStaticPanel<WaitPanel>(typeof(WaitPanel));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the login flow of logo, login and protocol screens, whose types are the first
        /// ones registered in LoadRegister. Any other value opens nothing.
        /// </summary>
        public void JumpModule(LoginModuleType type)
        {
            switch (type)
            {
                case LoginModuleType.Logo:
                    NuiManager.Instance.AddStaticPanel<LogoPanel>(typeof(LogoPanel));
                    break;
                case LoginModuleType.Login:
                    NuiManager.Instance.AddStaticPanel<LoginPanel>(typeof(LoginPanel));
                    break;
                case LoginModuleType.LoginProtocol:
                    NuiManager.Instance.AddStaticPanel<LoginProtocolPanel>(typeof(LoginProtocolPanel));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps each hall menu entry to a panel type. Most cases are a single AddStaticPanel call.
        /// Rule re-registers its path before opening, and EldatoCharge branches on the network
        /// flag.
        /// </summary>
        public void JumpModule(HallModuleType type)
        {
            switch (type)
            {
                case HallModuleType.UserInfo:
                    NuiManager.Instance.AddStaticPanel<UserInfoPanel>(typeof(UserInfoPanel));
                    break;
                case HallModuleType.Task:
                    NuiManager.Instance.AddStaticPanel<TaskPanel>(typeof(TaskPanel));
                    break;
                case HallModuleType.Smrz:
                    NuiManager.Instance.AddStaticPanel<SmrzPanel>(typeof(SmrzPanel));
                    break;
                case HallModuleType.Recharge:
                    NuiManager.Instance.AddStaticPanel<RechargePanel>(typeof(RechargePanel));
                    break;
                case HallModuleType.Rule:
                    // BJLMain registers its own RulePanel under the same short name, so the hall's path is set again here.
                    NuiManager.Instance.RegisterPanel<RulePanel>(typeof(RulePanel), "Common/Module/Rule/RulePanel");
                    NuiManager.Instance.AddStaticPanel<RulePanel>(typeof(RulePanel));
                    break;
                case HallModuleType.Setting:
                    NuiManager.Instance.AddStaticPanel<SettingPanel>(typeof(SettingPanel));
                    break;
                // Identical to the Setting case above: both open the same SettingPanel type, so a
                // change to one case does not carry over to the other.
                case HallModuleType.GameSetting:
                    NuiManager.Instance.AddStaticPanel<SettingPanel>(typeof(SettingPanel));
                    break;
                case HallModuleType.HuanHaoLi:
                    NuiManager.Instance.AddStaticPanel<GoodMannersPanel>(typeof(GoodMannersPanel));
                    break;
                case HallModuleType.ZhaoDaiLi:
                    NuiManager.Instance.AddStaticPanel<ZhaoDaiLiPanel>(typeof(ZhaoDaiLiPanel));
                    break;
                case HallModuleType.Share:
                    NuiManager.Instance.AddStaticPanel<SharePanel>(typeof(SharePanel));
                    break;
                case HallModuleType.ZhanJi:
                    NuiManager.Instance.AddStaticPanel<ZhanJiPanel>(typeof(ZhanJiPanel));
                    break;
                case HallModuleType.PaiHangBang:
                    NuiManager.Instance.AddStaticPanel<PaiHangBangPanel>(typeof(PaiHangBangPanel));
                    break;
                case HallModuleType.BaoXianXiang:
                    // Uses the fully qualified type name, which must match the type given to
                    // RegisterPanel in LoadRegister for the open to find its path.
                    NuiManager.Instance.AddStaticPanel<Module.BaoXianXiang.Ui.BaoXianXiangPanel>(typeof(Module.BaoXianXiang.Ui.BaoXianXiangPanel));
                    break;
                case HallModuleType.EldatoHall:
                    NuiManager.Instance.AddStaticPanel<EldatoHallPanel>(typeof(EldatoHallPanel));
                    break;
                case HallModuleType.EldatoDuiHuan:
                    // The EldatoDuiHuan request opens YueHuanPanel, which is registered under the
                    // EldatoYueHuan prefab folder.
                    NuiManager.Instance.AddStaticPanel<Module.EldatoYueHuan.Ui.YueHuanPanel>(typeof(Module.EldatoYueHuan.Ui.YueHuanPanel));
                    break;
                // This opens the recharge type that the running build registered: ChongZhiPanel2
                // when external-network, otherwise ChongZhiPanel.
                case HallModuleType.EldatoCharge:
                    if (AppConst.GetExternalNetwork)
                        NuiManager.Instance.AddStaticPanel<ChongZhiPanel2>(typeof(ChongZhiPanel2));
                    else
                        NuiManager.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Holds the manager registrations that come after panel registration; Init depends on
        /// LoadRegister having run first.
        /// </summary>
        void RegisterManager()
        {
            MessageBox.Instance.Register(); //信息弹窗
            MsgLogManager.Instance.Register(); //消息弹窗
        }

        /// <summary>
        /// Each RegisterPanel call pairs a type with a path string relative to the resource root
        /// used by NuiManager. Order matters only where a type is registered more than once.
        /// RulePanel is registered here and again in the Rule case of JumpModule, and that later
        /// call decides its path from then on.
        /// </summary>
        void LoadRegister()
        {
            NuiManager.Instance.RegisterPanel<LogoPanel>(typeof(LogoPanel), "Common/Module/Logo/LogoPanel");
            NuiManager.Instance.RegisterPanel<LoginPanel>(typeof(LoginPanel), "Common/Module/Login/LoginPanel");
            NuiManager.Instance.RegisterPanel<ChangeAccountPanel>(typeof(ChangeAccountPanel), "Common/Module/Login/ChangeAccountPanel");
            NuiManager.Instance.RegisterPanel<LoginProtocolPanel>(typeof(LoginProtocolPanel), "Common/Module/Login/LoginProtocolPanel");
            NuiManager.Instance.RegisterPanel<UserInfoPanel>(typeof(UserInfoPanel), "Common/Module/UserInfo/UserInfoPanel");
            NuiManager.Instance.RegisterPanel<SmrzPanel>(typeof(SmrzPanel), "Common/Module/Smrz/SmrzPanel");
            NuiManager.Instance.RegisterPanel<RechargePanel>(typeof(RechargePanel), "Common/Module/Recharge/RechargePanel");
            NuiManager.Instance.RegisterPanel<RulePanel>(typeof(RulePanel), "Common/Module/Rule/RulePanel");
            NuiManager.Instance.RegisterPanel<SettingPanel>(typeof(SettingPanel), "Common/Module/Setting/SettingPanel");
            NuiManager.Instance.RegisterPanel<GoodMannersPanel>(typeof(GoodMannersPanel), "Common/Module/GoodManners/GoodMannersPanel");
            NuiManager.Instance.RegisterPanel<ZhaoDaiLiPanel>(typeof(ZhaoDaiLiPanel), "Common/Module/ZhaoDaiLi/ZhaoDaiLiPanel");
            NuiManager.Instance.RegisterPanel<ZhanJiPanel>(typeof(ZhanJiPanel), "Common/Module/ZhanJi/ZhanJiPanel");
            NuiManager.Instance.RegisterPanel<PaiHangBangPanel>(typeof(PaiHangBangPanel), "Common/Module/Paihangbang/PaiHangBangPanel");
            NuiManager.Instance.RegisterPanel<Module.BaoXianXiang.Ui.BaoXianXiangPanel>(typeof(Module.BaoXianXiang.Ui.BaoXianXiangPanel), "Common/Module/BaoXianXiang/BaoXianXiangPanel");
            // The Share, Recharge and ZhanJi sub-panels are registered by their managers' Restart.
            Module.Share.Mananger.ShareMananger.Instance.Restart();
            // These Restart calls sit between the panel registrations. Any RegisterPanel a manager
            // makes for a type that is also registered later in this method is replaced by the
            // later call.
            Module.RechargePanel.Mananger.RechargeManager.Instance.Restart();
            Module.ZhanJi.Mananger.ZhanJiManager.Instance.Restart();
            // The demo panels and both sibling windows come from one Demo folder and are opened
            // only by the DemoModuleType overload of JumpModule.
            NuiManager.Instance.RegisterPanel<DemoPanel>(typeof(DemoPanel), "Common/Module/Demo/DemoPanel");
            NuiManager.Instance.RegisterPanel<DemoPanel2>(typeof(DemoPanel2), "Common/Module/Demo/DemoPanel2");
            NuiManager.Instance.RegisterPanel<Demo2Window1>(typeof(Demo2Window1), "Common/Module/Demo/Demo2Window1");
            NuiManager.Instance.RegisterPanel<Demo2Window2>(typeof(Demo2Window2), "Common/Module/Demo/Demo2Window2");
            // HuiFangPanel is registered directly here under the ZhanJi folder, apart from the
            // ZhanJi panels registered through ZhanJiManager's Restart.
            NuiManager.Instance.RegisterPanel<HuiFangPanel>(typeof(HuiFangPanel), "Common/Module/ZhanJi/HuiFangPanel");
            NuiManager.Instance.RegisterPanel<Module.EldatoYueRuBaiWan.Ui.YinDaoPanel>(typeof(Module.EldatoYueRuBaiWan.Ui.YinDaoPanel), "Common/Module/EldatoYueRuBaiWan/YinDaoPanel");
            NuiManager.Instance.RegisterPanel<Module.EldatoYueRuBaiWan.Ui.YinDaoPanel2>(typeof(Module.EldatoYueRuBaiWan.Ui.YinDaoPanel2), "Common/Module/EldatoYueRuBaiWan/YinDaoPanel2");
            NuiManager.Instance.RegisterPanel<Module.EldatoYueRuBaiWan.Ui.YinDaoPanel3>(typeof(Module.EldatoYueRuBaiWan.Ui.YinDaoPanel3), "Common/Module/EldatoYueRuBaiWan/YinDaoPanel3");
            NuiManager.Instance.RegisterPanel<TaskPanel>(typeof(TaskPanel), "Common/Module/Task/TaskPanel");
            // The chat, chat-record and receivables panels share the ChongZhiChat/Chat folder,
            // while NewRechargeRecordPanel sits in the ChongZhi folder.
            NuiManager.Instance.RegisterPanel<Module.EldatoChongZhi.ChatUi.ChongZhiChatPanel>(typeof(Module.EldatoChongZhi.ChatUi.ChongZhiChatPanel), "Common/Module/ChongZhiChat/Chat/ChongZhiChatPanel");
            NuiManager.Instance.RegisterPanel<Module.EldatoChongZhi.ChatUi.ChatRecordPanel>(typeof(Module.EldatoChongZhi.ChatUi.ChatRecordPanel), "Common/Module/ChongZhiChat/Chat/ChatRecordPanel");
            NuiManager.Instance.RegisterPanel<NewRechargeRecordPanel>(typeof(NewRechargeRecordPanel), "Common/Module/ChongZhi/NewRechargeRecordPanel");
            NuiManager.Instance.RegisterPanel<Module.EldatoChongZhi.ChatUi.ReceivablesPanel>(typeof(Module.EldatoChongZhi.ChatUi.ReceivablesPanel), "Common/Module/ChongZhiChat/Chat/ReceivablesPanel");
            // The first three of these shared panels are the ones opened by the MessagePanel, Msg
            // and WaitPanel cases of the demo JumpModule.
            NuiManager.Instance.RegisterPanel<MessagePanel>(typeof(MessagePanel), "Common/Module/Common/Common/MessagePanel");
            NuiManager.Instance.RegisterPanel<MessageLog>(typeof(MessageLog), "Common/Module/Common/Common/MessageLog"); //消息多产的界面
            NuiManager.Instance.RegisterPanel<WaitPanel>(typeof(WaitPanel), "Common/Module/Common/Common/WaitPanel");
            NuiManager.Instance.RegisterPanel<CurrencyChangePanel>(typeof(CurrencyChangePanel), "Common/Module/Common/Common/CurrencyChangePanel");
            // The prefab name in the path, AsyncLoadPanel, differs from the type name
            // LoadCommonPanel. Searching by type name will not find the prefab.
            NuiManager.Instance.RegisterPanel<Assets.Scripts.Manager.Loading.Ui.LoadCommonPanel>(typeof(Assets.Scripts.Manager.Loading.Ui.LoadCommonPanel), "Common/Module/Manager/Loading/AsyncLoadPanel");


            // H5Panel and JiangLiPanel use the same Common/Common folder as the message and wait
            // panels. Neither is reachable from any JumpModule case.
            NuiManager.Instance.RegisterPanel<H5Panel>(typeof(H5Panel), "Common/Module/Common/Common/H5Panel");
            NuiManager.Instance.RegisterPanel<JiangLiPanel>(typeof(JiangLiPanel), "Common/Module/Common/Common/JiangLiPanel");

			// 大玩家大厅
			NuiManager.Instance.RegisterPanel<EldatoHallPanel>(typeof(EldatoHallPanel), AppConst.GetExternalNetwork ? "Common/Module/EldatoHall/Prefabs/EldatoHallPanel1" : "Common/Module/EldatoHall/Prefabs/EldatoHallPanel");
			//二级界面
			NuiManager.Instance.RegisterPanel<EldatoHalErJiPanel>(typeof(EldatoHalErJiPanel), "Common/Module/EldatoHall/Prefabs/EldatoHalErJiPanel");
			//个人信息
			NuiManager.Instance.RegisterPanel<PersonalInfoPanel>(typeof(PersonalInfoPanel), "Common/Module/EldatoHall/Prefabs/PersonalInfoPanel");
			// The head-image, account, rename and phone-login panels follow the hall's
			// personal-info panel and share the EldatoHall Prefabs folder.
			NuiManager.Instance.RegisterPanel<ChangeHeadImagePanel>(typeof(ChangeHeadImagePanel), "Common/Module/EldatoHall/Prefabs/ChangeHeadImagePanel");
			NuiManager.Instance.RegisterPanel<RegisterAccountPanel>(typeof(RegisterAccountPanel), "Common/Module/EldatoHall/Prefabs/RegisterAccountPanel");
			// VipPanel is the one path in this method outside Common/Module; it points into
			// Common/Lobby/Prefab.
			NuiManager.Instance.RegisterPanel<VipPanel>(typeof(VipPanel), "Common/Lobby/Prefab/VipPanel");
			NuiManager.Instance.RegisterPanel<RenamePanel>(typeof(RenamePanel), "Common/Module/EldatoHall/Prefabs/RenamePanel");
			NuiManager.Instance.RegisterPanel<LoginByPhone>(typeof(LoginByPhone), "Common/Module/EldatoHall/Prefabs/LoginByPhone");
			NuiManager.Instance.RegisterPanel<Module.EldatoYueRuBaiWan.Ui.YueRuBaiWanPanel>(typeof(Module.EldatoYueRuBaiWan.Ui.YueRuBaiWanPanel), "Common/Module/EldatoYueRuBaiWan/YueRuBaiWanPanel");
			// Registers the Eldato ranking panel under the prefab name PaiHangPanel. The hall's
			// PaiHangBang case opens the other ranking type, PaiHangBangPanel, registered earlier
			// under Paihangbang.
			NuiManager.Instance.RegisterPanel<Module.EldatoPaiHang.Ui.EldatoPaiHangPanel>(typeof(Module.EldatoPaiHang.Ui.EldatoPaiHangPanel), "Common/Module/EldatoPaiHang/Prefabs/PaiHangPanel");
			NuiManager.Instance.RegisterPanel<Module.EldatoYinHang.Ui.YinHangPanel>(typeof(Module.EldatoYinHang.Ui.YinHangPanel), "Common/Module/EldatoYinHang/YinHangPanel");
			// The notice panel and its second-level panel share one folder. No JumpModule case
			// opens either of them.
			NuiManager.Instance.RegisterPanel<Module.EldatoGongGao.Ui.EldatoGongGaoPanel>(typeof(Module.EldatoGongGao.Ui.EldatoGongGaoPanel), "Common/Module/EldatoGongGao/GongGaoPanel");
			NuiManager.Instance.RegisterPanel<Module.EldatoGongGao.Ui.GongGaoErJiPanel>(typeof(Module.EldatoGongGao.Ui.GongGaoErJiPanel), "Common/Module/EldatoGongGao/GongGaoErJiPanel");
			// YueHuanPanel is the panel that the EldatoDuiHuan case opens. DuiHuanBdPanel, in the
			// same folder, is not opened by any case.
			NuiManager.Instance.RegisterPanel<Module.EldatoYueHuan.Ui.YueHuanPanel>(typeof(Module.EldatoYueHuan.Ui.YueHuanPanel), "Common/Module/EldatoYueHuan/YueHuanPanel");
			NuiManager.Instance.RegisterPanel<Module.EldatoYueHuan.Ui.DuiHuanBdPanel>(typeof(Module.EldatoYueHuan.Ui.DuiHuanBdPanel), "Common/Module/EldatoYueHuan/DuiHuanBdPanel");
			// Only one of the two recharge types is registered in a run. This reads the same flag
			// as the EldatoCharge case in JumpModule, so the type that case opens is the one
			// registered here. For example, with the flag true only ChongZhiPanel2 gets a path,
			// and EldatoCharge opens ChongZhiPanel2.
			if (AppConst.GetExternalNetwork)
			{
				NuiManager.Instance.RegisterPanel<ChongZhiPanel2>(typeof(ChongZhiPanel2), "Common/Module/ChongZhi/ChongZhiPanel2");
			}
			else
			{
				NuiManager.Instance.RegisterPanel<ChongZhiPanel>(typeof(ChongZhiPanel), "Common/Module/ChongZhi/ChongZhiPanel");
			}
			// ZhuCePanel uses the fully qualified name, although Assets.Scripts is already
			// reachable through this file's Assets.Scripts.Core.Register namespace.
			NuiManager.Instance.RegisterPanel<Assets.Scripts.Module.EldatoYueRuBaiWan.Ui.ZhuCePanel>(typeof(Assets.Scripts.Module.EldatoYueRuBaiWan.Ui.ZhuCePanel), "Common/Module/EldatoYueRuBaiWan/ZhuCePanel");
			// ChongVipPanel is registered for every network setting, unlike the two recharge
			// panels above it.
			NuiManager.Instance.RegisterPanel<ChongVipPanel>(typeof(ChongVipPanel), "Common/Module/ChongZhi/ChongVipPanel");


		}
    }
}
