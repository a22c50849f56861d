/*
 * Shows one quick-pay merchant in a scrolling list and opens a chat with that merchant when its
 * button is pressed. RefreshChildData receives the row's QuickPayList, loads the head icon sprite
 * by its number, turns on an icon for each known payment way and fills star images from the score
 * string. OnStart wires the button. OnBtnGoTo parses the merchant id from QuickPayData, so the
 * button relies on RefreshChildData having run first.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class QuickPayItem : ViewItem
    {


        public Image Headimg;
        public Button BtnGoTo;
        public Text name ;
        public Image[] stars;
        public Text starsNum;
        public Text evaluate;
        public GameObject alipay;
        public GameObject wechat;
        public GameObject antcredit;
        public GameObject bankcard;
        public GameObject creditcard;
        

        public QuickPayList QuickPayData;

        public override void OnReceived(bool isMine)
        {

        }

        protected override void OnInit()
        {


        }


        protected override void OnRemove()
        {


        }

        protected override void OnStart()
        {
            BtnGoTo.onClick.AddListener(OnBtnGoTo);
        }



        protected override void RefreshChildData(object data)
        {
            // The cast throws if data is not a QuickPayList; the field keeps the row for the
            // button handler.
            QuickPayData = (QuickPayList)data;
            Headimg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + QuickPayData.headIcon);
            name.text = QuickPayData.name;
            if (QuickPayData.pay_way != null)
            {
                for (int i = 0; i < QuickPayData.pay_way.Length; i++)
                {
                    if (QuickPayData.pay_way[i]== "alipay")
                    {
                        alipay.SetActive(true);
                        // The sibling index follows the position in pay_way, so
                        // ["wechat","alipay"] puts the wechat icon first and alipay second.
                        // Strings that match none of the five names are skipped.
                        alipay.transform.SetSiblingIndex(i);
                    }
                    if (QuickPayData.pay_way[i] == "wechat")
                    {
                        wechat.SetActive(true);
                        wechat.transform.SetSiblingIndex(i);
                    }
                    if (QuickPayData.pay_way[i] == "antcredit")
                    {
                        antcredit.SetActive(true);
                        antcredit.transform.SetSiblingIndex(i);
                    }
                    if (QuickPayData.pay_way[i] == "bankcard")
                    {
                        bankcard.SetActive(true);
                        bankcard.transform.SetSiblingIndex(i);
                    }
                    if (QuickPayData.pay_way[i] == "creditcard")
                    {
                        creditcard.SetActive(true);
                        creditcard.transform.SetSiblingIndex(i);
                    }
                }
            }
            int index = 0;
            // The score must parse as a float for the stars, while starsNum shows the raw string
            // unchanged.
            float starN =float.Parse((( QuickPayList )data).score);
            starsNum.text = (((QuickPayList)data).score);
            // The loop counts down from starN while it is above zero. For 3.5 it runs with i = 3.5, 2.5, 1.5 and
            // 0.5. It fills stars[3], [2], [1] and [0], then sets stars[3] to 0.5.
            for (float i = starN; i > 0; i--)
            {
                // Each step fills the star at the position its value rounds up to, counted from one.
                stars[Mathf.CeilToInt(i) - 1].fillAmount = 1;
                // For a whole score such as 3, the loop runs with 3, 2 and 1, fills stars[2], [1]
                // and [0], and never enters this partial branch.
                if ((i < 1) & (i!=0))
                {
                    stars[index].fillAmount = i;
                }
                index++;    
            }

        }



        private void OnBtnGoTo()
        {
            // The id string must parse as an int; the same value is stored on CzChatMananger and
            // passed to JumpToChatPanel.
            AlwaySingle<CzChatMananger>.Instance.Phrase_id = int.Parse(QuickPayData.id);
            AlwaySingle<CzChatMananger>.Instance.JumpToChatPanel(int.Parse(QuickPayData.id), false);
        }
    }
}
