/*
 * Builds the rules screen. Each RuleItem row shows one entry's Text, and a click hands that entry
 * to RuleMananger.SetRulePanelString and then calls SendAllViewItem. RulePanel subscribes to
 * "RefreshRule" in OnStart, fills its scroll view from the manager's list in OnInit, and
 * unsubscribes in OnRemove. On each event it shows the one rule body that matches the entry's Type
 * and sizes the scroll Content to fit that body.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Rule.Manager;
using UnityEngine;
using UnityEngine.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Tool;
using DG.Tweening;
using Assets.Scripts.Module.Common.Ui.Tween;
using foundation;

namespace Assets.Scripts.Module.Rule.Ui
{
    /// <summary>
    /// One rule entry: Type selects the rule body in RulePanel.RefreshRule, and InitOpen sets the
    /// row's starting highlight.
    /// </summary>
    public class RuleItemData
    {
        public bool InitOpen;

        public int Type;

        public string Text;

        public string TextString;
    }

    public class RuleItem : ViewItem
    {
        public GameObject MySelectGameObject;

        public Button BtnSelect;

        public Text SelectText;

        public CommonColorTxt _CommonColorTxt;

        RuleItemData _ruleItemDataData;

        /// <summary>
        /// Shows the selection marker only on the chosen row and switches the text colour pair
        /// between the selected and unselected styles.
        /// </summary>
        public override void OnReceived(bool isMine)
        {
            MySelectGameObject.SetActive(isMine);
            if (isMine)
            {
                _CommonColorTxt.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C7f3c14, true);

            }
            else
            {
                _CommonColorTxt.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C096558, true);
            }
        }

        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
            BtnSelect.onClick.AddListener(OnBtnSelect);
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            // Data must be a RuleItemData; another type throws InvalidCastException, and null
            // throws at the Text read. Only the highlight comes from InitOpen here; no event is
            // sent, so the rule body changes only on a click.
            _ruleItemDataData = (RuleItemData)data;
            SelectText.text = _ruleItemDataData.Text;
            OnReceived(_ruleItemDataData.InitOpen);
        }

        void OnBtnSelect()
        {
            AlwaySingle<RuleMananger>.Instance.SetRulePanelString(_ruleItemDataData);
            SendAllViewItem();
        }

    }

    public class RulePanel : NBasePanel
    {
        public BaseScrollView RuleScrollView;

        public RectTransform Content;

        public GameObject BtnX;

        public GameObject RuleYJLY;

        public GameObject RuleCXZ;

        public GameObject RuleJQDT;

        public GameObject RuleSZ;

        protected override void OnStart()
        {
            AlwaySingle<RuleMananger>.Instance.addEventListener("RefreshRule", RefreshRule);
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown);
            RuleScrollView.RefreshPrefabs(AlwaySingle<RuleMananger>.Instance.GetRuleItemDataDataList(),false);
        }

        protected override void OnRemove()
        {
            AlwaySingle<RuleMananger>.Instance.removeEventListener("RefreshRule", RefreshRule);
        }

        void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }

        
        /// <summary>
        /// Exactly one body is active for Type 0 to 3. Any other Type hides all four, but the
        /// default branch still sizes Content by RuleYJLY.
        /// </summary>
        void RefreshRule(EventX obj)
        {
            RuleItemData mWomenData = (RuleItemData)obj.mData;
            RuleYJLY.gameObject.SetActive(mWomenData.Type == 0);
            RuleCXZ.gameObject.SetActive(mWomenData.Type == 1);
            RuleJQDT.gameObject.SetActive(mWomenData.Type == 2);
            RuleSZ.gameObject.SetActive(mWomenData.Type == 3);
            RectTransform ruleRect = null;
            switch (mWomenData.Type)
            {
                case 0:
                    ruleRect = RuleYJLY.GetComponent<RectTransform>();
                    break;
                case 1:
                    ruleRect = RuleCXZ.GetComponent<RectTransform>();
                    break;
                case 2:
                    ruleRect = RuleJQDT.GetComponent<RectTransform>();
                    break;
                case 3:
                    ruleRect = RuleSZ.GetComponent<RectTransform>();
                    break;
                default:
                    ruleRect = RuleYJLY.GetComponent<RectTransform>();
                    break;
            }
            // Keeps Content's width and sets its height to the visible body's height plus 50. For
            // example, a body 800 tall gives Content a height of 850, so the scroll range covers
            // that body.
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, ruleRect.sizeDelta.y + 50);
        }
    }
}
