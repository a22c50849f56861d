/*
 * A row of the second demo panel's scroll list, plus two popup windows that the rows open. Each
 * row gets a Demo2ViewItemData in RefreshChildData and shows its Name on its button. Clicking a
 * row's image first calls SendAllViewItem and then opens window 1 or window 2, depending on the
 * row's index. OnReceived paints the image green when isMine is true and white otherwise. The row
 * at index 0 also calls SendAllViewItem on init, so the color pass runs once before any click.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Demo.Mananger;
using Assets.Scripts.Module.Tool;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Demo.Ui
{
    /// <summary>
    /// Row data handed to RefreshChildData; only Name reaches the UI here, and Bg is not read in
    /// this code.
    /// </summary>
    public class Demo2ViewItemData
    {
        public string Bg;
        public string Name;
    }
    public class Demo2ViewItem : ViewItem
    {
        public Image ImageBg;
        public Text BtnText;
        private Demo2ViewItemData _data;
        public override void OnReceived(bool isMine)
        {
            // Every row receiving the broadcast repaints, so a white row can turn green again only
            // by a later broadcast with isMine true.
            ImageBg.color = isMine ? Color.green : Color.white;
        }
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(ImageBg.gameObject).onClick += OnBtnImage;
        }


        protected override void OnInit()
        {
            // Only the first row broadcasts on init, so the color pass runs once per list refresh
            // and not once per row.
            if (ViewItemIndex == 0)
            {
                SendAllViewItem();
            }
        }

        protected override void OnRemove()
        {
           
        }

        protected override void RefreshChildData(System.Object data)
        {
            // Direct cast: data of another type throws InvalidCastException, and null passes the
            // cast but makes _data.Name throw NullReferenceException.
            _data = (Demo2ViewItemData)data;
            BtnText.text = _data.Name;
        }

        private void OnBtnImage(GameObject go)
        {
            // The broadcast comes before the switch, so colors update even for rows that open
            // nothing.
            SendAllViewItem();
            // Index 0 opens window 1 and index 1 opens window 2; the third row (index 2) hits
            // default, so only the broadcast happens.
            switch (ViewItemIndex)
            {
                case 0:
                    AlwaySingle<ModuleControl>.Instance.JumpModule(DemoModuleType.DemoPanel2Window1);
                    break;
                case 1:
                    AlwaySingle<ModuleControl>.Instance.JumpModule(DemoModuleType.DemoPanel2Window2);
                    break;
                default:
                    break;
            }
        }
    }

    //用于测试运营活动点击按钮，弹出页面
    public class Demo2Window1: NBasePanel
    {
        public GameObject BtnMsg;
        public Text TextStrnig;
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnMsg).onClick += OnBtnMsg;
        }

        protected override void OnInit()
        {
            // All three mask flags are cleared in OnInit, before the text is set; what they
            // control lies in NBasePanel.
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsRemove = false;
            TextStrnig.text = "This is Demo2 window1";
        }

        protected override void OnRemove()
        {
           
        }

        private void OnBtnMsg(GameObject go)
        {
            UGUITool.ShowMessageLog(0, false);
        }
    }

    public class Demo2Window2 : NBasePanel
    {
        public GameObject BtnWindow;
        public Text TextStrnig;
        protected override void OnStart()
        {
            // The lambda opens a two-button message, and the single-button message only opens from
            // that message's callback, so the second popup depends on the first one's action.
            UGUIEventTriggerListener.Get(BtnWindow).onClick += (GameObject o) => {
                UGUITool.ShowDoubleMessage("这是内容,确定弹出确定弹窗",()=> {
                    UGUITool.ShowSingleMessage("提示一下而已");
                });
            };
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsRemove = false;
            TextStrnig.text = "按ASDFGH - 测试悬浮提示";
        }

        protected override void OnRemove()
        {
           
        }

    }
}
