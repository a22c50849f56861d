/*
 * Scene entry point: on Start it registers the map, logic and audio managers, opens the main
 * TGPanel, and keeps the screen from sleeping while the game runs.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Game.TGPD.View;
using UnityEngine;

namespace Assets.Scripts.Game.TGPD
{
  public class TgpdMain : MonoBehaviour
  {
    private void Start()
    {
      GameSingle<TGMapMananger>.Instance.Register();
      GameSingle<TGLogicMananger>.Instance.Register();
      GameSingle<TGAudioMananger>.Instance.Register();
      AlwaySingle<NuiManager>.Instance.AddStaticPanel<TGPanel>(typeof (TGPanel), 0, 0, 0, null);
      Screen.sleepTimeout = -1;
    }
  }
}
