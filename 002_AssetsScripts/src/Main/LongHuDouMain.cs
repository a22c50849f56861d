/*
 * When the singleton initializes, restarts the LHDManger game manager and keeps the screen awake;
 * reset does nothing.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;

namespace Assets.Scripts.Main
{
    public class LongHuDouMain :    GameSingle<LongHuDouMain>
    {
        protected override bool MyDontDestroyOnLoad => false;

        protected override void Init()
        {
            GameSingle<LHDManger>.Instance.Restart();
            UnityEngine.Screen.sleepTimeout = -1;
        }


        protected override void OnReset()
        {
        }
    }
}
