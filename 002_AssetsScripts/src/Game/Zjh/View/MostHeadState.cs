/*
 * A plain data holder that pairs an OutPos value with a HeadState.
 */
namespace Assets.Scripts.Game.Zjh.View
{
    public class MostHeadState
    {
        public int OutPos;
        public HeadState MyHeadState;
    }
}
