/*
 * Shows one tie-result marker: SetData loads the Image's sprite from the HH folder, using the name
 * LHDManger returns for _type, and shows the Icon child only for the last entry.
 */
using Assets.Scripts.Core.UI;

using Assets.Scripts.Game.LongHuDou.Manger;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.LongHuDou
{
    /// <summary>
    /// 和的中奖结果标识
    /// </summary>
    public class HHResult : MonoBehaviour
    {
        public GameObject Icon;

        private Image m_Image;

        private void Awake()
        {
            m_Image = transform.GetComponent<Image>();
        }

        public void SetData(int _type, bool IsLast = false,bool isActive = true)
        {
            // When isActive is false only the Image is hidden; its sprite and the Icon child keep
            // their earlier state.
            m_Image.enabled = isActive;
            if (!isActive) return;
            m_Image.sprite = ResourceManager.LoadABSprite("Common/Chip/HH/" + GameSingle<LHDManger>.Instance.SpecialCardType(_type));
            Icon.SetActive(IsLast);          
        }
    }
}
