/*
 * Makes one chip button in the bet selector. Awake adds a Toggle and a hidden selection-ring
 * child, and Start joins the Toggle to the ToggleGroup on the grandparent. SetBetItemDate must run
 * before any click, because it saves the resting position and the chip data. Turning the toggle on
 * lifts the chip, shows the ring and dispatches "ChooseChip" with the chip data, while
 * SetBetsState greys out chips that cannot be bet.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Configjson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG
{
    public class BetItem : MonoBehaviour
    {
        private Image Img;

        public int BetsValue;

        public int ID;

        private ConfigJson ChipData;

        public Toggle m_Toggle;

        public GameObject m_Subobject;

        private Vector3 m_pos;

        private void Awake()
        {
            // The Toggle is created here rather than found, and its listener sends each value
            // change to OnToggleClick.
            this.m_Toggle = base.gameObject.AddComponent<Toggle>();
            this.Img = base.GetComponent<Image>();
            this.m_Toggle.onValueChanged.AddListener(delegate (bool value)
            {
                this.OnToggleClick(value);
            });
            this.m_Subobject = new GameObject("chip_select");
            this.m_Subobject.transform.SetParent(base.gameObject.transform);
            this.m_Subobject.transform.localScale = Vector3.one;
            this.m_Subobject.transform.localPosition = Vector3.zero;
            this.m_Subobject.SetActive(false);
            this.m_Subobject.AddComponent<Image>().sprite = ResourceManager.LoadABSprite("Common/Chip/Image/chip_select");
            this.m_Subobject.GetComponent<RectTransform>().sizeDelta = new Vector2(123f, 123f);
        }

        private void Start()
        {
            this.m_Toggle.group = base.transform.parent.parent.GetComponent<ToggleGroup>();
        }

        public void SetBetItemDate(ConfigJson ConfigJson_, bool _IsBets, int id)
        {
            this.m_pos = base.transform.localPosition;
            this.ChipData = ConfigJson_;
            // Integer division: an amount of 5000 gives 5, and 1500 gives 1.
            this.BetsValue = ConfigJson_.amount / 1000;
            this.SetBetsState(_IsBets);
            // Stores a one-based ID, so index 0 becomes 1.
            this.ID = id + 1;
        }

        public void OnToggleClick(bool value)
        {
            foreach (BetItem betItem in Object.FindObjectsOfType<BetItem>())
            {
                if (betItem.m_Subobject.activeSelf)
                {
                    betItem.m_Subobject.SetActive(false);
                    base.transform.localPosition = this.m_pos;
                }
            }
            if (value)
            {
                // Lifts the chip 10 units above the resting position saved by SetBetItemDate;
                // before that call m_pos is the zero vector.
                base.transform.localPosition = this.m_pos + new Vector3(0f, 10f, 0f);
                AlwaySingle<EventManager>.Instance.simpleDispatch("ChooseChip", this.ChipData);
            }
            else
            {
                base.transform.localPosition = this.m_pos;
            }
            if (this.m_Subobject != null)
            {
                this.m_Subobject.SetActive(value);
                return;
            }
        }

        public void SetBetsState(bool Value)
        {
            if (Value)
            {
                this.m_Toggle.enabled = true;
                this.Img.color = new Color(1f, 1f, 1f, 1f);
                return;
            }
            this.Img.color = new Color(1f, 1f, 1f, 0.5f);
            this.m_Toggle.enabled = false;
            // If the toggle was on, clearing isOn fires onValueChanged, so OnToggleClick(false)
            // drops the chip back and hides the ring.
            this.m_Toggle.isOn = false;
        }

        public void ActiveSendData()
        {
            // Re-sends the chip data under the same event name a click uses, without changing the
            // toggle or position.
            AlwaySingle<EventManager>.Instance.simpleDispatch("ChooseChip", this.ChipData);
        }
    }
}
