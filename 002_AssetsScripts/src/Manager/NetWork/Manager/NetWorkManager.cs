/*
 * Singleton that owns one Net socket, opens it to a center, login, lobby or room server, pumps it
 * each frame, sends packets through it and reconnects when it drops. StartNetwork builds a fresh
 * Net with CatchConnected and CatchDisConnected as callbacks. A successful connect dispatches a
 * NetWorkEvent and starts a heartbeat every 5 seconds. A drop disposes the Net and, unless
 * CloseSelf is set, runs the Reconnect coroutine, which waits 2 seconds and redials through
 * ConnectToServer according to socketType. The shared flags Connecting, CloseSelf and
 * nConnectCount coordinate these paths with Update's reachability checks.
 */
using Assets.Code.NetWork;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork.Event;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Assets.Scripts.Manager.NetWork.Manager
{
    public class NetWorkManager : AlwaySingle<NetWorkManager>
    {
        /// <summary>
        /// Android UnityPlayer class and its current activity, used to call the native "GetIP"
        /// method on the SDK path.
        /// </summary>
        private AndroidJavaClass jc;

        private AndroidJavaObject jo;

        /// <summary>
        /// Limit on automatic reconnect attempts, compared against nConnectCount.
        /// </summary>
        private const int LoginSeverCount = 5;

        private int MSG_SOCKET_KEY = 20171017;

        /// <summary>
        /// Set from AppConfig in Init and overwritten with each address passed to StartNetwork.
        /// RequestGameConnection redials whatever it holds.
        /// </summary>
        public string ServerUrl = "";

        /// <summary>
        /// Incremented by ConnectToServer before each dial. It is reset to 0 on a successful
        /// connect, on a reachability change and when the user chooses to retry.
        /// </summary>
        private int nConnectCount;

        //本地测试用
        public bool LocalTest;

        /// <summary>
        /// Port of the last StartNetwork call, reused by RequestGameConnection.
        /// </summary>
        public int PortInit;

        protected Net NetMain;

        protected int SocketTag { get; set; }

        /// <summary>
        /// Backing value for Timeout, which starts at 20.
        /// </summary>
        private static int s_timeout = 20;

        public static int Timeout
        {
            get { return s_timeout; }
            set
            {
                // Non-positive values are ignored, e.g. Timeout = 0 leaves the value at 20.
                if (value > 0) { s_timeout = value; }
            }
        }

        /// <summary>
        /// Chooses the event CatchConnected dispatches and the Request method ConnectToServer
        /// calls.
        /// </summary>
        public SocketType socketType;
        /// <summary>
        /// Copied into bReserve of each heartbeat head in HeartPacket.
        /// </summary>
        private int _socketKey;

        public bool isConnected;
        /// <summary>
        /// When true, CatchDisConnected does not reconnect and Update skips its reachability
        /// checks. StartNetwork clears it again.
        /// </summary>
        public bool CloseSelf;
        /// <summary>
        /// Set by StartNetwork and cleared by either connection callback. While it is true, a
        /// further StartNetwork returns early and Reconnect does nothing.
        /// </summary>
        public bool Connecting;
        /// <summary>
        /// Last seen reachability, compared each frame in Update to detect a network change.
        /// </summary>
        public NetworkReachability _networkReachability;
        /// <summary>
        /// Retry dialog, removed when a connection succeeds or when Reconnect starts.
        /// </summary>
        public NBasePanel _waitpanl;

        private bool isFirst = false;

        public string version;
        public string info;
        /// <summary>
        /// Replaces any existing Net with a fresh one so that only one socket object is alive. It
        /// also snapshots reachability so Update does not treat the first frame as a change.
        /// </summary>
        protected override void Init()
        {
            if (NetMain == null)
            {
                NetMain = new Net(SocketTag);
            }
            else
            {
                NetMain.dispose();
                NetMain = null;
                NetMain = new Net(SocketTag);
            }
            ServerUrl = AppConfig.ServerUrl;
            _networkReachability = Application.internetReachability;
        }

        /// <summary>
        /// Stamps _socketKey into the message head before sending it like any other packet.
        /// </summary>
        private void HeartPacket(foundation.EventX x)
        {
            var data = (NetMessageHead)x.mData;
            data.bReserve = _socketKey;
            SendPacket(data);
        }

        protected override void OnReset()
        {
        }

        //网络启动
        public void StartNetwork(string ip, int port, SocketType type)
        {
            // The waiting overlay is shown and CloseSelf is cleared before the Connecting check,
            // so both also happen on a call that is rejected as a duplicate.
            GameDebug.Log("StartNetwork ip=======" + ip);
            // An empty ip returns here, before any connection flag changes.
            if (string.IsNullOrEmpty(ip))
            {
                UGUITool.ShowSingleStaticMessage("ip为空，请重启游戏");
                return;
            }
            var ipStr = ip;
            var portStr= port.ToString();
            if (!isFirst)
            {
                isFirst = true;
            }
            UGUITool.ShowWaiting(7);
            CloseSelf = false;
            if (Connecting)
            {
                GameDebug.Log("正在连接网络。。。");
                return;
            }
            Connecting = true;
            isConnected = false;
            socketType = type;

            // With LocalTest, the flags are already set as if dialing, but no socket is opened.
            if (LocalTest)
            {
                return;
            }
            GameDebug.Log(string.Format("[NetWorkManager] startNetwork tag:{0} ip:{1} port:{2} isCdn:{3}", SocketTag, ip, port, AppConfig.IsCdn));
            // Each dial disposes the previous Net and starts from a new one.
            if (NetMain == null)
            {
                NetMain = new Net(SocketTag);
            }
            else
            {
                NetMain.dispose();
                NetMain = null;
                NetMain = new Net(SocketTag);
            }
            // Records the target so RequestGameConnection can redial the same address.
            ServerUrl = ip;
            PortInit = port;
            // UseNetSDK returns false, so the direct path is taken. The SDK path instead resolves
            // the address natively and continues in IPCallBack.
            if (UseNetSDK() == true)
            {
                GameDebug.Log("11111111111111");
                SdkInit(0, CommonManager.tt, "YOUR_NET_SDK_APP_KEY", Application.persistentDataPath + "/cachesqlite.db");
            }
            else
            {
                GameDebug.Log("2222222222");
                // The result arrives through CatchConnected or CatchDisConnected. StopCoroutine by
                // name cancels a pending Reconnect, which is always started by name.
                NetMain.startNetwork(ipStr, int.Parse(portStr),
                   CatchConnected, CatchDisConnected, tag: type);
                StopCoroutine("Reconnect");
            }
           
        }

        private bool UseNetSDK()
        {
            return false;
        }

        //初始化SDK
        IEnumerator SdkInits(int appid, int ChannelID, string appkey, string path)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                JsonData data = new JsonData();
                data["appid"] = appid;
                data["ChannelID"] = ChannelID;
                data["appkey"] = appkey;
                data["path"] = path;
                jo.Call("GetIP", data.ToJson());
                yield return 0;
            }
            yield return 0;
        }
        /// <summary>
        /// A stored role_vip above 2 swaps in appid 0 and the VIP key; for example, role_vip 3 uses
        /// appid 0. Only on Android is the JSON config passed to the activity's GetIP.
        /// </summary>
        public void SdkInit(int appid, int  ChannelID, string appkey, string path)
        {
            int xhmvip = UnityEngine.PlayerPrefs.GetInt("role_vip", 0);
            Debug.Log("==========获取vip：  " + xhmvip);
            if (xhmvip > 2)
            {
                appid = 0;
                appkey = "YOUR_NET_SDK_VIP_APP_KEY";
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                JsonData data = new JsonData();
                data["appid"] = appid;
                data["ChannelID"] = ChannelID;
                data["appkey"] = appkey;
                data["path"] = path;
                jo.Call("GetIP", data.ToJson());
            }
        }

        /// <summary>
        /// Expects "host:port", e.g. "host:3015" dials host on port 3015. Input of 2 characters or
        /// fewer is ignored, and Connecting stays as StartNetwork left it.
        /// </summary>
        public void IPCallBack(string ip)
        {
            Debug.Log("ip=" + ip + "=====================");
            string ips = "";
            string ports = "";
            if (ip.Length > 2)
            {

                // The pattern has no special characters, so this splits on every colon.
                string[] splitStrings = Regex.Split(ip, ":");
                foreach (string splitString in splitStrings)
                {
                    Debug.Log("--------Split: " + splitString);
                }
                if (splitStrings.Length >= 2)
                {
                    ips = splitStrings[0];
                    ports = splitStrings[1];
                }
                Debug.Log("--------SDK ip:" + ips + "端口" + ports);
                NetMain.startNetwork(ips, int.Parse(ports),
                  CatchConnected, CatchDisConnected, tag: socketType);
                StopCoroutine("Reconnect");
            }
        }

        //发送网络包
        public void SendPacket(CPacket packet, bool bEncrypt = false)
        {
            // Every command except 99 is logged. Command 101 is additionally logged as JSON.
            if (packet.cmd != 99)
            {
                GameDebug.Log($"SendPacket {ServerUrl} port:{PortInit} cmd:{packet.cmd}");
            }

            if (packet.cmd == 101)
            {
                var data = (PBDeviceLogin)packet;
                GameDebug.Log($"SendPacket {ServerUrl} port:{PortInit} deviceLogin {JsonMapper.ToJson(data)}");
            }
            // The packet is sent only while the Net reports connected. Otherwise it is dropped and
            // the heartbeat schedule is cancelled until the next CatchConnected restarts it.
            if (NetMain != null && NetMain.isConnected)
            {
                NetMain.send(packet, bEncrypt);
            }
            else
            {
                CancelInvoke("sendHeartbeatPackets");
               
                GameDebug.Log($"网络连接失败 NetMain:{NetMain}");
            }
        }

        protected override void Update()
        {
            if (NetMain == null)
            {
                return;
            }
            // The Net is pumped every frame, even while connecting or after a deliberate close.
            // Only the reachability checks below are skipped then.
            NetMain.update();
            if (CloseSelf || Connecting)
            {
                return;
            }
            // A switch to another reachable network disposes the old socket and resets the retry
            // count before reconnecting.
            if (_networkReachability != Application.internetReachability && Application.internetReachability != NetworkReachability.NotReachable)
            {
                _networkReachability = Application.internetReachability;
                CloseSelf = false;
                nConnectCount = 0;
                isConnected = false;
                if (NetMain != null)
                {
                    NetMain.dispose();
                    NetMain = null;
                }

                StartCoroutine("Reconnect");
                return;
            }
            // Setting CloseSelf makes Update return early afterwards, so this dialog is shown once
            // per loss. Retry resets the counter and runs Reconnect, and the other choice quits.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _networkReachability = Application.internetReachability;
                CloseSelf = true;
                nConnectCount = 0;
                isConnected = false;
                _waitpanl = UGUITool.ShowDoubleMessage("网络连接失败，是否尝试重新连接？", () =>
                {
                    nConnectCount = 0;
                    StartCoroutine("Reconnect");
                }, () =>
                {
                    Application.Quit();
                });
            }
        }

        private void CatchConnected()
        {
            // Callbacks from a Net whose _tag is 0xff are ignored.
            if (NetMain._tag == 0xff) return;
            Connecting = false;
            nConnectCount = 0;
            UGUITool.StopWaiting(0);
            if (socketType == SocketType.Center)
            {
                simpleDispatch(NetWorkEvent.ConcatenonSeverStait, true);
            }
            else if (socketType == SocketType.Login)
            {
                simpleDispatch(NetWorkEvent.MSeverStait, true);
            }
            else if (socketType == SocketType.Lobby)
            {
                simpleDispatch(NetWorkEvent.MSeverStait, true);
            }
            else if (socketType == SocketType.Room)
            {
                simpleDispatch(NetWorkEvent.MSeverStait, true);
            }
            if (_waitpanl != null)
            {
                _waitpanl.RemoveDestroyPanel();
            }
            // Cancelling first ensures that only one heartbeat schedule exists: first after 1
            // second, then every 5 seconds.
            CancelInvoke("sendHeartbeatPackets");
            InvokeRepeating("sendHeartbeatPackets", 1, 5);
        }

        /// <summary>
        /// When the socket is gone, SendPacket cancels this repeating call.
        /// </summary>
        void sendHeartbeatPackets()
        {
            SendPacket(new heart());
        }

        private void CatchDisConnected(List<string> errorMsgs)
        {
            if (NetMain._tag == 0xff)
            {
                return;
            }
            // The Net is dropped so the next dial builds a new one.
            if (NetMain != null)
            {
                NetMain.dispose();
                NetMain = null;
            }
            Connecting = false;
            UGUITool.StopWaiting(0);
            isConnected = false;
            if (CloseSelf)
            {
                Debug.Log("主动断开   不重连~~~~~");
                return;
            }

            Debug.Log("DisConnected tag: " + SocketTag);

            Debug.Log($"尝试第({nConnectCount + 1}/{LoginSeverCount})次连接服务器");
            // The count starts at 0 after a connect, and each retry raises it to between 1 and 5
            // before dialing. After the fifth failed retry, 5 < 5 is false and the prompt appears,
            // so there are five automatic retries.
            if (nConnectCount < LoginSeverCount)
            {
                StartCoroutine("Reconnect");
            }
            else
            {
                Debug.Log("重连次数达到上限");
                // CloseSelf stops further automatic retries and Update's checks until the user
                // answers.
                CloseSelf = true;
                _waitpanl = UGUITool.ShowDoubleMessage("网络连接失败，是否尝试重新连接？", () =>
                {
                    nConnectCount = 0;
                    StartCoroutine("Reconnect");
                }, () =>
                {
                    Application.Quit();
                });
            }
        }

        private IEnumerator Reconnect()
        {
            if (_waitpanl != null)
            {
                _waitpanl.RemoveDestroyPanel();
            }
            else
            {
                UnityEngine.Debug.Log("_waitpanl 为空");
            }

            // If a dial is already in progress, the coroutine yields once and ends without
            // dialing.
            if (Connecting)
            {
                yield return null;
            }
            else
            {
                if (nConnectCount < LoginSeverCount)
                {
                    if (socketType == SocketType.Room)
                    {
                        // For Room sockets, the overlay is shown only when the last selected
                        // game's id is 23.
                        if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame?.id == 23)
                        {
                            UGUITool.ShowWaiting(4,0,true);
                        }
                    }
                    else
                    {
                        UGUITool.ShowWaiting(4,0,false);
                    }
                }

                // Kept true during the 2-second wait, so Update and the disconnect path start no
                // competing reconnect. StartNetwork clears it.
                CloseSelf = true;
                yield return new WaitForSeconds(2);
                ConnectToServer();
            }
        }

        private void ConnectToServer()
        {
            // The Net is recreated here only if one exists; StartNetwork replaces it again anyway.
            if (NetMain != null)
            {
                NetMain.dispose();
                NetMain = null;
                NetMain = new Net(SocketTag);
            }
            nConnectCount++;
            // Center dials AppConfig.Port, Login and Lobby dial AppConfig.PortInit, and Room
            // redials the last ServerUrl and PortInit.
            if (socketType == SocketType.Login)
            {
                RequestConnection();
            }
            else if (socketType == SocketType.Lobby)
            {
                RequestHallConnection();
            }
            else if (socketType == SocketType.Room)
            {
                RequestGameConnection();
            }
            else if (socketType == SocketType.Center)
            {
                RequestCenterConnection();
            }
        }

        public void RequestCenterConnection()
        {
            GameDebug.LogYellow("[note] RequestCenterConnection 中心服务器连接 ServerUrl:" + AppConfig.ServerUrl + " PortInit:" + AppConfig.Port.ToString());
            StartNetwork(AppConfig.ServerUrl, AppConfig.Port, SocketType.Center);
        }

        //发送请求登陆信息
        public void RequestConnection()
        {
            // Login reconnects always return to the configured address, not the last dialed one.
            GameDebug.LogYellow("[note] RequestConnection 登录服务器连接 ServerUrl：" + AppConfig.ServerUrl + " PortInit:" + AppConfig.PortInit.ToString());
            StartNetwork(AppConfig.ServerUrl, AppConfig.PortInit, SocketType.Login);
        }

        //发送请求大厅服务器IP和端口
        public void RequestHallConnection()
        {
            // Lobby uses the same address and port as login; only socketType differs.
            StartNetwork(AppConfig.ServerUrl, AppConfig.PortInit,
               SocketType.Lobby);
            Debug.Log("大厅服务器连接 ServerUrl：" + AppConfig.ServerUrl + " PortInit:" + AppConfig.PortInit.ToString());
            Debug.Log("[note] 大厅服务器连接 ServerUrl：" + AppConfig.ServerUrl + " PortInit:" + AppConfig.PortInit.ToString());
        }
        /// <summary>
        /// Maps 14 fixed ports to indexes 1 to 14, e.g. 8081 gives 3. Any other port gives 0.
        /// </summary>
        private int GetSDKServerIPAndPort(int prot)
        {
            int count = 0;
            switch (prot)
            {
                case 3015:
                    count = 1;
                    break;
                case 13025:
                    count = 2;
                    break;
                case 8081:
                    count = 3;
                    break;
                case 1000:
                    count = 4;
                    break;
                case 1001:
                    count = 5;
                    break;
                case 1002:
                    count = 6;
                    break;
                case 1003:
                    count = 7;
                    break;
                case 1004:
                    count = 8;
                    break;
                case 1005:
                    count = 9;
                    break;
                case 1006:
                    count = 10;
                    break;
                case 1007:
                    count = 11;
                    break;
                case 1008:
                    count = 12;
                    break;
                case 1009:
                    count = 13;
                    break;
                case 1010:
                    count = 14;
                    break;
            }
            return count;
        }

        //发送请求游戏服务器IP和端口
        public void RequestGameConnection()
        {
            // Uses the public ServerUrl and PortInit fields, which each StartNetwork overwrites.
            // Set them to the room server before calling.
            StartNetwork(ServerUrl, PortInit,
                SocketType.Room);
            Debug.Log("游戏服务器连接 ServerUrl：" + ServerUrl + " PortInit:" + PortInit.ToString());
        }

        protected override void OnDestroy()
        {
            NetDispose();
        }

        public void NetDispose()
        {
            // Set before disposing, so neither CatchDisConnected nor Update schedules a reconnect.
            // The next heartbeat finds NetMain null and cancels itself.
            CloseSelf = true;
            isConnected = false;
            if (NetMain != null)
            {
                NetMain.dispose();
                NetMain = null;
            }
        }
    }
}
