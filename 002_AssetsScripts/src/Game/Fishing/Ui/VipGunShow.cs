/*
 * Runs a scripted preview of a VIP gun inside a panel. VipGunShowStart loads the gun sprites for
 * the given level and fills FishIdList with five fixed fish types. StartVipShow reads a waypoint
 * route from the children of each route object, then the CreateFish coroutine spawns one fish per
 * route. It then turns the gun toward each fish in spawn order and fires one bullet per fish.
 * Close stops the coroutine and removes the panel.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Bullet;
using Assets.Scripts.Game.Fishing.Fish.Data;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Player;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Fishing.Ui
{
    /// <summary>
    /// 专属炮预览界
    /// </summary>
    public class VipGunShow : NBasePanel
    {
        public class fishdata
        {
            public int id;
            public int speed;
            public fishdata(int _id,int _speed)
            {
                id = _id;
                speed = _speed;
            }
        }
        /// <summary>
        /// Maps route index to fish id and speed. Keys 0 to 4 exist, so there can be at most five
        /// routes.
        /// </summary>
        public Dictionary<int, fishdata> FishIdList = new Dictionary<int, fishdata>();

        public int GunLevel;//炮等级
        /// <summary>
        /// 鱼父物体
        /// </summary>
        [SerializeField] public GameObject FishRoot;
        /// <summary>
        /// 炮组件
        /// </summary>
        [SerializeField] public GameObject Gun;
        [SerializeField] public GameObject GunBg;
        [SerializeField] public Button CloseBtn;//关闭按钮
        public Vector3 LastDirVector3;//用于存储炮管所指向最后的方向
        public List<GameObject> RoutGameObjects;//当前所有GameObject
        /// <summary>
        /// 当前应该出现的鱼和时间
        /// </summary>
        public List<Fish.Data.Fish> FishList = new List<Fish.Data.Fish>();
        /// <summary>
        /// Keyed by route index, and each value is the list of child local positions in child
        /// order.
        /// </summary>
        public Dictionary<int,List<Vector3>> RoutList = new Dictionary<int,List<Vector3>>();
        /// <summary>
        /// 当前start初始化
        /// </summary>
        protected override void OnStart()
        {
        }

        /// <summary>
        /// 主界面初始化
        /// </summary>
        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null, false);
        }

        protected override void OnRemove()
        {
        }
        private void Close()
        {
            StopAllCoroutines();
            RemoveStaticPanel();

        }
        public void VipGunShowStart(int level)
        {
            // The keys are fixed, so a second call on the same instance throws on the duplicate
            // FishIdList key and adds a second close listener.
            CloseBtn.onClick.AddListener(Close);
            FishIdList.Add(0, new fishdata(6, 60));
            FishIdList.Add(1, new fishdata(10, 50));
            FishIdList.Add(2, new fishdata(9, 45));
            FishIdList.Add(3, new fishdata(17, 40));
            FishIdList.Add(4, new fishdata(27, 40));
            GunLevel = level;
            // The sprite suffix is level plus one, so level 0 loads pao01 and paobg01.
            Gun.transform.GetComponent<Image>().sprite = ResourceManager.LoadABSprite($"Common/Lobby/Image/GunType/pao0{level + 1}");
            GunBg.transform.GetComponent<Image>().sprite = ResourceManager.LoadABSprite($"Common/Lobby/Image/GunType/paobg0{level + 1}");
            Gun.transform.GetComponent<Image>().SetNativeSize();
            GunBg.transform.GetComponent<Image>().SetNativeSize();
            StartVipShow();
        }
        private void StartVipShow()
        {
            //初始化
            //1.遍历所有指定gameobject中的路线计算坐标
            for (int i = 0; i < RoutGameObjects.Count; i++)
            {
                var AllTransEntities = new List<Transform>();
                for (int j = 0; j < this.RoutGameObjects[i].transform.childCount; j++)
                {
                    AllTransEntities.Add(this.RoutGameObjects[i].transform.GetChild(j));
                }
                var WroldWayVector3 = new List<Vector3>();
                for (int j = 0; j < AllTransEntities.Count; j++)
                {
                    WroldWayVector3.Add(AllTransEntities[j].localPosition);
                }
                RoutList.Add(i, WroldWayVector3);
            }
            StartCoroutine(CreateFish());
        }
        //遍历第一个鱼的路线并生成鱼
        IEnumerator<WaitForSeconds> CreateFish()
        {
            // Fish spawn every 0.5 s, one per route, using the fish data of the same index.
            for (int i = 0; i < RoutList.Count; i++)
            {
                Fish.Data.Fish fish = new Fish.Data.Fish(FishIdList[i].speed, FishIdList[i].id,RoutList[i], FishRoot.transform);
                FishList.Add(fish);
                yield return new WaitForSeconds(0.5f);
            }
            //2.在延迟特定时间后遍历鱼的列表，朝对方进行射击
            yield return new WaitForSeconds(1.5f);
            for (int i = 0; i < RoutList.Count; i++)
            {
                // Always aims at FishList[0] and removes it, so the targets are hit in spawn
                // order.
                Vector3 pos = FishList[0].myFishView.PointVector3 - (Vector2)Gun.transform.parent.localPosition;
                FishList.RemoveAt(0);
                pos.Normalize();//单位化向量
                // Atan2(x, y) gives the clockwise angle from up, and subtracting it from 360
                // converts it to Unity's counter-clockwise z rotation. For example, direction (1,
                // 0) gives 90 and so rotatez 270, which points right.
                float rotatez = 360 - Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg;//旋转角度
                Gun.transform.parent.eulerAngles = new Vector3(0f, 0f, rotatez);
                LastDirVector3 = pos;
                new Bullet.Bullet(Gun.transform.parent.localPosition, LastDirVector3, FishRoot.transform, (BulletTypeEnum)GunLevel);
                yield return new WaitForSeconds(1f);
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
