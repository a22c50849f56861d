/*
 * Owns the single current map panel. Init registers the panel prefab, and CreateNewMap removes any
 * existing panel before adding and filling a new one, so NowTgMapPanel, which TGMananger reads for
 * clears, moves and refills, refers to the latest board.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Game.TGPD.View;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game.TGPD.Mananger
{
    public class TGMapMananger : GameSingle<TGMapMananger>
    {
        public TGMapPanel NowTgMapPanel;
        public float LieSpeed = 0.05f;
        public float OneSpeed = 0.05f;
        public float OneMoveSpeed = 0.24f;
        public float LookTgTime = 1.0f;
        public float NextDestroyTime = 0.85f;

        protected override void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGMapPanel>(typeof(TGMapPanel), "Game/TGPD/Prefabs/Game/TGMapPanel");
        }

        protected override void OnReset()
        {
        }

        protected override void Update()
        {
            base.Update();
            // Space builds a 4x4 grid whose first row is all 1 and whose other rows start with the
            // row number followed by random values from 1 to 4, since the integer Random.Range
            // excludes its maximum.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                var list = new[]
                {
                    new[] {1, 1, 1, 1},
                    new[] {2, Random.Range(1, 5), Random.Range(1, 5), Random.Range(1, 5)},
                    new[] {3, Random.Range(1, 5), Random.Range(1, 5), Random.Range(1, 5)},
                    new[] {4, Random.Range(1, 5), Random.Range(1, 5), Random.Range(1, 5)}
                };
                CreateNewMap(list, 4);
            }
        }

        public void CreateNewMap(int[][] mapInts, int checkNumber)
        {
            // Removing first keeps only one map panel alive.
            if (NowTgMapPanel != null)
            {
                NowTgMapPanel.RemoveStaticPanel(null);
            }

            NowTgMapPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TGMapPanel>(typeof (TGMapPanel), 0, 0, 0, null);
            NowTgMapPanel.CreateMapTg(mapInts, checkNumber);
        }
    }
}
