/*
 * Builds the CSD scene when its MonoBehaviour wakes. It registers three panel types with their
 * prefab paths and instantiates the game root prefab under the scene's RootPanel. It then adds the
 * player panel as a static scene panel and asks the server for game info through CSDGameManager.
 * Start later keeps the screen from sleeping.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.CSD.Event;
using Assets.Scripts.Game.CSD.UI;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.CSD;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Game.CSD.Manager
{
    public class CSDGameMain:MonoBehaviour
    {
        private void Awake()
        {
            Init();
        }
        void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>(typeof(Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<CSDPlayerPanel>(typeof(CSDPlayerPanel), "Game/CSD/Prefabs/CSDPlayerPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<Assets.Scripts.Module.EldatoChongZhi.Ui.ChongZhiPanel>(typeof(Assets.Scripts.Module.EldatoChongZhi.Ui.ChongZhiPanel), "Common/Module/ChongZhi/ChongZhiPanel", null);
            // Instantiate makes the scene copy of the loaded prefab, and renaming drops Unity's
            // "(Clone)" suffix.
            GameObject GameRoot = GameObject.Instantiate(ResourceManager.LoadABGameObject(CSDConstant.CSDGameRoot));
            GameRoot.name = "CSDGameRoot";
            // GameObject.Find needs an active object named RootPanel; if none exists, .transform
            // throws a null reference.
            GameRoot.transform.SetParent(GameObject.Find("RootPanel").transform);

            // SetParent keeps world placement by default, so the local position and scale are
            // reset to seat the root at the parent's origin at unit scale.
            GameRoot.transform.localPosition = Vector3.zero;
            GameRoot.transform.localScale = Vector3.one;
            // With stretched anchors, a zero sizeDelta makes the root exactly the size of its
            // parent.
            GameRoot.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);

            // This works because CSDPlayerPanel was registered above; the panel goes in the bottom
            // group at scene level.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<CSDPlayerPanel>(typeof(CSDPlayerPanel), 0, PanelEnum.Level_Scene, PanelGroup.Level_bottom);
            // Sent last, once the root and the player panel exist.
            GameSingle<CSDGameManager>.Instance.SendGameInfo();
        }

        void Start()
        {
            Screen.sleepTimeout = -1;
        }
    }
}
