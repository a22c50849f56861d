/*
 * Second-level panel that lists the rooms of the game stored in EldatoHallManager.LastSelectGame.
 * OnInit fills the scroll view with that game's rooms and sets the grid spacing from the item
 * count. OnStart hides the title and back button, then after the manager's TweenTimer the list
 * slides in and both reappear. The back button slides the list out and removes the panel when the
 * tween finishes.
 */
using UnityEngine;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Common.Event;
using Assets.Scripts.Module.EldatoHall.Event;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;

namespace Assets.Scripts.Module.EldatoHall.HallErJiUi
{
    public class EldatoHalErJiPanel : NBasePanel
    {
        public Text TextRoomName;//房间文本
        public BaseScrollView ScrollViewRoom;//房间滑动
        public GameObject ObjOut;
        public GameObject Rule;

        protected override void OnStart()
        {
            TextRoomName.gameObject.SetActive(false);
            ObjOut.gameObject.SetActive(false);
            var id = AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id;
            // For game ids 5 and 30 the rule button is hidden.
            if (id == 5 || id == 30)
            {
                if (Rule != null)
                {
                    Rule.gameObject.SetActive(false);  
                }
            }
            
            TextRoomName.text = AlwaySingle<EldatoHallManager>.Instance.GetIdToGameName(AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id);
            UGUIEventTriggerListener.Get(ObjOut).onClick += OnObjOut;
            UGUIEventTriggerListener.Get(Rule).onClick += OnRule;
            // Invoke finds the method by name, so renaming AnmationTween would stop the slide-in
            // without any compile error.
            Invoke("AnmationTween", AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
            AlwaySingle<EldatoHallManager>.Instance.MoveTarget(false);
        }


        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
            ScrollViewRoom.RefreshPrefabs<Room>(AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.room,true);
            // Reaches the grid through a fixed child path, so changing the prefab hierarchy breaks
            // this lookup.
            var obj = transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<GridLayoutGroup>();
            var count = obj.transform.childCount;

            int spacing = 0;
            // Spacing by room count: 2 gives 150, 3 gives 100, 4 gives 30, and any other count
            // keeps 0.
            switch (count)
            {
                case 2:
                    spacing = 150;
                    break;
                case 3:
                    spacing = 100;
                    break;
                case 4:
                    spacing = 30;
                    break;
            }
            obj.spacing = new Vector2(spacing,0);
        }

        protected override void OnRemove()
        {
        }

        private void AnmationTween()
        {
            // Slides the list to x = 0, and OutBack overshoots slightly before settling.
            ScrollViewRoom.transform.DOLocalMoveX(0.0f, 0.5f).SetEase(Ease.OutBack);
            TextRoomName.gameObject.SetActive(true);
            ObjOut.gameObject.SetActive(true);
        }
        
        private void OnObjOut(GameObject obj)
        {
            ObjOut.gameObject.SetActive(false);
            TextRoomName.gameObject.SetActive(false);
            AlwaySingle<EldatoHallManager>.Instance.MoveTarget(true);
            // Slides the list off to x = 2000. The panel is removed only on completion, so the
            // exit animation is seen in full.
            Tweener tweener = ScrollViewRoom.transform.DOLocalMoveX(2000.0f, 0.5f);
            tweener.SetEase(Ease.OutBack);
            tweener.onComplete = () =>
            {
                RemoveStaticPanel(null, 0);
            };
        }

        private void OnRule(GameObject go)
        {
            // 显示玩法规则（服务器返回规则一地址+"type="+ 子类游戏id， 把否为横版设置为真）
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id, true);
        } 
    }
}
