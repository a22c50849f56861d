/*
 * A singleton that supplies fixed data and actions for the demo module. Two builders return
 * hard-coded lists that the demo views display. SendRefreshText broadcasts a text change through
 * the manager's own dispatcher. JumpDemo2 switches to the second demo panel and leaves a string in
 * TextValue. Init and OnReset do nothing, so the manager keeps no state except TextValue.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Demo.Ui;
using UnityEngine;

namespace Assets.Scripts.Module.Demo.Mananger
{
    public class DemoManager : AlwaySingle<DemoManager>
    {
        /// <summary>
        /// Written only by JumpDemo2; it holds its previous value, or null, until that method runs.
        /// </summary>
        public string TextValue;

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }


        /// <summary>
        /// Builds a new eight-item list on every call, so callers may change or keep the result
        /// without affecting later calls.
        /// </summary>
        public List<ViewDemeItem> GetDemoViewList()
        {
            return new List<ViewDemeItem>()
            {
                new ViewDemeItem()
                {
                    Title = "标题1",
                    Text = "我都告诉你了这是内容"
                },
                new ViewDemeItem()
                {
                    Title = "标题2",
                    Text = "fdvdd"
                },
                new ViewDemeItem()
                {
                    Title = "标题3",
                    Text = "不同意和你白头永不"
                },
                new ViewDemeItem()
                {
                    Title = "标题4",
                    Text = "阿斯蒂芬的事发生"
                },
                new ViewDemeItem()
                {
                    Title = "标题5",
                    Text = "那条鱼奴役"
                },
                new ViewDemeItem()
                {
                    Title = "标题6",
                    Text = "丹甫股份"
                },
                new ViewDemeItem()
                {
                    Title = "标题7",
                    Text = "阿萨德撒"
                },
                new ViewDemeItem()
                {
                    Title = "标题8",
                    Text = "撒撒旦发射打算个vbedrfvdfkln"
                },
            };
        }

        /// <summary>
        /// Returns two entries, one for each sub-view switch, in a new list on every call.
        /// </summary>
        public List<Demo2ViewItemData> GetDemo2ViewItemList()
        {
            return new List<Demo2ViewItemData>()
            {
                new Demo2ViewItemData()
                {
                    // Bg is left empty for both entries.
                    Bg="",
                    Name="切换子界面1",
                },
                new Demo2ViewItemData()
                {
                    Bg="",
                    Name="切换子界面2",

                },
            };
        }

        /// <summary>
        /// The event name is written out as a literal; it has the same text as
        /// DemoEvent.Demo2RefreshText, and a listener matches on that string. The payload is a
        /// fixed prefix followed by the caller's text.
        /// </summary>
        public void SendRefreshText(string text)
        {
            simpleDispatch("Demo2RefreshText", "是我通知你改变数据" + text);
        }

        public void JumpDemo2()
        {
            // TextValue is assigned only after JumpModule returns, so any code that reads it
            // during the jump still sees the earlier value.
            ModuleControl.Instance.JumpModule(DemoModuleType.DemoPanel2);
            this.TextValue = "是我demo1打开了demo2，并通给你的界面初始化数据";
        }
    }
}
