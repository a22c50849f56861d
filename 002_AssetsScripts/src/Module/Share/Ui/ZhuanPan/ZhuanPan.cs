/*
 * Runs the lucky-wheel panel. On start it subscribes to the manager's RefreshInit, RefreshNumber
 * and ZhuanPanChouJiang events, requests the draw count and the award list, and loops the border
 * light. Clicking StartChouJiang asks the manager for a draw. The ZhuanPanChouJiang event then
 * updates the count, spins to the manager's award index and requests the winner list again. The
 * spin steps the pointer through fixed angles and plays the award flash. onCompleteRoll then
 * clears the running and pending flags, calls GetJiangPin and restores the border light.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Share.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;
using Assets.Loader.Scripts.Logic;
using Assets.Loader.Scripts.UI;
using foundation;

namespace Assets.Scripts.Module.Share.Ui.ZhuanPan
{
    /// <summary>
    /// 幸运大转盘
    /// </summary>
    public class ZhuanPan : MonoBehaviour
    {
        /// <summary>
        /// 奖项列表
        /// </summary>
        public List<ZhuanPanItem> ZhuanPanList;

        /// <summary>
        /// Z轴旋转物体
        /// </summary>
        public RectTransform ZhenGameObject;

        /// <summary>
        /// 奖品图片
        /// </summary>
        public Image awardImg;

        /// <summary>
        /// 奖品图片序列
        /// </summary>
        public Sprite[] awardSprite;

        /// <summary>
        /// 边框动画
        /// </summary>
        public Image lightImg;

        /// <summary>
        /// 边框动画序列
        /// </summary>
        public Sprite[] lightSprite;

        /// <summary>
        /// 中心点动画
        /// </summary>
        public Image lightCenterImg;

        /// <summary>
        /// 中心点动画序列
        /// </summary>
        public Sprite[] lightCenterSprite;

        /// <summary>
        /// 抽奖
        /// </summary>
        public GameObject StartChouJiang;

        /// <summary>
        /// x几次转盘
        /// </summary>
        public Text NumberDraw;

        /// <summary>
        /// 每个奖项对应的转动角度
        /// </summary>
        private float[] RotIndex = new float[]{355, 310, 265, 222, 177, 132, 88, 42};

        /// <summary>
        /// True from StartInItem until onCompleteRoll; it blocks a second spin, and OnDestroy uses
        /// it to tell whether the player left mid-spin.
        /// </summary>
        private bool _isRuning;

        // Use this for initialization
        private void Start()
        {
            UGUIEventTriggerListener.Get(StartChouJiang).onClick += OnStartChouJiang;
            ZhuanPanMananger.Instance.addEventListener("RefreshInit", RefreshInit);
            ZhuanPanMananger.Instance.addEventListener("RefreshNumber", RefreshNumber);
            ZhuanPanMananger.Instance.addEventListener("ZhuanPanChouJiang", ZhuanPanChouJiang);

            //请求转盘次数
            ZhuanPanMananger.Instance.SendZhuanPanNumber();
            ZhuanPanMananger.Instance.SendZhuanPanList();

            // The count shows x0 until RefreshNumber arrives.
            Init();
        }

        private void Init()
        {
            NumberDraw.text = "x0";
            StartCoroutine(OnLightAnim(lightImg, lightSprite));
        }

        private void OnDestroy()
        {
            ZhuanPanMananger.Instance.removeEventListener("RefreshInit", RefreshInit);
            ZhuanPanMananger.Instance.removeEventListener("RefreshNumber", RefreshNumber);
            ZhuanPanMananger.Instance.removeEventListener("ZhuanPanChouJiang", ZhuanPanChouJiang);

            //是否正在抽奖
            if (ZhuanPanMananger.Instance.IsChouJiangPending)
            {
                // A pending draw is cleared when the panel closes; the message appears only if the
                // spin animation had already started.
                ZhuanPanMananger.Instance.IsChouJiangPending = false;

                //如果还在运行的话
                if (_isRuning)
                {
                    UGUITool.ShowSingleMessage("您在转盘抽奖中提前退出了，但是奖励还给会发送给您");
                }
            }
        }

        /// <summary>
        /// 刷新初始化
        /// </summary>
        private void RefreshInit(EventX obj)
        {
            for (int j = 0; j < ZhuanPanList.Count; j++)
            {
                var zhuanPanItem = ZhuanPanList[j];

                // Every wheel slot needs an award at the same index. The first missing one reports
                // an error and pops the panel, leaving the earlier slots already filled.
                if (ZhuanPanMananger.Instance.ZhuanPanList == null ||
                    ZhuanPanMananger.Instance.ZhuanPanList.PhpLoaderData == null ||
                    ZhuanPanMananger.Instance.ZhuanPanList.PhpLoaderData.data == null ||
                    ZhuanPanMananger.Instance.ZhuanPanList.PhpLoaderData.data.awards == null ||
                    ZhuanPanMananger.Instance.ZhuanPanList.PhpLoaderData.data.awards.Length <= j)
                {
                    UGUITool.ShowSingleMessage("获取后台数据错误");
                    NuiManager.Instance.Pop();
                    return;
                }
                var award = ZhuanPanMananger.Instance.ZhuanPanList.PhpLoaderData.data.awards[j];
                zhuanPanItem.InitZhuanPanItem(award.title, award.imageUrl);
            }
        }

        /// <summary>
        /// 刷新转盘次数
        /// </summary>
        private void RefreshNumber(EventX obj)
        {
            // Shows the remaining draws, e.g. chanceNum 3 becomes x3.
            NumberDraw.text = "x" + ZhuanPanMananger.Instance.ZhuanPanNumber.PhpLoaderData.data.chanceNum;
        }

        /// <summary>
        /// 抽奖成功
        /// </summary>
        /// <param name="obj"></param>
        private void ZhuanPanChouJiang(EventX obj)
        {
            if (ZhuanPanMananger.Instance.ZhuanPanChouJiang == null)
                return;

            var data = ZhuanPanMananger.Instance.ZhuanPanChouJiang.PhpLoaderData;

            if (data == null || data.data == null)
            {
                return;
            }

            NumberDraw.text = "x" + data.data.chanceNum;
            // Spins to the award index the manager chose, landing on it five times before
            // stopping.
            StartInItem(ZhuanPanMananger.Instance.GetIndexAward(), 5);

            ZhuanPanMananger.Instance.SendWinning();

        }
        /// <summary>
        /// 开始转动
        /// </summary>
        public void StartInItem(int index, int number)
        {
            // Clamps the index into the slot range: -1 becomes 0, and with 8 slots 9 becomes 7.
            if (index < 0)
            {
                index = 0;
            }

            if (index > ZhuanPanList.Count - 1)
            {
                index = ZhuanPanList.Count - 1;
            }

            // A second spin is rejected with a message while one is running.
            if (_isRuning)
            {
                UGUITool.ShowMessageLog(101);
                return;
            }

            _isRuning = true;

            // Resets the rotation so every spin starts from angle zero.
            ZhenGameObject.localEulerAngles = Vector3.zero;

            StopCoroutine(OnLightAnim(lightImg, lightSprite));
            // The centre light loops during the spin until StopAllCoroutines in onCompleteRoll
            // ends it.
            StartCoroutine(OnLightAnim(lightCenterImg, lightCenterSprite));
            StartCoroutine(OnStartAnim(index, number));
        }

        private void OnStartChouJiang(GameObject obj)
        {
            //请求抽奖
            ZhuanPanMananger.Instance.SendRequestForLottery();
        }
        //循环播放灯光动画
        private IEnumerator OnLightAnim(Image img, Sprite[] lightSp)
        {
            // Each frame waits 0.8 s before it is shown; after the last sprite the index wraps to
            // 0, and the loop runs until the coroutine is stopped.
            int i = 0;
            img.gameObject.SetActive(true);

            while (true)
            {
                while (i < lightSp.Length)
                {
                    yield return new WaitForSeconds(.8f);
                    img.sprite = lightSp[i];
                    i++;
                }

                i = 0;
            }
        }
        //开始转动抽奖
        private IEnumerator OnStartAnim(int index, int count)
        {
            // switchLoop counts how often the pointer has landed on index; realIndex is the
            // current RotIndex slot.
            var switchLoop = 0;
            var realIndex = 0;
            bool stop = false;

            // Hides the border light and shows the pointer highlight child while spinning.
            this.lightImg.gameObject.SetActive(false);
            ZhenGameObject.GetChild(0).gameObject.SetActive(true);
            while (switchLoop < count)
            {
                if (!stop)
                {
                    // Steps take 0.05 s while fast and 0.12 s once stop is set.
                    yield return new WaitForSeconds(.05f);
                }
                else
                {
                    yield return new WaitForSeconds(.12f);
                }

                // The angle is set before the landing check, so the last angle shown is
                // RotIndex[index]. Example with index 2 and count 5: steps 0, 1, 2 give the first
                // landing at 265. After the fourth landing switchLoop is 4, equal to count - 1, so
                // steps slow down, and the fifth landing at 265 ends the loop.
                ZhenGameObject.localRotation = Quaternion.Euler(new Vector3(0, 0, RotIndex[realIndex]));

                if (index == realIndex)
                {
                    switchLoop++;
                }

                realIndex++;

                // Wraps back to the first angle after the eighth.
                if (realIndex >= RotIndex.Length)
                {
                    realIndex = 0;
                }

                if (switchLoop == count - 1)
                {
                    stop = true;
                }
            }

            yield return new WaitForSeconds(0.03f);
            // Hides the highlight; the award flash then shows one frame every 0.06 s.
            ZhenGameObject.GetChild(0).gameObject.SetActive(false);
            awardImg.gameObject.SetActive(true);
            switchLoop = 0;

            while (switchLoop < awardSprite.Length)
            {
                yield return new WaitForSeconds(0.06f);
                awardImg.sprite = awardSprite[switchLoop];
                switchLoop++;
            }

            yield return new WaitForSeconds(0.2f);
            // Finishes 0.2 s after the last flash frame.
            onCompleteRoll();
            yield break;
        }
        //当抽完奖时
        public void onCompleteRoll()
        {
            awardImg.gameObject.SetActive(false);
            _isRuning = false;

            ZhuanPanMananger.Instance.IsChouJiangPending = false;
            ZhuanPanMananger.Instance.GetJiangPin();
            // Stops the centre-light loop and any other coroutine on this component before the
            // border light restarts.
            StopAllCoroutines();
            StartCoroutine(OnLightAnim(lightImg, lightSprite));
        }
    }
}
