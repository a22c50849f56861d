/*
 * Floating reward label. Init writes the gold amount and fish name, starts an endless
 * back-and-forth tilt and destroys the object 4.5 seconds later.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Player;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Fishing.Ui
{
    public class PlayerGetGoldEffect : MonoBehaviour
    {
        public Text FishGold;//鱼金银铜
        public Text FishName;//鱼的名字

        void Start()
        {

        }

        void Update()
        {

        }

        public void Init(double gold, string fishname)
        {
            FishGold.text = gold.ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
            FishName.text = fishname;  //捕获金鱼的种类;

            //金色飘窗摇晃的动画
            FishGold.transform.localEulerAngles = new Vector3(0, 0, -15);
            // Tilts from -15 to 15 degrees on z over 0.5 seconds and back; -1 loops it until the
            // object is destroyed.
            DOTween.To(() => { return FishGold.transform.rotation; }, x => { FishGold.transform.rotation = x; }, new Vector3(0, 0, 15), 0.5f).SetLoops(-1, LoopType.Yoyo);

            Destroy(this.gameObject, 4.5f);
        }
    }
}
