/*
 * Fills one clickable multiplier button of a betting panel from a MultipleItemData. When clicked,
 * it sends a bet packet and closes the owning XiaZhuPanel. RefreshChildData picks one of three
 * visuals from the multiple value and greys the item out when isXiaZhu is false. The click handler
 * reads the same stored data and chooses the packet command from state.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.MPQZNN;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.NNCommon
{
    /// <summary>
    /// The state field picks the command sent on click (0 sends XiaZhu, 1 sends QiangXiaZhu). The
    /// multiple field is the value sent, xiaZhuPanel is closed after sending, and isXiaZhu false
    /// disables the item.
    /// </summary>
    public class MultipleItemData
    {
        public int state;
        public int multiple;
        public XiaZhuPanel xiaZhuPanel;
        public bool isXiaZhu;
    }

    public class MultipleItem : ViewItem
    {        
        public Text multipleText;
        public Text beiText;
        public MultipleItemData itemData;
        public GameObject buQiangGo;
        public GameObject tuiZhuGo;
        public GameObject multipleGo;

        public override void OnReceived(bool isMine)
        {
            
        }

        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(base.gameObject).onClick += this.XiaZhu;
        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {            
           
        }

        protected override void RefreshChildData(object data)
        {
            itemData = (MultipleItemData)data;
            // Values from 1 to 20 show the number and 0 shows buQiangGo. Any other value, such as
            // 25 or a negative, hides multipleGo and shows tuiZhuGo.
            if (itemData.multiple != 0 && itemData.multiple <= 20)
            {
                multipleText.text = itemData.multiple.ToString();
            }
            else if (itemData.multiple == 0)
            {
                buQiangGo.SetActive(true);
                multipleGo.SetActive(false);
            }
            else
            {
                tuiZhuGo.SetActive(true);
                multipleGo.SetActive(false);
            }
            if (!itemData.isXiaZhu)
            {
                // With raycastTarget off, the image no longer catches pointer raycasts. The
                // gradient and outline are switched off on both texts so they match the greyed
                // image.
                base.gameObject.GetComponent<Image>().raycastTarget = false;
                base.gameObject.GetComponent<Image>().SetGrey(true);
                multipleText.GetComponent<UiCustomTextGradient>().enabled = false;
                multipleText.GetComponent<Outline>().enabled = false;
                beiText.GetComponent<UiCustomTextGradient>().enabled = false;
                beiText.GetComponent<Outline>().enabled = false;
            }            
        }

        /// <summary>
        /// This relies on RefreshChildData having set itemData before the first click. A state
        /// other than 0 or 1 sends nothing but still closes the panel.
        /// </summary>
        private void XiaZhu(GameObject button)
        {
            if (itemData.state == 0)
            {
                if (itemData.multiple != 0)
                {
                    Debug.Log("抢庄下注：X" + itemData.multiple.ToString());                    
                }
                else
                {
                    Debug.Log("不抢庄");
                    
                }
                // In state 0 a multiple of 0 is sent unchanged as the value, the case logged as
                // not bidding.
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt
                {
                    cmd = (ushort)PB302CMD.XiaZhu,
                    value = itemData.multiple
                }, false);
            }
            else if (itemData.state == 1)
            {
                Debug.Log("非抢庄下注：X" + itemData.multiple.ToString());

                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt
                {
                    cmd = (ushort)PB302CMD.QiangXiaZhu,
                    value = itemData.multiple
                }, false);
            }
            itemData.xiaZhuPanel.RemoveStaticPanel(null, 0);
        }       
    }
}
