/*
 * Record panel that shows the last six round results. On start it takes the history array from the
 * banker room info, or failing that from the Niu100 result info. It trims or pads that array to
 * six values and hands one value to each record item, and the close button removes the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace Assets.Scripts.Game.BRNN.Ui
{
    public class BRNNRecordPanel : Core.UI.NBasePanel
    {
        public BRNNRecordItem[] BRNNRecordItem;
        public GameObject BtnX;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            if (GameSingle<GameUIManager>.Instance.PBBankerRoomInfo_ != null)
            {
                RefreshPBBankerRoomInfo(GameSingle<GameUIManager>.Instance.PBBankerRoomInfo_.result_history);
            }
            else if (GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_ != null)
            {
                RefreshPBBankerRoomInfo(GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base.result_history);
            }
        }
        protected override void OnInit()
        {

        }
        protected override void OnRemove()
        {
        }
        void RefreshPBBankerRoomInfo(int[] list)
        {
            // The loop indexes a six-entry array by item position, so the panel expects at most
            // six record items.
            int[] sendData = GetTwentyData(list);
            for (int i = 0; i < BRNNRecordItem.Length; i++)
            {
                BRNNRecordItem[i].RefreshChildData(sendData[i]);
            }
        }
        /// <summary>
        /// Keeps the newest six entries in order: ten entries give indices 4 to 9. Three entries
        /// give those three followed by three -1 values, which hide the matching items.
        /// </summary>
        int[] GetTwentyData(int[] _data)
        {
            int[] result = new int[6];
            if (_data.Length < 6)
            {
                for (int i = 0; i < _data.Length; i++)
                {
                    result[i] = _data[i];
                }
                for (int i = _data.Length; i < 6; i++)
                {
                    result[i] = -1;
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    result[i] = _data[_data.Length - 6 + i];
                }
            }
            return result;
        }
        void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }


    }
}
