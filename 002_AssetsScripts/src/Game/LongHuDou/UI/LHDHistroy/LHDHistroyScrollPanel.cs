/*
 * Renders the dragon-tiger result history as a strip of icons in a grid and mirrors it into
 * LHDHistroyManager. On room info, both stored lists are replaced with the full history. On each
 * settlement, the recent list is replaced and the round's result is appended to the full list.
 * Every refresh clears the grid and spawns one pooled icon per entry. The button opens the history
 * record panel and dispatches OpenHistroyPanel.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.Tools;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    public class LHDHistroyScrollPanel : NBasePanel
    {
        public GameObject HisScrGrid;
        public Button OpenHisBtn;
        public GameObject HisGridItem;//记录

        protected override void OnInit()
        {
            // The "RefreshZoushi" payload is read here as PBDragonResult and the
            // "RefreshHistroyData" payload as PBBankerRoomInfo.
            GameSingle<LHDManger>.Instance.addEventListener("RefreshZoushi", RefreshHistroyScroll);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshHistroyData", RefreshHistroy);
        }

        private void Update()
        {

        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            OpenHisBtn.onClick.AddListener(OpenHisWindow);
        }

        /// <summary>
        /// 刷新历史记录滚动框
        /// </summary>
        private void RefreshHistroy(EventX x)
        {
            PBBankerRoomInfo roomInfo = (PBBankerRoomInfo)x.mData;
            // A missing payload or history returns early, leaving the grid and the stored lists as
            // they were.
            if (roomInfo == null || roomInfo.result_history == null) return;
            //保存结果历史记录
            GameSingle<LHDHistroyManager>.Instance.HistroyNumList_20 = roomInfo.result_history.toList();
            GameSingle<LHDHistroyManager>.Instance.AllHistroyNumList = roomInfo.result_history.toList();
            for (int i = 0; i < HisScrGrid.transform.childCount; i++)
            {
                // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed
                // during this loop and GetChild(i) reaches every old child.
                Destroy(HisScrGrid.transform.GetChild(i).gameObject);
            }

            //生成新的
            for (int i = 0; i < roomInfo.result_history.Length; i++)
            {
                CreatHisItem(roomInfo.result_history[i]);
            }
        }

        public void OpenHisWindow()
        {
            GameSingle<LHDManger>.Instance.OpenPanel(LHDType.HistroyRecord);
            // IsOpen is set just before the check, so the OpenHistroyPanel dispatch always
            // follows.
            GameSingle<LHDHistroyManager>.Instance.IsOpen = true;

            if (GameSingle<LHDHistroyManager>.Instance.IsOpen)
            {
                GameSingle<LHDManger>.Instance.simpleDispatch("OpenHistroyPanel");
            }

        }

        private void RefreshHistroyScroll(EventX x)
        {
            PBDragonResult roomInfo = (PBDragonResult)x.mData;
            if (roomInfo == null) return;
            //保存结果历史记录
            GameSingle<LHDHistroyManager>.Instance.HistroyNumList_20 = roomInfo.calc_base.result_history.toList();
            // Only this round's result is appended, so the full list grows by one per settlement
            // while the recent list is replaced wholesale.
            GameSingle<LHDHistroyManager>.Instance.AllHistroyNumList.Add(roomInfo.result);

            for (int i = 0; i < HisScrGrid.transform.childCount; i++)
            {
                Destroy(HisScrGrid.transform.GetChild(i).gameObject);
            }


            for (int i = 0; i < roomInfo.calc_base.result_history.Length; i++)
            {
                CreatHisItem(roomInfo.calc_base.result_history[i]);
            }
        }

        public void CreatHisItem(int result)
        {
            // Takes a pooled icon parented to the grid. Results 1, 2 and 3 get the dragon, tie and
            // tiger sprites from the zhanji atlas; any other value leaves the sprite the pooled
            // object already had.
            var gameobj = GameSingle<GamePoolManager>.Instance.GetPool("Game/LHD/Prefabs/LHDImgItem", Vector3.zero, HisScrGrid.transform);
            switch (result)
            {
                case 1:
                    gameobj.GetComponent<Image>().sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", "dragon");
                    break;
                case 2:
                    gameobj.GetComponent<Image>().sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", "tie");
                    break;
                case 3:
                    gameobj.GetComponent<Image>().sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", "tiger");
                    break;
            }
        }
    }
}
