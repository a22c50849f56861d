/*
 * Singleton that owns the main Net connection object: Init creates it once, tagged with SocketTag,
 * which stays 0 unless assigned before Init runs, and later Init calls keep the existing instance.
 */
using Assets.Code.NetWork;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Manager.NetWork.Manager
{
    public class GameNetWorkManager : AlwaySingle<GameNetWorkManager>
    {
        private int socketTag;

        protected Net NetMain; //net

        private bool CloseSelf;
        private bool ForceCut;

        protected int SocketTag
        {
            get { return socketTag; }
            set { socketTag = value; }
        }

        protected override void Init()
        {
            if (NetMain == null) NetMain = new Net(SocketTag);
        }

        protected override void OnReset()
        {
        }

        public void StartNetwork(string ip, int port)
        {
            
        }
    }
}
