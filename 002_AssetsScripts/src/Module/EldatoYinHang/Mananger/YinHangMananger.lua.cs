/*
 * Singleton that sends this module's deposit, withdrawal and collection requests and keeps the
 * latest yebSy and syTime values pushed by the server. Init subscribes two value-object listeners
 * on EventManager and OnReset removes them, so the handlers only run between those calls.
 * BackPBTripleLong fills both fields and dispatches RefreshSy so the panel can read them.
 * BackYebPBPairLong updates yebSy and the hall money data. Every method first hands off to its
 * XLua bridge when one is set.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYinHang.Mananger
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Core.foundation;
    using foundation;
    using Assets.Scripts.Manager;
    using Assets.Scripts.NetWork.Common;
    using Assets.Scripts.Manager.NetWork.Manager;
    using Assets.Scripts.Module.Tool;
    using Assets.Scripts.Module.EldatoHall.Mananger;
    using Assets.Scripts.Module.Common.Manager;
        public class YinHangMananger: AlwaySingle<YinHangMananger>
        {
             	
        //余额收益
        public long yebSy = 0;
         //存款时间
        public long syTime = 0;

        //开始
        
        protected override void Init()
        {
            // When a Lua function has been assigned to the bridge, it replaces the whole method
            // body; the same check opens every method in this class.
            if (null != __Hotfix0_Init)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp13(this);
                return;
            }

            //注册
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBTripleLong>(BackPBTripleLong);
            // Listeners are keyed by value-object type, so PBTripleLong and YebPBPairLong messages
            // reach these two handlers; OnReset must remove the same delegates.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<YebPBPairLong>(BackYebPBPairLong);
        }
        
        protected override void OnReset()
        {
            if (null != __Hotfix0_OnReset)
            {
                __Hotfix0_OnReset.__Gen_Delegate_Imp13(this);
                return;
            }

            // Method-group delegates for the same instance and method compare equal, so these
            // calls remove exactly what Init added.
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBTripleLong>(BackPBTripleLong);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<YebPBPairLong>(BackYebPBPairLong);
        }

       



        //发送存钱
        
        public void SendCunQian(long myValue)
        {
            if (null != __Hotfix0_SendCunQian)
            {
                __Hotfix0_SendCunQian.__Gen_Delegate_Imp42(this,myValue);
                return;
            }

            // Zero or negative amounts are refused with a toast and nothing is sent; the panel
            // already passes its amount scaled by 1000.
            if (myValue <= 0)
            {
                UGUITool.ShowSingleMessage("没有存入金额");
                return;
            }
            var cmd = new PBLong();
            cmd.value = myValue;
            // The command code selects the operation; SendQuQian sends the same PBLong shape with
            // a different code.
            cmd.cmd = 913;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cmd);
           
        }
    
        //发送取钱
        
        public void SendQuQian(long myValue)
        {
            if (null != __Hotfix0_SendQuQian)
            {
                __Hotfix0_SendQuQian.__Gen_Delegate_Imp42(this,myValue);
                return;
            }

            if (myValue <= 0)
            {
                UGUITool.ShowSingleMessage("没有取出金额");
                return;
            }
            var cmd = new PBLong();
            cmd.value = myValue;
            cmd.cmd = 914;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cmd);

        }
        
        public void SendTiXian()
        {
            if (null != __Hotfix0_SendTiXian)
            {
                __Hotfix0_SendTiXian.__Gen_Delegate_Imp13(this);
                return;
            }

            // Only an exact zero is refused here; the request itself carries no amount, just the
            // command code.
            if (this.yebSy == 0)
            {
                UGUITool.ShowSingleMessage("没有提出金额");
                return;
            }
            var cmd = new CPacket();
      
            cmd.cmd = 919;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cmd);
        }

        public void SendPushAllMoney()
        {
            if (null != __Hotfix0_SendPushAllMoney)
            {
                __Hotfix0_SendPushAllMoney.__Gen_Delegate_Imp13(this);
                return;
            }

            // Sent with no guard; the panel calls this when it opens and again when its countdown
            // reaches zero.
            var cmd = new CPacket();

            cmd.cmd = 920;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cmd);
        }

        //存款后会后 暂时不用
        
        void BackYinHangCunQu(EventX obj)
        {
            if (null != __Hotfix0_BackYinHangCunQu)
            {
                __Hotfix0_BackYinHangCunQu.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            var result = (PBPairLong)obj.mData;
            AlwaySingle<EldatoHallManager>.Instance.SetMoneyData(result.key, result.value);
            UGUITool.ShowSingleMessage("请查看保险箱余额");
        }

        //余额宝收益佣金
        
        void BackPBTripleLong(EventX obj)
        {
            if (null != __Hotfix0_BackPBTripleLong)
            {
                __Hotfix0_BackPBTripleLong.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            var result = (PBTripleLong)obj.mData;
            // The third and fourth fields become yebSy and syTime; the panel shows yebSy as text
            // and counts syTime down as seconds.
            this.yebSy = result.three;
            this.syTime = result.Four;
         
            // Same string as YinHangEvent.RefreshSy; YinHangPanel reads both fields when this
            // fires, so they must be assigned first.
            this.simpleDispatch("RefreshSy", null);
        }

        //余额宝返回
        
        void BackYebPBPairLong(EventX obj)
        {
            if (null != __Hotfix0_BackYebPBPairLong)
            {
                __Hotfix0_BackYebPBPairLong.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            var result = (YebPBPairLong)obj.mData;
            // Gold is passed back at its current cached value, so only the second argument carries
            // new data; no RefreshSy follows, but the panel's SetMoney handler also reads yebSy.
            this.yebSy = result.value;
            AlwaySingle<EldatoHallManager>.Instance.SetMoneyData(CommonManager.UserData.gold, result.key);
            UGUITool.ShowSingleMessage("提取到银行成功");
        }

        
        public void YinHangWenHao()
        {
            if (null != __Hotfix0_YinHangWenHao)
            {
                __Hotfix0_YinHangWenHao.__Gen_Delegate_Imp13(this);
                return;
            }


            // Opens the help page under the configured web root in an H5 panel.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/yeb.html", true);
        }
        
        
        
        
        

        public YinHangMananger()
        {
            if (null != _c__Hotfix0_ctor)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
                return;
            }

        }



        /// <summary>
        /// Each bridge stays null until a Lua function is assigned; while it is null, the matching
        /// method runs its C# body.
        /// </summary>
        private static XLua.DelegateBridge __Hotfix0_Init = null;

        private static XLua.DelegateBridge __Hotfix0_OnReset = null;

        private static XLua.DelegateBridge __Hotfix0_SendCunQian = null;

        private static XLua.DelegateBridge __Hotfix0_SendQuQian = null;

        private static XLua.DelegateBridge __Hotfix0_SendTiXian = null;

        private static XLua.DelegateBridge __Hotfix0_SendPushAllMoney = null;

        private static XLua.DelegateBridge __Hotfix0_BackYinHangCunQu = null;

        private static XLua.DelegateBridge __Hotfix0_BackPBTripleLong = null;

        private static XLua.DelegateBridge __Hotfix0_BackYebPBPairLong = null;

        private static XLua.DelegateBridge __Hotfix0_YinHangWenHao = null;

        private static XLua.DelegateBridge _c__Hotfix0_ctor = null;
    }
}
