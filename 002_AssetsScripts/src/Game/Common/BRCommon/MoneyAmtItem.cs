/*
 * Holds references, set from outside, for a money amount item: two UGUIBigShallow components, a
 * particle system, and separate objects for added and reduced money.
 */
using Assets.Scripts.Module.Tool.iOSTool;
using UnityEngine;

namespace Assets.Scripts.Game.Common.BRCommon
{
    public class MoneyAmtItem : MonoBehaviour
    {
        public UGUIBigShallow UGUIBigShallow_1;
        public UGUIBigShallow UGUIBigShallow_2;
        public ParticleSystem ParticleSystem_;

        public GameObject AddMoney;
        public GameObject reduceMoney;
    }
}
