/*
 * Backs the rules screen: it opens the screen through ModuleControl, fetches rule data from the
 * web API with a PhpLoader, supplies the fixed rule entries, and relays a chosen entry as a
 * RuleEvent.RefreshRule event. RulePanel fills its list from GetRuleItemDataDataList, and each row
 * click comes back through SetRulePanelString to the panel's subscription.
 */
namespace Assets.Scripts.Module.Rule.Manager
{
    using System.Collections.Generic;
    using Assets.Scripts.Core.Common;
    using Assets.Scripts.Core.Register;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager;
    using Assets.Scripts.Module.Rule.Event;
    using Assets.Scripts.Module.Rule.Ui;
    using Assets.Scripts.Module.Tool;
    using XLua;

    [LuaCallCSharp]
    public class RuleMananger : AlwaySingle<RuleMananger>
    {
        /// <summary>
        /// Holds the latest loader created by SendRule; it stays null until SendRule has run once.
        /// </summary>
        private PhpLoader<RuleDataPhp> _RuleDataPhp;

        public PhpLoader<RuleDataPhp> RuleDataPhp
        {
            get { return this._RuleDataPhp; }
            private set { this._RuleDataPhp = value; }
        }


        #region 生命周期函数 DontDestroyOnLoad

        protected override bool MyDontDestroyOnLoad
        {
            get { return false; }
        }

        #endregion

        #region 生命周期函数 初始化

        public void GoToRulePanel()
        {
            ModuleControl.Instance.JumpModule(HallModuleType.Rule);
        }

        protected override void Init()
        {
        }

        #endregion

        #region 生命周期函数 清理数据

        protected override void OnReset()
        {
        }

        #endregion

        #region 发送信息

        public void SendRule()
        {
            string url = AppConfig.WebUrl + "/api/Rule/index.html";

            // The loader is stored before SendPhpUrl runs because the completion callback reads
            // its result through this property. Any code other than 200 shows the server's msg in
            // a single message box, and a 200 response shows nothing here.
            RuleDataPhp = new PhpLoader<RuleDataPhp>(url, () =>
            {
                if (RuleDataPhp.PhpLoaderData.code != 200)
                {
                    UGUITool.ShowSingleMessage(RuleDataPhp.PhpLoaderData.msg);
                }
            });

            RuleDataPhp.SendPhpUrl();
        }

        #endregion

        #region BaseRuleData 内容

        /// <summary>
        /// 获取规则条目列表
        /// </summary>
        public List<RuleItemData> GetRuleItemDataDataList()
        {
           

            // A new list is built on each call. Type 0 to 3 picks the rule body in
            // RulePanel.RefreshRule, and only the first entry has InitOpen set, so it starts
            // highlighted.
            return new List<RuleItemData>
            {
                new RuleItemData {InitOpen = true, Type = 0, Text = "公安一脚赖油", TextString = ""},
                new RuleItemData {InitOpen = false, Type = 1, Text = "戳虾子", TextString = ""},
                new RuleItemData {InitOpen = false, Type = 2, Text = "激情单挑", TextString = ""},
                new RuleItemData {InitOpen = false, Type = 3, Text = "松滋麻将", TextString = ""},
            };
        }

        /// <summary>
        /// 设置Ui信息
        /// </summary>
        public void SetRulePanelString(RuleItemData _RuleItemData)
        {
            // RulePanel listens under the name "RefreshRule" and casts the event data back to
            // RuleItemData, so the event name and payload type must stay in step with it.
            simpleDispatch(RuleEvent.RefreshRule, _RuleItemData);
        }

        #endregion
    }
}
