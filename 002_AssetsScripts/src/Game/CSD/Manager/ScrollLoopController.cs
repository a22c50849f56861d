using UnityEngine;

namespace Assets.Scripts.Game.CSD.Manager
{
    /// <summary>
    /// Sits on each reel's BaseScrollView and holds the size of one reel cell, which the spin
    /// uses to move the grid a whole number of cells.
    /// </summary>
    public class ScrollLoopController : MonoBehaviour
    {
        public Vector2 CellSize = new Vector2(186f, 186f);
    }
}
