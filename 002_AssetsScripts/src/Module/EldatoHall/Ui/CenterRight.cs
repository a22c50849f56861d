/*
 * Slides the hall's game-list area, HallLeftPanel and HallDownPanel out of view on the manager's
 * "MoveTarget" event and back on "MoveTargetBack". It also fills the game list sorted by weight.
 * Start records the starting local positions that the return tweens aim at. HallScrollViewShow is
 * disabled during the move-out, because its Update would keep repositioning HallLeftPanel against
 * the tween. It is re-enabled when the left panel's return tween finishes. When
 * AppConst.GetExternalNetwork is set, Content is stretched to fill its parent.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.HallUi;
using Assets.Scripts.Module.EldatoHall.Mananger;
using DG.Tweening;
using LuaFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoHall.Ui
{
    using Game = global::Game;
    public class CenterRight : MonoBehaviour
    {
        /// <summary>
        /// 辅助框
        /// </summary>
        public GameObject HallLeftPanel;
        public GameObject HallDownPanel;

        public BaseScrollView ScrollViewGameList;
        public HallScrollViewShow  ScrollViewShow;

        /// <summary>
        /// These starting positions are absolute targets for MoveTargetBack. A repeated MoveTarget
        /// before returning still comes back to the original layout.
        /// </summary>
        private Vector3 _initVector3;
        private Vector3 _initLeftVector3;
        private Vector3 _initDownVector3;

        public RectTransform Content;
    
        // Use this for initialization
        void Start ()
        {
            // Registered in Start and removed in OnDestroy. Events raised before Start are not
            // received.
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("MoveTarget", OnMoveTarget);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("MoveTargetBack", OnMoveTargetBack);
            _initVector3 = transform.localPosition;
            _initLeftVector3 = HallLeftPanel.transform.localPosition;
            _initDownVector3 = HallDownPanel.transform.localPosition;

            if (AppConst.GetExternalNetwork)
            {
                // Zero inset and size first zero Content's offset and size along both axes.
                // Full-stretch anchors then make it exactly cover its parent.
                Content.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
                Content.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);

                Content.anchorMin = Vector2.zero;
                Content.anchorMax = Vector2.one;
            }
        }

        private void OnDestroy()
        {
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("MoveTarget", OnMoveTarget);
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("MoveTargetBack", OnMoveTargetBack);
        }

        public void RefreshGameList()
        {
            List<Game> gameList = AlwaySingle<EldatoHallManager>.Instance.GetGamesList();
            // When the manager has no list, the scroll view keeps its current prefabs.
            if (gameList == null) return;
            // List.Sort reorders the returned list object in place.
            gameList.Sort(SortGameList);
            ScrollViewGameList.RefreshPrefabs(gameList);
        }

        /// <summary>
        /// Sorts by ascending weight: weights 3, 1, 2 become 1, 2, 3. List.Sort is not stable, so
        /// games with equal weight may swap.
        /// </summary>
        int SortGameList(Game game1, Game game2)
        {
            if (game1.weight < game2.weight)
                return -1;
            if (game1.weight > game2.weight)
                return 1;
            return 0;
        }
        private void OnMoveTarget(foundation.EventX obj)
        {
          
            // This stops HallScrollViewShow.Update from calling SetPanel, which would otherwise
            // overwrite HallLeftPanel's tweened position.
            ScrollViewShow.enabled = false;
            // The offsets are relative to the current positions: this object moves 2500 right, the
            // left panel 400 left and the down panel 200 down. All three use the manager's
            // TweenTimer.
            DOTween.To(() => transform.localPosition, x => transform.localPosition = x, transform.localPosition + new Vector3(2500, 0, 0), AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
            DOTween.To(() => HallLeftPanel.transform.localPosition, x => HallLeftPanel.transform.localPosition = x, HallLeftPanel.transform.localPosition + new Vector3(-400, 0, 0), AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
            DOTween.To(() => HallDownPanel.transform.localPosition, x => HallDownPanel.transform.localPosition = x, HallDownPanel.transform.localPosition + new Vector3(0, -200, 0), AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
        }

        private void OnMoveTargetBack(foundation.EventX obj)
        {
            DOTween.To(() => transform.localPosition, x => transform.localPosition = x, _initVector3,AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
            // Only this tween re-enables ScrollViewShow. All three tweens share TweenTimer, so
            // they finish together.
            DOTween.To(() => HallLeftPanel.transform.localPosition, x => HallLeftPanel.transform.localPosition = x, _initLeftVector3,AlwaySingle<EldatoHallManager>.Instance.TweenTimer).onComplete = () =>
            {
                //这个物体受到影响
                ScrollViewShow.enabled = true;
            };
            DOTween.To(() => HallDownPanel.transform.localPosition, x => HallDownPanel.transform.localPosition = x, _initDownVector3,AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
           
        }
    }
}
