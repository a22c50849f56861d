/*
 * Binds one player's entry in a record: nickname text, a signed and coloured score, and a head
 * image loaded by user id. Setting userScore parses the string as an int and, by its sign, picks
 * one of two colour sets for the Outline and UiCustomTextGradient components on the score text.
 * Setting imgURlID hands the id and the head Image to CCWebImage for loading; reading it always
 * gives 0.
 */
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    public  class playInfoSet : MonoBehaviour
    {
        public Text nickname; //昵称
        public Text score;//得分
        public  Image _headImage;//头像
        private  int iUserID;//Memu中的iUserID
        private  bool IsLaoding; //判断是否在加载头像
        /// <summary>
        /// 玩家信息板 昵称
        /// </summary>
        public string usertName
        {
            get { return nickname.text; }
            set { this.nickname.text = value; }
        }
        /// <summary>
        /// 玩家信息板 得分
        /// </summary>
        public string userScore
        {
            get { return score.text; }
            // The value is not stored as given; SetColor prefixes a sign and restyles the text.
            set { this.SetColor(value); }
        }


        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Num must parse as an int, or int.Parse throws, and the score object needs both
        /// UiCustomTextGradient and Outline. Examples: "-5" becomes "-  5" with the first colour
        /// set; "0" and "7" become "+  0" and "+  7" with the second.
        /// </summary>
        private void SetColor(string Num)
        {
            if (score == null)
            {
                return;
            }
            int num = int.Parse(Num);
            var outline = score.gameObject.GetComponent<UiCustomTextGradient>();
            var highLight = score.gameObject.GetComponent<Outline>();
            if (num < 0)
            {
                // The number is negated so only its magnitude follows the written minus sign.
                score.text = "-  " + -num;
                highLight.effectColor = new Color32(21, 46, 120, 255);
                outline.TopColor = new Color32(13, 113, 211, 255);
                outline.BottomColor = new Color32(88, 210, 255, 255);
            }
            else
            {
                score.text = "+  " + Num;
                highLight.effectColor = new Color32(143, 58, 17, 255);
                outline.TopColor = new Color32(248, 199, 2, 255);
                outline.BottomColor = new Color32(255, 249, 87, 255);
            }

        }
        public  void ClearUserId()
        {
            iUserID = 0;
        }

        /// <summary>
        ///  获取角色的头像
        /// </summary>
        public  int imgURlID
        {
            get { return 0; }
            // The getter gives no stored id back; the setter only starts the load into _headImage.
            set => CCWebImage.Instance.LoadSpriteByUserId(value, _headImage);
        }


    }
}
