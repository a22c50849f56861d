using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using UnityEngine;

namespace Assets.Scripts.Game.DZPK.UI
{
    /// <summary>
    /// Opened when the server takes the player off the table (34007); its button leaves the game.
    /// </summary>
    public class DZPKQuitGameByServer : NBasePanel
    {
        /// <summary>
        /// 确定按钮
        /// </summary>
        public GameObject SureButton;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(SureButton).onClick += OnSure;
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        private void OnSure(GameObject obj)
        {
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
        }
    }
}
