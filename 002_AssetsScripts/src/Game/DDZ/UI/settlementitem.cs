/*
 * Fills one row of the DDZ result table. The base stake and gold change are shown as the stored
 * values divided by 1000, the multiplier text is shown as given, and a marker image appears only
 * when the caller flags the row.
 */
namespace Assets.Scripts.Game.DDZ.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using Assets.Scripts.Core;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Common.Card;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.NetWork.Common;
    using Assets.Scripts.NetWork.DDZ;
    
    using foundation;

    public class settlementitem : MonoBehaviour
    {
        // -------------------------------------------------------------------------
        public Text Name;
        public Text Difen;
        public Text Beishu;
        public Text Glod;

        public Image Dizhu;
        // -------------------------------------------------------------------------
        public void Initialization(string name_,int difen_ ,string beishu_ ,long glod_ ,bool isdizhu_ =false)
        {

            Name.text = name_;
            // Divided as a double with default formatting, so 5000 shows "5" and 2500 shows "2.5".
            Difen.text = (difen_/1000.0).ToString();
            Beishu.text = beishu_;
            Glod.text = Except(glod_);
            Dizhu.gameObject.SetActive(isdizhu_);
        }

        // -------------------------------------------------------------------------
        public string Except(long value)
        {
            // Divides by 1000 as a float and always formats with two decimals, so -1500 gives
            // "-1.50" and 0 gives "0.00".
            float result = value / 1000f;
            return result.ToString("#0.00");
        }
    }
}
