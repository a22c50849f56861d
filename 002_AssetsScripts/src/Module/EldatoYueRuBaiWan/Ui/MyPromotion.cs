/*
 * Wrapper holding one PerformanceDetails object for the promotion performance view.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class MyPromotion
    {
        public PerformanceDetails performanceDetails;    //推广业绩详情
    }
}
