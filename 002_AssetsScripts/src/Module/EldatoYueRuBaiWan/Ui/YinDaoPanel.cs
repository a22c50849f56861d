/*
 * First step of a guide sequence: a panel with a looping pointer animation and two buttons that
 * both dismiss it. Dismissing records guide step 1 on the YueRuMananger singleton and in
 * PlayerPrefs, then opens YinDaoPanel2 as the next step.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class YinDaoPanel : NBasePanel
    {
        public GameObject BtnX;
        public GameObject BtnX1;

        public RectTransform rect;

        protected override void OnStart()
        {
 
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnX1).onClick += OnBtnX;
        }


        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null,false);

            // Both tweens loop forever as yoyo, reaching the target in 0.5 s and returning, until
            // the panel goes away.
            rect.DOLocalMove(new Vector3(45,-200,0),0.5f).SetLoops(-1, LoopType.Yoyo);
            rect.DOScale(new Vector3(0.8f, 0.8f, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        protected override void OnRemove()
        {

        }

        void OnBtnX(GameObject obj)
        {

            RemoveStaticPanel();
            AlwaySingle<YueRuMananger>.Instance.MyYinDaoState =1;
            // Saved at once so the recorded step persists across restarts, not only in the
            // in-memory manager.
            PlayerPrefs.SetInt("MyYinDaoStateKey", 1);
            PlayerPrefs.Save();
            Debug.Log("引导Step： "+ AlwaySingle<YueRuMananger>.Instance.MyYinDaoState);
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<YinDaoPanel2>(typeof(YinDaoPanel2));
        }

    }
}
