/*
 * A singleton with no state. Its only work is JumpInZhaoDaiLi, which asks ModuleControl to switch
 * to the ZhaoDaiLi hall module.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Module;


namespace Assets.Scripts.Module.ZhaoDaiLi.Manager
{
    public class ZhaoDaiLiManager : AlwaySingle<ZhaoDaiLiManager>
    {
        protected override void Init()
        {
        }
        protected override void OnReset()
        {
        }


        public void JumpInZhaoDaiLi()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.ZhaoDaiLi);
        }
    }
}
