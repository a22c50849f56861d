/*
 * Scene entry that keeps the screen awake and registers the player, online and settings panel
 * prefabs with NuiManager. It then creates the game root under "RootPanel", asks the game manager
 * to send game info and starts the looping music.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.QHB.UI;
using Assets.Scripts.Manager.Audio;
using UnityEngine;

namespace Assets.Scripts.Game.QHB.Manager
{
    public class QHBGameMain : MonoBehaviour
    {
        #region 初始化游戏

        void Start()
        {

            Init();
        }

        void Init()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            NuiManager.Instance.RegisterPanel<QHBPlayerPanel>(typeof(QHBPlayerPanel), "Game/QHB/Prefabs/QHBPlayerPanel");
            NuiManager.Instance.RegisterPanel<OnlinePanel>(typeof(OnlinePanel), "Game/QHB/Prefabs/OnlinePanel");
            NuiManager.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");

            var qhbObject = GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/QHBGameRoot"));
            // Instantiate adds a "(Clone)" suffix; renaming lets GameRootTransform find the root
            // by its exact name.
            qhbObject.name = "QHBGameRoot";
            qhbObject.transform.SetParent(GameObject.Find("RootPanel").transform);
            qhbObject.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            qhbObject.transform.localPosition = Vector3.zero;
            qhbObject.transform.localScale = Vector3.one;
            QHBGameManager.Instance.SendGameInfo();
            AudioManager.Instance.PlayMusicLoop(AudioEnum.QHB);
        }
        #endregion
    }
}
