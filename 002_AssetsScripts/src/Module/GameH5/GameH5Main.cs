/*
 * Creates the H5 game panel when this component starts and loads into it the sub-game address and
 * item that GameH5Manager kept from its last successful login.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;
using Assets.Scripts.Core.UI;
using LitJson;
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Module.GameH5
{
    public class GameH5Main : MonoBehaviour
    {
        GameH5Panel gameH5Panel;

        void Start()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<GameH5Panel>(typeof (GameH5Panel), "Common/GameH5/Prefabs/GameH5Panel", null);
            this.gameH5Panel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<GameH5Panel>(typeof (GameH5Panel));
            // The values are read at Start, so the manager must already have stored them before
            // this component starts.
            this.gameH5Panel.ShowUrl(AlwaySingle<GameH5Manager>.Instance.lastSubGameUrl, AlwaySingle<GameH5Manager>.Instance.LastGameItem);
        }
    }
}
