/*
 * Screen-space helpers for the fishing game: converting a position to canvas coordinates, spawning
 * the pooled coin-reward panel, and drawing lightning between points. CreateLightEffect picks
 * point pairs and passes each pair to CreateTwoPointGameObject, which aims a bar sprite with
 * TwoPointToAngle. All spawned objects are parented under FishingTool's game root.
 */
namespace Assets.Scripts.Game.GameTool
{
    using System.Collections.Generic;

    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Fishing;
    using Assets.Scripts.Game.Fishing.Fish.View;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Tools;

    using UnityEngine;

    public class GameToolMananger : AlwaySingle<GameToolMananger>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// Subtracts half the screen size so that the screen's centre maps to zero. On a 1920x1080
        /// screen, a position of (960, 540) gives (0, 0).
        /// </summary>
        public Vector2 UIrootPosToCanvaspos(RectTransform rootrect)
        {
            return new Vector2(rootrect.position.x - Screen.width / 2f, rootrect.position.y - Screen.height / 2f);
        }

        public void CreateUiMoneyList(int money, long curmoney, long playerid, int count, Vector3 now, Vector3 end,FishView fishview,bool isFishKingDeath)
        {
            GameSingle<GamePoolManager>.Instance.GetPool(FishingConstant.MoneyPanel, Vector3.zero, GameSingle<FishingTool>.Instance.GetGameRoot.transform).transform
                .GetComponent<MoneyListPanel>()
                .InitMoneyList(money, curmoney, playerid, count, now, end, fishview,isFishKingDeath);
        }

        public float TwoPointToAngle(Vector2 Start, Vector2 end)
        {
            Vector2 d = end - Start;
            d.Normalize();

            // Atan2(x, y) measures the clockwise angle from +Y, and subtracting it from 360 turns
            // it into a counterclockwise Z rotation. For example, pointing right gives 360 - 90 =
            // 270, which turns a sprite's up axis toward +X.
            return 360f - Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg;
        }

        public void CreateLightEffect(List<Vector2> points)
        {
            // With four points this draws 0-3, 1-0, 1-3, 2-1 and 3-2. Point 0 joins the last
            // point, each later point joins its predecessor, and a non-final point also joins the
            // point two places ahead when that point exists.
            for (int i = 0; i < points.Count; i++)
            {
                if (i == 0)
                {
                    this.CreateTwoPointGameObject(points[i], points[points.Count - 1]);
                }
                else if (i == points.Count - 1 && i % 2 != 0)
                {
                    this.CreateTwoPointGameObject(points[i], points[i - 1]);
                }
                else
                {
                    this.CreateTwoPointGameObject(points[i], points[i - 1]);
                    if (i + 2 < points.Count)
                    {
                        this.CreateTwoPointGameObject(points[i], points[i + 2]);
                    }
                }
            }

            // The sound plays once per call, even for an empty list.
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(FishingConstant.LightAudio);
        }

        public void CreateTwoPointGameObject(Vector2 one, Vector2 two)
        {
            GameObject go = Object.Instantiate(ResourceManager.LoadABGameObject(FishingConstant.Light));
            go.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
            go.transform.localScale = Vector2.one;
            go.transform.localPosition = Vector2.one;

            GameObject star = Object.Instantiate(ResourceManager.LoadABGameObject(FishingConstant.LightStar));
            star.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
            star.transform.localScale = Vector2.one;
            star.transform.localPosition = one;
            star.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));

            Object.Destroy(star, 2f);

            float dis = Vector2.Distance(two, one);

            go.transform.eulerAngles = new Vector3(0, 0, this.TwoPointToAngle(one, two));
            Vector2 center = two + one;
            center = center / 2;
            // The bar is 52 units wide and as tall as the gap between the points. It is rotated so
            // its up axis points from one to two and is centred on the midpoint, so its ends meet
            // both points.
            go.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(52, dis);
            go.transform.GetComponent<RectTransform>().anchoredPosition = center;

            Object.Destroy(go, 2f);
        }
    }
}
