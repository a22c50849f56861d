/*
 * Boots the login scene: Init registers module control, networking, input, iOS pay and the hall
 * big-horn manager, switches the UI to the login module, starts the login music and applies
 * app-wide Unity settings. NWriteInt writes a tag byte and then the integer's magnitude as 7-bit
 * groups into a local byte list, padding negative values with 0xFF bytes. CCSDKSequest moves the
 * network manager from any socket type other than Lobby to Center and requests a center
 * connection.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.Control.Manager;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool.iOSTool;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Main
{
    public class LoginMain : AlwaySingle<LoginMain>
    {
        #region 基类方法

        protected override bool MyDontDestroyOnLoad => false;

        protected override void Init()
        {
            // 注册模块管理
            AlwaySingle<ModuleControl>.Instance.Register();
            Application.targetFrameRate = 60;
            AlwaySingle<NetWorkManager>.Instance.Register();
            AlwaySingle<InputManager>.Instance.Register();

            // 预先准备的动作

            AlwaySingle<ModuleControl>.Instance.JumpModule(LoginModuleType.Login);
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.LoginBgm);
            AlwaySingle<iOSPay>.Instance.Register();

            UnitySetting();

            AlwaySingle<HallBigHornManager>.Instance.Register();
            Screen.sleepTimeout = -1;
        }




        public void NWriteInt(int value, int index)//对应C++的WriteRawVarint32
        {
            var bufferList = new List<byte>();
            uint valueNum = 0;
                                  //首先写入Tag, 这个Tag方法要跟配套项目统一
            var tag = (byte)(index << 3 | 0);
            // The field number goes in the upper bits and the low three bits are 0, the varint
            // wire type of protobuf tags; index 1 gives 0x08.
            bufferList.Add(tag);
            //ZigZag编码负数有好处，但是无法区分读取变量的时候0xff到底是原始报文的-1还是补全的-1
            //同时因为服务端的negtive和value是异步获取的，所以value取用了绝对值
            bool isNegitive = false;
            if (value < 0)
            {
                isNegitive = true;
                // Math.Abs throws OverflowException for int.MinValue, so that input fails here.
                value = Math.Abs(value);
            }

            // The do-while runs at least once, so a value of 0 still writes one data byte, which
            // ends as 0x00.
            do
            {
                const byte BIT_MOVE_LENGTH = 1 << 7;    // 这个是指，一个变量字节中后7位用来存数据，然后剩下的1位用来放标志位

                // Each pass writes the low 7 bits with the 0x80 flag set; for 300 this writes 0xAC
                // (44|0x80), then 0x82 (2|0x80), leaving valueNum at 2, and the clear below turns
                // the last byte into 0x02.
                var byteBuf = (byte)((value & 0x7F) | BIT_MOVE_LENGTH);
                valueNum++;
                bufferList.Add(byteBuf);
                value >>= 7;   
            } while (value != 0);

            if (valueNum == 0)
            {
                return;
            }

            // 这个位置的报文里面，原来是全部置为1的，为了符合规则应该有这个0
            bufferList[(int)valueNum] &= 0x7F;
            // Negatives are padded with 0xFF up to five data bytes: -300 with index 1 ends as 08
            // AC 02 FF FF FF.
            if (isNegitive)
            {
                // 把负数减去的补位补上去
                for (var i = 5 - valueNum; i > 0; i--)
                {
                    bufferList.Add(0xFF);
                }
            }

            // 变成最终数据
            var data = bufferList.ToArray();

        }

        /// <summary>
        /// Keeps the app running when it loses focus, keeps the screen awake and lowers the
        /// priority of background asset loading.
        /// </summary>
        private void UnitySetting()
        {     
        
            Application.runInBackground = true;
            Screen.sleepTimeout = -1;   // 禁止息屏
            Application.backgroundLoadingPriority = ThreadPriority.BelowNormal;
        }

        #endregion

        private void CCSDKSequest()
        {
            // A Lobby socket, which HallMain sets, makes this return at once; any other type is
            // switched to Center before the connection request.
            if (AlwaySingle<NetWorkManager>.Instance.socketType == SocketType.Lobby)
            {
                return;
            }
            AlwaySingle<NetWorkManager>.Instance.socketType = SocketType.Center;
            AlwaySingle<NetWorkManager>.Instance.RequestCenterConnection();
        }


        protected override void OnReset()
        {
        }
    }
}
