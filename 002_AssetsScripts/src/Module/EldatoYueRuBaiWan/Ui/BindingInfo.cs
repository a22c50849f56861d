/*
 * Data holder carrying one integer ID for the superior-recommendation binding.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class BindingInfo
    {
        public int superiorRecommendationID;        //上级推荐ID
    }

}
