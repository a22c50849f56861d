/*
 * Declares a singleton on the AlwaySingle base whose Init and OnReset hooks are both left empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using LitJson;



namespace Assets.Scripts.Module.Tool.iOSTool
{
    public class iOSPay : AlwaySingle<iOSPay>
    {
        protected override void Init()
        {

            
        }
        protected override void OnReset()
        {

            
        }
    }
   

}
