/*
 * Applies a preset text color to the Text on the same GameObject. When the inspector asks for
 * them, it also adds or reuses a gradient and a circle outline effect, set from the same presets.
 * Awake reads the serialized choices once, so later inspector changes have no effect until
 * SetColot is called at runtime. GetColor32 turns each preset into an opaque Color32.
 */
using Assets.Scripts.Module.Common.Ui.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tool
{
    public class CommonColorTxt : MonoBehaviour
    {
        /// <summary>
        /// Preset colors chosen in the inspector; their RGB values come from the switch in
        /// GetColor32, not from the member names.
        /// </summary>
        public enum SetColor
        {
            Cffffff,
            C7f3c14,
            C096558,
            C135c27,
            C066350,
            C4e4e4e,
            Cb5f7fb,
            Cf5fdff,
            C0c5389,
            C2755a3,
            C008066,
            C005348,
            C013d2b,
            C98c0b8,
            C007f6e,
            C026a20,
            C933b01,
            C008976,
            C14796F,
        }

        public SetColor Txtcolor;

        public bool AddCircleOutline;

        public SetColor Outlinecolor;
        /// <summary>
        /// Outline offset in UI units, used for both axes.
        /// </summary>
        public float OutlineSize;

        public bool AddUiCustomTextGradient;
        public SetColor TopColor;
        public SetColor BottomColor;
        private Text _txt;

        private CircleOutline _CircleOutline;

        private UiCustomTextGradient _UiCustomTextGradient;

        void Awake()
        {
            // A Text component must be on this GameObject, or the color assignment below throws.
            _txt = GetComponent<Text>();
            _txt.color = GetColor32(Txtcolor);

            if (AddUiCustomTextGradient)
            {
                // Reuses a gradient component already on the object so that a second one is not
                // added.
                _UiCustomTextGradient = GetComponent<UiCustomTextGradient>();

                if (_UiCustomTextGradient == null)
                {
                    _UiCustomTextGradient = gameObject.AddComponent<UiCustomTextGradient>();
                }


                _UiCustomTextGradient.TopColor = GetColor32(TopColor);
                _UiCustomTextGradient.BottomColor = GetColor32(BottomColor);
            }

            if (AddCircleOutline)
            {
                _CircleOutline = GetComponent<CircleOutline>();

                if (_CircleOutline == null)
                {
                    _CircleOutline = gameObject.AddComponent<CircleOutline>();
                }

                _CircleOutline.effectColor = GetColor32(Outlinecolor);
                // X is positive and Y is negative: an OutlineSize of 2 gives an offset of (2, -2).
                _CircleOutline.effectDistance = new Vector2(OutlineSize, -OutlineSize);
            }

        }

        /// <summary>
        /// Example: C7f3c14 returns (127, 60, 20, 255). Alpha is always 255, and the default branch
        /// gives white for any integer cast to SetColor that has no case.
        /// </summary>
        private Color32 GetColor32(SetColor _SetColor)
        {
            switch (_SetColor)
            {
                case SetColor.Cffffff:
                    return new Color32(255, 255, 255, 255);
                case SetColor.C7f3c14:
                    return new Color32(127, 60, 20, 255);
                case SetColor.C096558:
                    return new Color32(9, 101, 88, 255);
                case SetColor.C135c27:
                    return new Color32(19, 92, 39, 255);
                case SetColor.C066350:
                    return new Color32(6, 99, 80, 255);
                case SetColor.C4e4e4e:
                    return new Color32(78, 78, 78, 255);
                case SetColor.Cb5f7fb:
                    return new Color32(181, 247, 251, 255);
                case SetColor.Cf5fdff:
                    return new Color32(245, 253, 255, 255);
                case SetColor.C0c5389:
                    return new Color32(12, 83, 137, 255);
                case SetColor.C2755a3:
                    return new Color32(39, 85, 163, 255);
                case SetColor.C008066:
                    return new Color32(0, 130, 120, 255);
                case SetColor.C005348:
                    return new Color32(0, 85, 52, 255);
                case SetColor.C013d2b:
                    return new Color32(16, 61, 43, 255);
                case SetColor.C98c0b8:
                    return new Color32(152, 192, 184, 255);
                case SetColor.C007f6e:
                    return new Color32(0, 127, 110, 255);
                case SetColor.C026a20:
                    return new Color32(2, 106, 32, 255);
                case SetColor.C933b01:
                    return new Color32(147, 59, 1, 255);
                case SetColor.C008976:
                    return new Color32(0, 137, 118, 255);
                case SetColor.C14796F:
                    return new Color32(20, 121, 111, 255);
                default:
                    return new Color32(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// Changes the text and outline colors at runtime and must run after Awake, which sets
        /// _txt. The outline part applies only if Awake found or added a CircleOutline, which
        /// happens only when AddCircleOutline was set; otherwise the line color and flag are
        /// ignored. The gradient is not changed.
        /// </summary>
        public void SetColot(SetColor _SetTxtColor, SetColor _SetlineColor, bool _showlineColor = true)
        {
            _txt.color = GetColor32(_SetTxtColor);

            if (_CircleOutline != null)
            {
                _CircleOutline.enabled = _showlineColor;
                _CircleOutline.effectColor = GetColor32(_SetlineColor);
            }
        }
    }

}
