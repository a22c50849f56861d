/*
 * Declares a singleton on the AlwaySingle base whose Init and OnReset hooks both do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    public class iOSPaly: AlwaySingle<iOSPaly>
    {
        protected override void Init()
        {

            
        }
        protected override void OnReset()
        {
            
        }
    }


}
