/*
 * Top-right hall bar that shows the player's wallet and bank balances, shows or hides the bank,
 * registration and task buttons and two red dots, and opens the related panels. Start subscribes
 * to four named events on EldatoHallManager and to PBBindPhone on EventManager, and OnDestroy
 * removes the same five. These handlers refresh the balance text, slide the bar 1000 units right
 * or back with DOTween, or toggle the mail and registration indicators. Awake hides the task
 * button before Start runs, and Start also sends the mail list request.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Module.EldatoGongGao.Ui;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoYinHang.Ui;
using Assets.Scripts.Module.EldatoGongGao.Mananger;
using XLua;
using Assets.Loader.Scripts.UI;
using LuaFramework;
using foundation;


namespace Assets.Scripts.Module.EldatoHall.Ui
{
    public class EldatoTopRight : MonoBehaviour
    {
        public GameObject ObjAddMoengy;
        public GameObject ObjYinHang;
        public Text TextMoeney;
        public Text TextYinHang;

        public GameObject ZhuCe;
        public GameObject GongGao;
        public GameObject TeQuan;
        public GameObject HongDian;
        public GameObject MailDot;
        public GameObject Task;
        public GameObject Activity;
        

        /// <summary>
        /// This is captured in Start and used as the fixed return point for OnMoveTargetBack, so a
        /// slide out and back always ends at the starting spot.
        /// </summary>
        private Vector3 _initVector3;


        /// <summary>
        /// 开始调用
        /// </summary>
        public void Awake()
        {
            // The task button stays hidden until some caller passes true to SetBtnTaskShow.
            SetBtnTaskShow(false);
        }
        void Start()
        {
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetMoney", OnSetMoney);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("MoveTarget", OnMoveTarget);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("MoveTargetBack", OnMoveTargetBack);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("MailDot", BackMailDot);

            // The "#0.00" format keeps at least one integer digit and exactly two decimals, so
            // 1234.5 shows "1234.50" and 0.5 shows "0.50".
            TextMoeney.text = Common.Manager.CommonManager.Money.ToString("#0.00");//获取玩家钱
            TextYinHang.text = Common.Manager.CommonManager.MoneyBank.ToString("#0.00");//获取玩家储蓄钱
            // The bank button appears only when UserData.bank is at least 1000, so 999 hides it
            // and 1000 shows it. This check reads UserData.bank, not the MoneyBank value shown in
            // the text.
            ObjYinHang.SetActive(Common.Manager.CommonManager.UserData.bank >= 1000);
            UGUIEventTriggerListener.Get(GongGao).onClick += OnGongGao;//获取公告事件
            UGUIEventTriggerListener.Get(ZhuCe).onClick += OnZhuCe;
            UGUIEventTriggerListener.Get(ObjAddMoengy).onClick += OnObjAddMoengy;//获取点击增加金币事件
            UGUIEventTriggerListener.Get(TeQuan).onClick += OnTeQuan;//获取vip特权点击
            UGUIEventTriggerListener.Get(ObjYinHang).onClick += OnObjYinHang;//获取银行点击
            UGUIEventTriggerListener.Get(Task).onClick += OnTask; //任务点击
            UGUIEventTriggerListener.Get(Activity).onClick += OnActivity;//活动

            _initVector3 = transform.localPosition;//获取本地位置

            // Every listener added here has a matching removal in OnDestroy, so add and remove any
            // new event in both places.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBindPhone>(OnBackBindPhone);
            //是否显示红点
            HongDian.SetActive(!AlwaySingle<EldatoHallManager>.Instance.ZhuCeDot);
            //邮件查询
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendMailList();
        }

        /// <summary>
        /// 点击VIP特权
        /// </summary>
        /// <param name="obj"></param>
        void OnTeQuan(GameObject obj)
        {
            AlwaySingle<EldatoHallManager>.Instance.GoToVipPanel();
        }

        /// <summary>
        /// This removes the same five listeners that Start added.
        /// </summary>
        void OnDestroy()
        {
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetMoney", OnSetMoney);
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("MoveTarget", OnMoveTarget);
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("MoveTargetBack", OnMoveTargetBack);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBindPhone>(OnBackBindPhone);
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("MailDot", BackMailDot);
        }


        /// <summary>
        /// //返回邮件是否需要红点
        /// </summary>
        /// <param name="obj"></param>
        void BackMailDot(EventX obj)
        {
            // The cast expects mData to be a boxed bool, and any other type throws
            // InvalidCastException.
            bool value = (bool)obj.mData;
            MailDot.SetActive(value);
        }

        /// <summary>
        /// 收到设置金额.
        /// </summary>
        /// <param name="obj"></param>
        void OnSetMoney(EventX obj)
        {
            // These repeat the balance and bank-button steps from Start, so the display follows
            // every SetMoney event.
            TextMoeney.text = Common.Manager.CommonManager.Money.ToString("#0.00");//获取玩家钱
            TextYinHang.text = Common.Manager.CommonManager.MoneyBank.ToString("#0.00");//获取玩家储蓄钱
            ObjYinHang.SetActive(Common.Manager.CommonManager.UserData.bank >= 1000);
        }

        void OnGongGao(GameObject obj)
        {
            NuiManager.Instance.AddStaticPanel<EldatoGongGaoPanel>(typeof(EldatoGongGaoPanel), 0, 0, 0);
        }

        void OnMoveTarget(EventX obj)
        {
            // The target is computed from the position at call time, so two MoveTarget events
            // without a MoveTargetBack in between move the bar 2000 units right. The duration
            // comes from the manager's TweenTimer.
            DOTween.To(() => transform.localPosition, x => transform.localPosition = x, transform.localPosition + new Vector3(1000, 0, 0), AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
        }

        void OnMoveTargetBack(EventX obj)
        {
            // This returns to _initVector3 no matter how many MoveTarget tweens ran before it.
            DOTween.To(() => transform.localPosition, x => transform.localPosition = x, _initVector3, AlwaySingle<EldatoHallManager>.Instance.TweenTimer);
        }

        void OnBackBindPhone(EventX obj)
        {
            PBBindPhone data = (PBBindPhone)obj.mData;
            // An errorcode of 200 hides the registration button, and any other code keeps it
            // visible.
            ZhuCe.SetActive(data.errorcode != 200);
        }

        void OnZhuCe(GameObject obj)
        {
            NuiManager.Instance.AddStaticPanel<ZhuCePanel>(typeof(ZhuCePanel), 0, 0, 0);
            // This flag lives on the shared manager and Start reads it too, so the red dot stays
            // hidden after the first click, even when the bar is created again.
            AlwaySingle<EldatoHallManager>.Instance.ZhuCeDot = true;
            HongDian.SetActive(!AlwaySingle<EldatoHallManager>.Instance.ZhuCeDot);
        }

        void OnObjAddMoengy(GameObject obj)
        {
            // When GetExternalNetwork is true the add-money button opens ChongZhiPanel2, and
            // otherwise it opens ChongZhiPanel.
            if (LuaFramework.AppConst.GetExternalNetwork)
            {
                NuiManager.Instance.AddStaticPanel<ChongZhiPanel2>(typeof(ChongZhiPanel2), 0, 0, 0);
            }
            else
            {
                NuiManager.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), 0, 0, 0);
            }
        }

        void OnObjYinHang(GameObject obj)
        {
            NuiManager.Instance.AddStaticPanel<YinHangPanel>(typeof(YinHangPanel), 0, 0, 0);
        }




        /// <summary>
        /// This is public so other code can show the task button, and calling it with no argument
        /// hides it.
        /// </summary>
        public void SetBtnTaskShow(bool Value = false) {
            Task.SetActive(Value);
        }

        void OnTask(GameObject obj)
        {
           //打开任务系统
           NuiManager.Instance.AddStaticPanel<TaskPanel>(typeof(TaskPanel), 0, 0, 0);
        }

        void OnActivity(GameObject obj)
        {
            //打开活动界面
            NuiManager.Instance.AddStaticPanel<Module.EldatoActivity.Ui.ActivityPanel>(typeof(Module.EldatoActivity.Ui.ActivityPanel), 0, 0, 0);
        }
    }
}
