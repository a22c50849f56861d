/*
 * One ticker row: the RectTransform that ZhongJiang tweens and wraps, and the Text it rewrites.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Share.Ui.ZhongJiang
{
    public class ZhongJiangItem : MonoBehaviour
    {
        //变位置
        public RectTransform MyRectTransform;
        //变数据
        public Text MyText;
    }
}
