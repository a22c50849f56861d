using Assets.Scripts.Game.CSD.Manager;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Game.TGPD.View;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using UnityEngine;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>Slots (TGPD, CSD) and bull-bull tables: the parts their prefabs carry.</summary>
        static void Games4Prefabs()
        {
            // TGPD's panel: the free-count frame, the wealth/stake column and the wave column.
            Prefab<TGPanel>(p =>
            {
                Box(p.FreeNumber);
                Part<TGRightLanmelinFu>(p, "Right");
                Part<TGLeftDanGao>(p, "Left");
            });
            // A candy's neighbours are linked at run time, not in its prefab.
            Prefab<TGView>(v =>
            {
                foreach (var n in new[] { v.UpView, v.DownView, v.LeftView, v.RightView }) if (n != null) Object.DestroyImmediate(n.gameObject);
                v.UpView = v.DownView = v.LeftView = v.RightView = null;
            });
            // The reveal count-down and the red-packet pot sit in their own frames.
            Prefab<LiangPanel>(p => Box(p.timerText));
            Prefab<Assets.Scripts.Game.QHB.UI.QHBPlayerPanel>(p => Box(p.AllMoney));
            // The game roots carry their GameSingle controllers: CSD's with the state animations and five reels.
            PrefabAt("Game/CSD/Prefabs/CSDGameRoot", root =>
            {
                root.SetActive(false);
                for (int i = 0; i < 5; i++)
                {
                    Part<BaseScrollView>(root.transform, "Reels/Reel" + i);
                    Part<ScrollLoopController>(root.transform, "Reels/Reel" + i);
                }
                var anim = Part<CSDAnimationController>(root.transform, "CSAnimation");
                var c = root.AddComponent<CSDGameController>();
                c.CSDAnimationController = anim;
                foreach (var o in anim.CsAnimationGameObjects) Clip(o.GetComponent<Animation>());
                Clip(c.GameStart);
                root.SetActive(true);
            });
            PrefabAt("Game/QHB/Prefabs/QHBGameRoot", root => root.AddComponent<Assets.Scripts.Game.QHB.Manager.QHBGameController>());
        }

        static void Clip(Animation a) { a.clip = new AnimationClip { name = a.name }; }
    }
}
