/*
 * Singleton that holds the module's current state and announces changes. Setting CurrentState to a
 * value that differs by != stores it and dispatches RefreshData with no data, so listeners such as
 * BaoXianXiangPanel can re-read the state; assigning the same value dispatches nothing.
 * GoToBaoXianXiang asks ModuleControl to switch to this module.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Module.BaoXianXiang.Event;

namespace Assets.Scripts.Module.BaoXianXiang.Manager
{
    public class BaoXianXiangManager : AlwaySingle<BaoXianXiangManager>
    {
        private BaoXianXiangState currentState;

        /// <summary>
        ///     刷新下详情
        /// </summary>
        public BaoXianXiangState CurrentState
        {
            get { return currentState; }
            set
            {
                if (value != currentState)
                {
                    currentState = value;
                    simpleDispatch(BaoXianXiangEvent.RefreshData, null);
                }
            }
        }

        /// <summary>
        ///     跳转画面
        /// </summary>
        public void GoToBaoXianXiang()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.BaoXianXiang);
        }

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }
    }
}
