/*
 * One row of the match history list. RefreshChildData keeps the MSG_GP_GetTotalRecordSheetRes,
 * sets the game-kind icon, fills up to four player slots, writes the fee label with a color scheme
 * chosen by its sign, and shows or hides the Mater panel from isMater. The detail button plays a
 * click and passes the stored record to ZhanJiManager to open the detail view.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.ZhanJi.Ui;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Module.Common.Ui.Tool;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    public class ZhanJiItem : Assets.Scripts.Module.Common.Ui.BaseScrollView.ViewItem
    {


        public MSG_GP_GetTotalRecordSheetRes _GetTotalRecordSheetRes;

        public GridLayoutGroup PlayPanel;

        public playInfoSet[] playerS;



        public Button DetailButton;

        public Image gameIcon;

        public Image gameResultsIcon;

        /// <summary>
        /// 选手状态面板
        /// </summary>
        public GameObject Mater;
        /// <summary>
        /// 参赛记录文本
        /// </summary>
        public Text ChaShui;

        public override void OnReceived(bool isMine)
        {
            
        }



        protected override void OnStart()
        {
            // OnGoDetail reads the record saved by the latest RefreshChildData call.
            DetailButton.onClick.AddListener(OnGoDetail);
        }




        protected override void OnInit()
        {

        }


        protected override void OnRemove()
        {

        }


        protected override void RefreshChildData(object data)
        {
            _GetTotalRecordSheetRes = (MSG_GP_GetTotalRecordSheetRes)data;
            // The grid is hidden while the slots change and re-enabled afterwards, which makes
            // Unity's layout group rebuild around the slots left active.
            PlayPanel.gameObject.SetActive(false);
            SetGameIcon(_GetTotalRecordSheetRes.PlayKind);
            // Exactly four seats are read, so playerS and the iUserID, szNickName and iScore
            // arrays need at least four entries. A user ID of 0 means an empty seat and hides that
            // slot.
            for (int i = 0; i < 4; i++)
            {
                if (_GetTotalRecordSheetRes.iUserID[i] == 0)
                {
                    playerS[i].gameObject.SetActive(false);
                }
                else
                {
                    playerS[i].gameObject.SetActive(true);
                    playerS[i].usertName = _GetTotalRecordSheetRes.szNickName[i];
                    playerS[i].userScore = _GetTotalRecordSheetRes.iScore[i].ToString();
                    playerS[i].imgURlID = _GetTotalRecordSheetRes.iUserID[i];
                }
            }



            //---------历史记录布局
            int iFee = _GetTotalRecordSheetRes.iFee;
            // Both components must sit on the ChaShui object, since their colors are set below
            // without a null check.
            UiCustomTextGradient UiCustomTextGradientText = ChaShui.gameObject.GetComponent<UiCustomTextGradient>();
            Outline Outline = ChaShui.gameObject.GetComponent<Outline>();

            // Negative fees get one outline and gradient set, and zero or positive fees get the
            // other. The number itself is written unchanged, so -20 shows as -20, and 0 takes the
            // second set.
            if (iFee < 0)
            {
                ChaShui.text = iFee.ToString();
                //描边颜色
                Outline.effectColor = new Color32(21, 46, 120, 255);

                // 顶部颜色
                UiCustomTextGradientText.TopColor = new Color32(13, 113, 211, 255);

                // 底部颜色
                UiCustomTextGradientText.BottomColor = new Color32(88, 210, 255, 255);


            }
            else
            {
                ChaShui.text = iFee.ToString();
                //描边颜色
                Outline.effectColor = new Color32(143, 58, 17, 255);

                // 顶部颜色
                UiCustomTextGradientText.TopColor = new Color32(248, 199, 2, 255);

                // 底部颜色
                UiCustomTextGradientText.BottomColor = new Color32(255, 249, 87, 255);
            }



            PlayPanel.gameObject.SetActive(true);

            // The Mater panel follows the record's isMater flag on every refresh, so each refresh
            // replaces the earlier record's state.
            Mater.SetActive(((MSG_GP_GetTotalRecordSheetRes)data).isMater);
        }

        //设置赢得的胜利图标
        private void setWinIcon(bool isWin)
        {
            string GameResultIconPath = "";
            if (isWin)
            {
                GameResultIconPath = "Image/Hall/win";

            }
            else
            {
                GameResultIconPath = "Image/Hall/lose";

            }
            if (gameResultsIcon != null)
            {
                gameResultsIcon.sprite = ResourceManager.LoadABSprite(GameResultIconPath);
            }
        }

        //设置游戏类型图标
        private void SetGameIcon(int _PlayKind)
        {
            string GameIconPath = "";
            if (_PlayKind == 1)
            {
                GameIconPath = "Image/ZhanJi/naiyou";
            }
            else if (_PlayKind == 2)
            {
                GameIconPath = "Image/ZhanJi/xiazi";
            }
            else if (_PlayKind == 3)
            {
                GameIconPath = "Image/ZhanJi/dantiao";
            }
            else if (_PlayKind == 9)
            {
                GameIconPath = "Image/ZhanJi/songzi";
            }
            else
            {
                GameIconPath = "Image/ZhanJi/dantiao";
            }

            gameIcon.sprite = ResourceManager.LoadABSprite(GameIconPath);
        }


        /// <summary>
        /// 跳转战绩详情
        /// </summary>
        private void OnGoDetail()
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<ZhanJiManager>.Instance.GoToZhanJiDetialPanel(_GetTotalRecordSheetRes);
        }
    }
}
