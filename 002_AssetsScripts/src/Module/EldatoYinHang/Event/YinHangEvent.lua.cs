/*
 * Event type for this bank module that holds the RefreshSy name as a shared constant and passes
 * its constructor arguments straight to EventX.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYinHang.Event
{
    using Assets.Scripts.Core.UI;


        public class YinHangEvent: foundation.EventX
        {
             	
        //刷新余额宝
        public const string  RefreshSy = "RefreshSy";
        
        
        

        public YinHangEvent(string type, object data = null, bool bubbles = false):base( type, data, bubbles)
        {
            // The base constructor has already run with these arguments, so a Lua replacement only
            // adds to it.
            if (null != _c__Hotfix0_ctor)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp38(this,type,data,bubbles);
                return;
            }

        }



        private static XLua.DelegateBridge _c__Hotfix0_ctor = null;
    }
}
