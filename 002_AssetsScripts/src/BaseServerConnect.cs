/*
 * Base for a per-type singleton that owns one Net connection, pumps it every frame from Update
 * and, while connected, runs heartbeat and lag timers. A derived class supplies the socket tag,
 * the connect and disconnect callbacks and RestartNetwork, which opens the connection again. When
 * the lag wait expires, StartReconnect disposes the connection and calls RestartNetwork. Each
 * later disconnect then goes through ContinueReconnect, which schedules another attempt or, once
 * the count runs out, calls OnReconnectFail instead of OnDisConnected.
 */
using System.Collections.Generic;
using Assets.Code.NetWork;
using Assets.Scripts;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using foundation;
using UnityEngine;

public abstract class BaseServerConnect<T> : AlwaySingle<T> where T : BaseServerConnect<T>
{
    protected Net _net;
    /// <summary>
    /// A value of -1 means this timer is stopped; both timers advance only while their value is at
    /// or above zero, compared with a small tolerance.
    /// </summary>
    private float _resendHeartbeatDelay  = -1;
    private float _waitCheckTime         = -1;
    protected bool _needCheckTime;
    private float _hadLagCheckTime;
    private int _lag;
    /// <summary>
    /// Attempt budget set for the current reconnect cycle; above zero means a cycle is running.
    /// </summary>
    private int _reconnectNum;
    /// <summary>
    /// Attempts left in the current cycle, counted down by ContinueReconnect.
    /// </summary>
    private int _currReconnectNum;

    protected abstract int SocketTag { get; }

    protected abstract void OnConnected();
    protected abstract void OnDisConnected(List<string> errorMsgs);
    /// <summary>
    /// 重连所有次数异常时调用
    /// </summary>
    protected abstract void OnReconnectFail();
    /// <summary>
    /// 重启网络
    /// </summary>
    protected abstract void RestartNetwork();

    /// <summary>
    /// 心跳超时
    /// <remarks>单位：秒</remarks>
    /// </summary>
    protected virtual float HeartbeatTimeout { get { return 6; } }
    /// <summary>
    /// 延迟检查超时（秒）
    /// </summary>
    protected virtual float LagCheckTimeOut { get { return 6; } }
    /// <summary>
    /// 自身检查延迟时间（秒）
    /// </summary>
    protected virtual float MyLagCheckTime { get { return 6; } }
    public int lag { get { return _lag; } }

    /// <summary>
    /// Writing this resets the budget and the remaining count together.
    /// </summary>
    private int ReconnectNum
    {
        set
        {
            _reconnectNum = value;
            _currReconnectNum = value;
        }
    }

    public bool IsInReconnect { get { return _reconnectNum > 0; } }
    /// <summary>
    /// 重连延迟
    /// </summary>
    protected virtual float ReconnectDelay { get { return 6f; } }

    protected override void Init()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // SocketTag is read here, so the derived class must already return its value when Init
        // runs.
        _net = new Net(SocketTag);
    }

    protected override void OnReset()
    {
    }

    public void NetDispose()
    {
        // Cancels every pending Invoke, including a scheduled Reconnect, so no attempt fires after
        // disposal.
        CancelInvoke();
        _resendHeartbeatDelay = -1;
        if (_net != null) _net.dispose();
    }
    #region 通讯处理
    protected void StartNetwork(string ip, int port)
    {
        _net.startNetwork(ip, port, CatchConnected, CatchDisConnected, SocketType.None);
    }

    private void CatchConnected()
    {
        
        OnConnected();
    }
    private void CatchDisConnected(List<string> errorMsgs)
    {
        StopLagCheck();
        _resendHeartbeatDelay = -1;
        // While a reconnect cycle is running, the derived OnDisConnected is not called.
        if (!ContinueReconnect())
        {
            OnDisConnected(errorMsgs);
        }
    }

    public virtual void SendPacket(CPacket packet, bool bEncrypt = false)
    {
        _net.send(packet, bEncrypt);
    }
    #endregion
    #region 心跳
    /// <summary>
    /// 心跳检查
    /// </summary>
    private void HeartbeatUpdate()
    {
        // The delay counts up only while non-negative; -1 leaves it stopped.
        if (_resendHeartbeatDelay > -0.00001f)
        {
            _resendHeartbeatDelay += Time.deltaTime;
        }
        
        //发送心跳包
        if (_resendHeartbeatDelay > HeartbeatTimeout)
        {
            SendHeartbeatCmd();
        }
    }
    /// <summary>
    /// 收到心跳包
    /// </summary>
    private void ReachHeartbeatCmd(EventX obj)
    {
    }

    private void SendHeartbeatCmd()
    {
    }
    #endregion

    #region 延迟检查
    protected void StartLagCheck()
    {
        _needCheckTime = true;
        _hadLagCheckTime = 0;
        _waitCheckTime = -1;
    }
    protected void StopLagCheck()
    {
        _needCheckTime = false;
        _hadLagCheckTime = 0;
        _waitCheckTime = -1;
    }
    private void LagCheckUpdate()
    {
        if (!_needCheckTime) return;
        if (!_net.isConnected) return;
        // _hadLagCheckTime measures time since the last check point; _waitCheckTime, once started
        // at 0, measures how long the pending check has been running.
        _hadLagCheckTime += Time.deltaTime;
        if (_waitCheckTime > -0.00001f)
        {
            _waitCheckTime += Time.deltaTime;
            // With the default values of 6 s, the wait starts after more than 6 s of connected
            // time and triggers StartReconnect(3) after another 6 s, about 12 s after
            // StartLagCheck if nothing resets it.
            if (_waitCheckTime > LagCheckTimeOut)
            {
                //断线
                StartReconnect(3);
                return;
            }
        }
        if (_hadLagCheckTime > MyLagCheckTime)
        {
            _hadLagCheckTime = 0;
            // Starts the wait only when none is running, so a running wait is not restarted.
            if (_waitCheckTime < -0.00001f)
            {
                _waitCheckTime = 0;
            }
        }
    }

    private void CheckOutDispatchTimeHandler(EventX obj)
    {
    }

    #endregion


    #region 重连
    /// <summary>
    /// 开始重连
    /// </summary>
    protected void StartReconnect(int num)
    {
        // Disposing the old connection first lets RestartNetwork open a fresh one.
        _net.dispose();
        ReconnectNum = num;
        // The first attempt runs immediately; later ones are scheduled by ContinueReconnect.
        Reconnect();
    }

    /// <summary>
    /// 重连失败
    /// </summary>
    protected void ReconnectFail()
    {
        StopReconnect();
        OnReconnectFail();
    }
    /// <summary>
    /// 停止重连
    /// </summary>
    protected void StopReconnect()
    {
        _net.dispose();
        ReconnectNum = 0;
    }
    /// <summary>
    /// 完成重连
    /// </summary>
    protected void FinishReconnect()
    {
        // Clears the cycle, so IsInReconnect turns false and later disconnects reach
        // OnDisConnected.
        if (_reconnectNum > 0) ReconnectNum = 0;
    }
    /// <summary>
    /// 继续重连（如果成功继续重连）
    /// </summary>
    /// <returns>成功继续重连并且重连次数大于0返回 true 否则 false</returns>
    protected bool ContinueReconnect()
    {
        // Example with StartReconnect(3): the first failure leaves 2 and schedules Reconnect after
        // ReconnectDelay, the second leaves 1, and the third reaches 0 and calls ReconnectFail,
        // for three attempts in all.
        if (_reconnectNum <= 0) return false;
        _currReconnectNum--;
        if (_currReconnectNum > 0)
        {
            // Reconnect is looked up by name, so renaming the method breaks this schedule; an
            // earlier pending call is cancelled so only one attempt waits.
            if (IsInvoking("Reconnect")) CancelInvoke("Reconnect");
            Invoke("Reconnect", ReconnectDelay);
        }
        else
        {
            ReconnectFail();
        }
        // Returns true even after ReconnectFail, so the caller still skips OnDisConnected.
        return true;
    }
    /// <summary>
    /// 重连逻辑处理
    /// </summary>
    private void Reconnect()
    {
        StopLagCheck();
        string.Format("自动重连 [{0:D}/{1:D}]", _reconnectNum - _currReconnectNum + 1, _reconnectNum);
        RestartNetwork();
    }

    #endregion
    protected override void Update()
    {
        if (_net != null)
        {
            // Pumps the connection every frame; the timers below advance only while it reports
            // connected.
            _net.update();
            //连接上开始心跳检查
            if (_net.isConnected)
            {
                HeartbeatUpdate();
                LagCheckUpdate();
            }
        }
    }

    private void OnApplicationQuit()
    {
        NetDispose();
    }
}
