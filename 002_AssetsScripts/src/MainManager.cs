/*
 * Singleton that opens one Net connection to the configured server address and port during Init,
 * pumps it each frame and disposes it on destroy. It also listens for the connect-success message
 * and logs its bLessVer field. The LocalTest flag is set by a disconnect and cleared by a connect,
 * and while it is set, StartNetwork does nothing.
 */
using System.Collections.Generic;
using Assets.Code.NetWork;
using Assets.Scripts;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using foundation;
using UnityEngine;

public class MainManager : AlwaySingle<MainManager>
{
    string Ip = AppConfig.ServerUrl;
    int PortInit = AppConfig.PortInit;
    protected int SocketTag { get; set; }
    protected Net NetMain;
    public bool LocalTest = false;


    protected override void Init()
    {
        // The connection must exist before StartNetwork, which uses it.
        this.NetMain = new Net(SocketTag);
        StartNetwork(Ip, PortInit);
        AlwaySingle<EventManager>.Instance.AddVoEventListener<MSG_S_ConnectSuccess>(sdadsa, 0);
    }
    void sdadsa(EventX x)
    {
        // mData is cast directly, so the event for this message must carry that type.
        MSG_S_ConnectSuccess x1 = (MSG_S_ConnectSuccess)x.mData;
        Debug.LogWarning("---------------" + x1.bLessVer);
    }
    protected override void OnReset()
    {
    }
    public void StartNetwork(string ip, int port)
    {
        // Once a disconnect sets this flag, later calls return without connecting.
        if (LocalTest==true) return;
        Debug.Log("startNetwork tag: " + SocketTag + " ip: " + ip + ":" + port);
        NetMain.startNetwork(ip, port, CatchConnected, CatchDisConnected, SocketType.None);
    }
    public void SendPacket(CPacket packet, bool bEncrypt = false)
    {
        NetMain.send(packet, bEncrypt);
    }
    protected override void Update()
    {
        if (NetMain == null) return;
        NetMain.update();
    }
    private void CatchConnected()
    {

        Debug.Log("Connected tag: " + SocketTag);
        LocalTest = false;
    }
    private void CatchDisConnected(List<string> errorMsgs)
    {
        Debug.Log("DisConnected tag: " + SocketTag);
        LocalTest = true;
    }
    protected override void OnDestroy()
    {
        NetDispose();
    }

    public void NetDispose()
    {
        if (NetMain != null)
        {
            NetMain.dispose();

        }
    }

}
