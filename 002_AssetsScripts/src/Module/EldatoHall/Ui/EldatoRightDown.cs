/*
 * Bottom-right button bar of the hall screen. Start attaches a click handler to each of the five
 * inspector-assigned objects. Three handlers open static panels through NuiManager. The recharge
 * handler hands off to the shared EldatoHallManager, and the customer-service handler calls
 * HelpUtils.OpenChatUrl.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoPaiHang.Ui;
using Assets.Scripts.Module.EldatoYinHang.Ui;
using UnityEngine;
using XLua;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.EldatoYueHuan.Ui;
using Assets.Loader.Scripts.UI;

namespace Assets.Scripts.Module.EldatoHall.Ui
{
    [Hotfix(HotfixFlag.Stateless)]
    public class EldatoRightDown : MonoBehaviour
    {
        /// <summary>
        /// Start registers a click handler on each of these five objects, so all of them must be
        /// assigned in the inspector before the component starts.
        /// </summary>
        public GameObject Rank;
        public GameObject YueHuan;
        public GameObject BaoXianXiang;
        public GameObject ChongZhi;
        public GameObject KeFu;

        // Use this for initialization
        void Start()
        {
            UGUIEventTriggerListener.Get(Rank).onClick += OnRank;
            UGUIEventTriggerListener.Get(BaoXianXiang).onClick += OnBaoXianXiang;
            UGUIEventTriggerListener.Get(YueHuan).onClick += OnYueHuan;
            UGUIEventTriggerListener.Get(ChongZhi).onClick += OnChongZhi;
            UGUIEventTriggerListener.Get(KeFu).onClick += OnKeFu;
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnRank(GameObject obj)
        {
            NuiManager.Instance.AddStaticPanel<EldatoPaiHangPanel>(typeof(EldatoPaiHangPanel), 0, 0, 0);
        }

        void OnBaoXianXiang(GameObject obj)
        {
            // This opens the same bank panel as the bank button in EldatoTopRight.
            NuiManager.Instance.AddStaticPanel<YinHangPanel>(typeof(YinHangPanel), 0, 0, 0);
        }

        void OnYueHuan(GameObject obj)
        {
            NuiManager.Instance.AddStaticPanel<YueHuanPanel>(typeof(YueHuanPanel), 0, 0, 0);
        }

        void OnChongZhi(GameObject obj)
        {
            // Recharge goes through the hall manager, unlike the top-right add-money button, which
            // picks between two recharge panels itself.
            AlwaySingle<EldatoHallManager>.Instance.GotoChongZhi();
        }


        void OnKeFu(GameObject obj)
        {
            HelpUtils.OpenChatUrl();
        }
    }

}
