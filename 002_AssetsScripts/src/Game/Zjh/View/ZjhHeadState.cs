/*
 * Shows at most one of five betting-action icons above a player's head. Awake hides all of them by
 * passing HeadState.Null.
 */
namespace Assets.Scripts.Game.Zjh.View
{
    using UnityEngine;

    public class ZjhHeadState : MonoBehaviour
    {
        public GameObject JiaZu;
        public GameObject QuanYa;
        public GameObject BiPai;
        public GameObject GenZu;
        public GameObject KanPai;

        private void Awake()
        {
            this.SetHeadState(HeadState.Null);
        }

        /// <summary>
        /// All five icons are hidden first, so a new state never leaves an old icon showing. States
        /// without a case, such as Null, QiPai, TaoTai or GenDaoDi, leave every icon hidden.
        /// </summary>
        public void SetHeadState(HeadState state)
        {
            this.JiaZu.gameObject.SetActive(false);
            this.QuanYa.gameObject.SetActive(false);
            this.BiPai.gameObject.SetActive(false);
            this.GenZu.gameObject.SetActive(false);
            this.KanPai.gameObject.SetActive(false);
            switch (state)
            {
                case HeadState.JiaZu:
                    this.JiaZu.gameObject.SetActive(true);
                    break;

                case HeadState.QuanYa:
                    this.QuanYa.gameObject.SetActive(true);
                    break;

                case HeadState.BiPai:
                    this.BiPai.gameObject.SetActive(true);
                    break;

                case HeadState.GenZu:
                    this.GenZu.gameObject.SetActive(true);
                    break;

                case HeadState.KanPai:
                    this.KanPai.gameObject.SetActive(true);
                    break;
            }
        }

        private void Start()
        {
        }
    }
}
