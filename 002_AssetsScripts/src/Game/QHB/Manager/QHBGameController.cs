/*
 * Turns server events for a red-envelope round into on-screen animation and UI state. Init
 * subscribes to room info, game start, game result and reconnection events, and OnReset removes
 * the same four handlers. Room info sets cost, play mode and state, and shows a waiting panel if
 * the desk is between rounds. Game start plays a banner whose end opens the envelope. Game result
 * stores MyResult and plays a banner whose end closes the envelope and then starts the coroutine
 * that shows the player's result. GameState, MyResult and GameResultGameObject carry state between
 * these handlers, so ShowGameResult relies on GameResult having stored MyResult first.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.GameTool;
using foundation;
using System.Collections;
using Assets.Scripts.Game.QHB.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.NetWork.QHB;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Game.QHB.Manager
{
    public class QHBGameController : GameSingle<QHBGameController>
    {
         #region 参数
        private Transform gameRootTransform;
       
         
        public Transform GameRootTransform
        {
            get
            {
                // gameRootTransform is never assigned here, so each access runs GameObject.Find
                // for an object named "QHBGameRoot" (QHBGameMain creates and renames it); if none
                // exists, Find returns null and reading .transform throws.
                return gameRootTransform??(GameObject.Find("QHBGameRoot").transform);
            }
        }

        /// <summary>
        /// Copied from the hall's last selected room type when room info arrives, not from the
        /// server message.
        /// </summary>
        public int GameeCost;
        /// <summary>
        /// Set to 1 in RoomWanFa4 and 5 in every other mode when room info arrives.
        /// </summary>
        public int AllowedAddCoinCout;
        /// <summary>
        /// Set from the desk state on room info, to Playing on game start and back to Wait on game
        /// result.
        /// </summary>
        public GameStateEnum GameState;
        public GameRoomWanFaEnum GameRoomWanFa; 
        #endregion
        #region 红包游戏UI
        /// <summary>
        /// Only WaitForNextGamePanel assigns this; CloseWaitPanel returns at once while it is null.
        /// </summary>
        private GameObject WaitPanel;
        public GameObject RotateCirclrGameObject;             // 转圈
        public GameObject RotateHongBaoOpenGameObject;            // 红包开
        public GameObject HongBg;                   //红包背景
        public Image OpenEffect;                // 开红包效果
        public GameObject OpenHongBg;          // 开的红包背景
        public GameObject CloseHongBg;         // 没开的红包背景
        public GameObject BoyAnimationGameObject;        // 男孩动画
        public GameObject GirlAnimationGameObject;       // 女孩动画
        #endregion

        /// <summary>
        /// Kept so GameStart can destroy the previous round's result popup when the next round
        /// begins.
        /// </summary>
        private GameObject GameResultGameObject;              // 显示自己的结果

        /// <summary>
        /// Stored by GameResult before the result animation starts; ShowGameResult reads it only
        /// after the whole animation chain ends.
        /// </summary>
        public QHBPBHongBaoResult MyResult;          // 接收自己的领取结果


        #region 初始化游戏

        /// <summary>
        /// Paired with OnReset, which removes exactly these handlers by the same event names.
        /// </summary>
        protected override void Init()
        {
            QHBGameManager.Instance.addEventListener("RoomInfo", RoomInfo, 0);
            QHBGameManager.Instance.addEventListener("GameResult", GameResult, 0);
            QHBGameManager.Instance.addEventListener("GameStart", GameStart, 0);
            NetWorkManager.Instance.addEventListener("ReconnectionGame", ReConectMessage, 0);
        }


        // 获取到服务器房间信息，初始化UI
        private void RoomInfo(EventX obj)
        {
            QHBPBRoomInfo roomInfo = (QHBPBRoomInfo) obj.mData;
            InitUI();
            // Cost and play mode come from the room type picked in the hall; only deskState is
            // taken from the server's room info.
            GameeCost = EldatoHallManager.Instance.LastSelectRoomType.bottomNote;
            GameState = (GameStateEnum) roomInfo.deskState;
            GameRoomWanFa = (GameRoomWanFaEnum) EldatoHallManager.Instance.LastSelectRoomType.roomType;
            if (GameRoomWanFa == GameRoomWanFaEnum.RoomWanFa4)
            {
                AllowedAddCoinCout = 1;
            }
            else
            {
                AllowedAddCoinCout = 5;
            }
            Debug.Log("进入游戏，游戏状态："+GameState.ToString()+",游戏房间;"+GameRoomWanFa.ToString());
            // Only Wait and Playing are handled; any other desk state leaves the spinner effect as
            // it is and shows no wait panel.
            switch (GameState)
            {
                case GameStateEnum.Wait:
                    WaitForNextGamePanel();
                    RotateCirclrGameObject.transform.GetComponent<UIEffect>().enabled = false;
                    break;
                case GameStateEnum.Playing:
                    RotateCirclrGameObject.transform.GetComponent<UIEffect>().enabled = true;
                    break;
            }
        }

        //重新连接
        private void ReConectMessage(EventX obj)
        {
            // Both singleton instances are destroyed before the QHB scene is loaded again.
            Destroy(QHBGameManager.Instance);
            Destroy(QHBGameController.Instance);
            SceneManager.LoadScene("QHB");
        }

        protected override void OnReset()
        {
            QHBGameManager.Instance.removeEventListener("RoomInfo", RoomInfo);
            QHBGameManager.Instance.removeEventListener("GameResult", GameResult);
            QHBGameManager.Instance.removeEventListener("GameStart", GameStart);
            NetWorkManager.Instance.removeEventListener("ReconnectionGame", ReConectMessage);
        }

        public void Update()
        {
        }
        #endregion

        #region 红包小游戏UI和功能
        public void InitUI()
        {
            NuiManager.Instance.AddStaticPanel<QHBPlayerPanel>(typeof(QHBPlayerPanel));
        }

        #region 游戏开始返回和开始动画

        // 收到游戏开始消息
        private void GameStart(EventX obj)
        {
            QHBGameStart selectScoreRange = (QHBGameStart)obj.mData;
            GameState = GameStateEnum.Playing;
            // Clears the previous result popup so it does not remain on screen over the new round.
            if (GameResultGameObject!=null)
            {
                Destroy(GameResultGameObject);
            }
            RotateCirclrGameObject.transform.GetComponent<UIEffect>().enabled = true;
            // Does nothing when the player joined during a round and no wait panel was shown.
            CloseWaitPanel();
            GameStartAnima();
            AudioManager.Instance.PlayAloneSound("Game/QHB/Audio/start");
        }
       
        #endregion

        #region 游戏结果和结果动画

        //访问游戏结果
        private void GameResult (EventX obj)
        {
            QHBPBHongBaoResult result = (QHBPBHongBaoResult)obj.mData;
            MyResult = result;
            Debug.Log("彩池总金额：" + result.total);
            GameState = GameStateEnum.Wait;
            RotateCirclrGameObject.transform.GetComponent<UIEffect>().enabled = false;
            GameResultAnima();
            AudioManager.Instance.PlayAloneSound("Game/QHB/Audio/hongbaolaile");
        }
        #endregion

        #region 等待下一局提示消息
        //进入等待界面
        private void WaitForNextGamePanel()
        {
            // Parented to the game root's parent so it sits beside the root rather than inside it;
            // it slides in from x = 1200 to the centre over 0.5 s.
            WaitPanel = GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/QHBWaitPanel"));
            WaitPanel.transform.SetParent(GameRootTransform.parent);
            WaitPanel.transform.localScale = Vector3.one;
            WaitPanel.transform.localPosition = Vector3.zero;
            WaitPanel.GetComponent<QHBAnimation>().TargetAnimation(new Vector2(1200,0), new Vector2(0, 0), 0.5f).SetEase(Ease.OutBack, 1f);
        }

        //关闭等待提示界面
        private void CloseWaitPanel()
        {
            if (WaitPanel == null)
                return;
            // Mirrors the entry by sliding from the centre to x = -1200. The object is destroyed
            // only on completion, after which Unity's overloaded == makes WaitPanel compare equal
            // to null.
            Tweener tweener = WaitPanel.GetComponent<QHBAnimation>().TargetAnimation(new Vector2(0, 0), new Vector2(-1200, 0),0.5f);
            tweener.SetEase(Ease.InBack, 1f);
            tweener.onComplete = () =>
            {
                Destroy(WaitPanel);
            };
        }
        #endregion

        #region 开始和结果动画

        //游戏开始动画
        void GameStartAnima()
        {
            // The banner slides in for 0.5 s, holds for 0.5 s, then opens the envelope and slides
            // out for 0.5 s before being destroyed, about 1.5 s in all.
            GameObject start =
              GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/GameStartAnima"));
            start.transform.SetParent(GameRootTransform.parent);
            start.transform.localScale = Vector3.one;
            start.transform.localPosition = Vector3.zero;
            QHBAnimation anima = start.GetComponent<QHBAnimation>();
            Tweener tweener = anima.TargetAnimation(new Vector2(1200, 0), new Vector2(0, 0), 0.5f);
            tweener.SetEase(Ease.OutBack, 1f);
            tweener.onComplete = () =>
            {
                // Scaling to Vector3.one when the scale is already one changes nothing, so this
                // tween only serves as a 0.5 s pause before the next step.
                start.transform.DOScale(Vector3.one, 0.5f).onComplete = () =>
                {
                    OpenHongBaoUI();
                    Tweener t= anima.TargetAnimation(new Vector2(0, 0), new Vector2(-1200, 0), 0.5f);
                    t.SetEase(Ease.InBack, 2f);
                    t.onComplete = () =>
                    {
                        Destroy(start);
                    };
                };
            };
        }

        //游戏结果动画
        void GameResultAnima()
        {
            // Uses the same slide-in, hold and slide-out timing as GameStartAnima, but the
            // envelope is closed only after the banner has left the screen.
            GameObject animation =
                 GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/GameResultAnima"));
            animation.transform.SetParent(GameRootTransform.parent);
            animation.transform.localScale = Vector3.one;
            animation.transform.localPosition = Vector3.zero;
            QHBAnimation anima = animation.GetComponent<QHBAnimation>();
            Tweener tweener = anima.TargetAnimation(new Vector2(1200, 0), new Vector2(0, 0), 0.5f);
            tweener.SetEase(Ease.OutBack, 1f);
            tweener.onComplete = () =>
            {
                animation.transform.DOScale(Vector3.one, 0.5f).onComplete = () =>
                {
                    Tweener t = anima.TargetAnimation(new Vector2(0, 0), new Vector2(-1200, 0), 0.5f);
                    t.SetEase(Ease.InBack, 2f);
                    t.onComplete = () =>
                    {

                        CloseHongBaoUI();
                        Destroy(animation);
                    };
                };
            };
        }
        #endregion

        #region 关闭红包
        //关闭红包设置
        void CloseHongBaoUI()
        {
            // Moves the two figures out to ±300, away from the ±250 positions that OpenHongBaoUI
            // sets.
            BoyAnimationGameObject.transform.DOLocalMoveX(-300, 0.5f);
            GirlAnimationGameObject.transform.DOLocalMoveX(300, 0.5f);
            OpenHongBg.SetActive(false);
            CloseHongBg.SetActive(true);
            OpenEffect.enabled = true;
             // Five 0.15 s yoyo loops pulse the envelope toward 0.8 scale. With an odd loop count
             // it ends at 0.8 after 0.75 s, and only then does the flip start.
             var tweener =HongBg.transform.DOScale(Vector3.one*0.8f, 0.15f).SetLoops(5,LoopType.Yoyo);
            tweener.onComplete = () =>
            {
                // The parent turns -180° about X over 0.35 s while the envelope grows to 1.1,
                // which plays as the envelope flipping open.
                CloseHongBg.transform.parent.DOLocalRotate(new Vector3(-180, 0, 0), 0.35f);
                OpenHongBaoEffect();
                HongBg.transform.DOScale(Vector3.one*1.1f, 0.35f).onComplete = () =>
                {
                    OpenEffect.enabled = false;
                    // Hides the envelope and restores the parent's scale and rotation so the next
                    // OpenHongBaoUI starts from a neutral pose.
                    HongBg.SetActive(false);
                    HongBg.transform.parent.localScale = Vector3.one;
                    CloseHongBg.transform.parent.localEulerAngles = Vector3.zero;
                 
                    // The result popup is shown only at the very end of the close sequence.
                    StartCoroutine(ShowGameResult());
                };
            };
        }

        //开红包特效
        void OpenHongBaoEffect()
        {
            GameObject openeffect =
                  GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/OpenEffect"));
            // Unlike the banners, this effect is placed inside the game root; it destroys itself
            // when its sprite animation reports completion.
            openeffect.transform.SetParent(GameRootTransform);
            openeffect.transform.localPosition=Vector3.zero;
            openeffect.transform.localScale=Vector3.one;
            openeffect.GetComponent<UGUISpriteAnimation>().PlayCompleteAction = () =>
            {
                Destroy(openeffect);
            };
        } 
        #endregion

        #region 开启红包
        // 设置打开红包面板
        private  void OpenHongBaoUI()
        {
            BoyAnimationGameObject.transform.DOLocalMoveX(-250, 0.5f);
            GirlAnimationGameObject.transform.DOLocalMoveX(250, 0.5f);
            HongBg.SetActive(true);
            OpenHongBg.SetActive(true);
            CloseHongBg.SetActive(false);
        }
        #endregion

        #region 展示游戏结果

        // 显示自己的游戏结果
        private IEnumerator ShowGameResult()
        {
            // Waits for the end of the current frame before creating the popup.
            yield return new WaitForEndOfFrame();
            GameResultGameObject =
                GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/ShowMyResult"));
            GameResultGameObject.transform.SetParent(GameRootTransform);
            GameResultGameObject.transform.localPosition = Vector3.zero;
            GameResultGameObject.transform.localScale = Vector3.one;
            GameResultGameObject.GetComponent<QHBShowMyResult>().SetLuckData(MyResult.lucky,MyResult.luckmoney);
            // RoomWanFa4 passes the whole result and the user data to SetMyLuckResult; every other
            // mode passes the selfResult list to SetMyResultData.
            if (GameRoomWanFa!=GameRoomWanFaEnum.RoomWanFa4)
            {
                GameResultGameObject.GetComponent<QHBShowMyResult>().SetMyResultData(MyResult.selfResult.toList());
            }
            else
            {
                GameResultGameObject.GetComponent<QHBShowMyResult>().SetMyLuckResult(MyResult,CommonManager.UserData);
            }
        }
        #endregion

        #region 游戏暂停

        /// <summary>
        /// Regaining focus always reloads the QHB scene; losing focus only logs.
        /// </summary>
        void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                SceneManager.LoadScene("QHB");
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }
        #endregion
        #endregion
    }
}
