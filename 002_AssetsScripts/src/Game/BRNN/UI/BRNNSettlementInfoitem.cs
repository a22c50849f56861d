/*
 * Fills one settlement row with a frame sprite, an icon sprite, the numeric name as text and a
 * signed amount with two decimals.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BRNN.UI
{
    /// <summary>
    /// 百人牛牛结算排行
    /// </summary>
    public class BRNNSettlementInfoitem : MonoBehaviour
    {
        public Image frale_;
        public Image Icon_;
        public Text Name;
        public Text Money;

        public void SetInfoData(Sprite frale_vip,Sprite icon_vip,long name,float money)
        {
            Icon_.sprite = icon_vip;
            frale_.sprite = frale_vip;
            Name.text = name.ToString();
            // Only positive amounts get a "+", so 12.5 shows "+12.50", while 0 shows "0.00" and -3
            // shows "-3.00" through the format's own minus sign.
            if (money > 0)
            {
                Money.text = "+" + money.ToString("#0.00");
            }
            else
            {
                Money.text = money.ToString("#0.00");
            }
            
        }
    }
}
