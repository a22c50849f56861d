/*
 * Holds one fish's data and its pooled FishView. The first constructor spawns a gameplay fish
 * under FishRoot, registers its view in FishMananger.FishIdList by FishOnlyId and sorts it by
 * depth; the second spawns a VIP-mode display fish under a given parent, unregistered and
 * unsorted. DestroyThing pools the object at once, while DestroySomeThing pools it only after the
 * death animation finishes.
 */
using UnityEngine;
using Assets.Scripts.Tools;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Fish.Mananger;

namespace Assets.Scripts.Game.Fishing.Fish.Data
{
    public class Fish
    {
        /// <summary>
        /// Position each fish is taken from the pool at.
        /// </summary>
        readonly Vector3 _initVector3 = new Vector3(-999, -999);
        protected int Route;
        public float Speed;
        public int FishOnlyId;
        public int FishType;
        public SpecialFishType specialFishType;
        public float SpeedTime;
        protected FishView MyFishView;
        protected List<Vector3> PointList;
        protected GameObject FishObject;

        public virtual string FishName
        {
            get
            {
                return "Fish";
            }
        }

        public FishView myFishView
        {
            get
            {
                return MyFishView;
            }
        }
        public Fish(int fishOnlyId, float speed, int type, SpecialFishType specialfishType, List<Vector3> pointlist, float speedTime = 0)
        {
            FishOnlyId = fishOnlyId;
            Speed = speed;
            FishType = type;
            SpeedTime = speedTime;
            specialFishType = specialfishType;
            PointList = pointlist;
            CreateSomeThing();
        }
        public Fish(float speed, int type, List<Vector3> pointlist, Transform paren)
        {
            Speed = speed;
            FishType = type;
            SpeedTime = 0;
            PointList = pointlist;
            // The prefab index is FishType - 1, so type 3 loads Fish/Fish2 with the base FishName;
            // FishOnlyId stays 0 here.
            FishObject = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/Fish/" + FishName + (FishType - 1).ToString(), _initVector3, paren);
            MyFishView = FishObject.GetComponent<FishView>();
            MyFishView.RefreshStart(this, FishOnlyId, Speed, SpeedTime, PointList, true);
        }
        /// <summary>
        /// 创建鱼
        /// </summary>
        public void CreateSomeThing()
        {
            FishObject = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/Fish/" + FishName + (FishType - 1).ToString(), _initVector3, GameSingle<FishMananger>.Instance.FishRoot.transform);

            // If the pool yields nothing, the fish stays without a view and is not registered.
            if (FishObject == null)
            {
                return;
            }

            MyFishView = FishObject.GetComponent<FishView>();
            GameSingle<FishMananger>.Instance.FishIdList.Add(FishOnlyId, MyFishView);
            MyFishView.RefreshStart(this, FishOnlyId, Speed, SpeedTime, PointList);
            SetMyFishDepth();
        }
        /// <summary>
        /// 销毁鱼直接回收
        /// </summary>
        public void DestroyThing()
        {
            // Freeze the fish and drop its id from FishIdList before pooling.
            MyFishView.ResetState(false);
            // Unlike DestroySomeThing, no death animation plays; the object is pooled at once.
            GameSingle<GamePoolManager>.Instance.IntoPool(FishObject);
        }

        /// <summary>
        /// 打死鱼
        /// </summary>
        public void DestroySomeThing()
        {
            // Pooling waits for the animation callback, so FishObject stays in the scene until the
            // death animation ends.
            MyFishView.FishDieAnimation(() =>
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(FishObject);
            });
        }

        /// <summary>
        /// 按深度调整鱼的层级
        /// </summary>
        public void SetMyFishDepth()
        {
            GameObject fishroot = GameSingle<FishMananger>.Instance.FishRoot;
            // Children are in sibling order and later siblings draw on top, so the fish moves to
            // the slot of the first fish whose Depth is at least its own: depths 1, 3, 5 with a
            // new 4 at the end become 1, 3, 4, 5. Reaching itself first leaves it in place.
            for (int i = 0; i < fishroot.transform.childCount; i++)
            {
                FishView fisview = fishroot.transform.GetChild(i).GetComponent<FishView>();
                if (fisview.Depth >= MyFishView.Depth)
                {
                    int index = fisview.GetComponent<RectTransform>().GetSiblingIndex();
                    MyFishView.GetComponent<RectTransform>().SetSiblingIndex(index);
                    break;
                }
            }
        }

        /// <summary>
        /// 把鱼放回鱼的父物体下
        /// </summary>
        public void SetMyFishDepthMax()
        {
            // SetParent puts the fish last among FishRoot's children, so it draws over every other
            // fish.
            myFishView.transform.SetParent(GameSingle<FishMananger>.Instance.FishRoot.transform);
        }

    }
}
