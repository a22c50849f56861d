/*
 * Shows a win banner: it plays a start sound, counts MoneyText up to money through UIEffect and
 * sets WinImage to TypeSprites[type], where type must be a valid index. After five seconds it
 * plays an end sound and destroys its own GameObject. Each SetParticleSystem call starts its own
 * End coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.GameTool;
using Assets.Scripts.Manager.Audio;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.UI
{
    public class CSDWinMoney : MonoBehaviour
    {
        public Sprite[] TypeSprites;
        public Image WinImage;
        public Text MoneyText;

        public void SetParticleSystem(int money, int type)
        {
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/big_start", gameObject);
            MoneyText.GetComponent<UIEffect>().StartJumpToTarget(money, "#0.00", 0.05f, null);
            WinImage.sprite = TypeSprites[type];
            WinImage.SetNativeSize();
            StartCoroutine(End());
        }

        IEnumerator End()
        {
            yield return new WaitForSeconds(5f);
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/big_end");
            Destroy(gameObject);
        }
    }
}
