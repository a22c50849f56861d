// Stand-in for Unity's UI (UnityEngine.UI): components keep their state and raise their events
// (Button.onClick, Toggle.onValueChanged, InputField events, Slider, Dropdown, ScrollRect); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position, normal; public Vector4 tangent; public Color32 color; public Vector2 uv0, uv1, uv2, uv3;
        public static UIVertex simpleVert { get { return new UIVertex { color = new Color32(255, 255, 255, 255) }; } }
    }
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> _verts = new List<UIVertex>();
        readonly List<int> _indices = new List<int>();
        public VertexHelper() { }
        public VertexHelper(Mesh m) { }
        public int currentVertCount { get { return _verts.Count; } }
        public int currentIndexCount { get { return _indices.Count; } }
        public void Clear() { _verts.Clear(); _indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = _verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { _verts[i] = vertex; }
        public void AddVert(UIVertex v) { _verts.Add(v); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { _verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 }); }
        public void AddTriangle(int a, int b, int c) { _indices.Add(a); _indices.Add(b); _indices.Add(c); }
        public void AddUIVertexQuad(UIVertex[] verts) { int s = _verts.Count; _verts.AddRange(verts); AddTriangle(s, s + 1, s + 2); AddTriangle(s + 2, s + 3, s); }
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices) { _verts.AddRange(verts); _indices.AddRange(indices); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { int s = _verts.Count; _verts.AddRange(verts); for (int i = 0; i < verts.Count; i++) _indices.Add(s + i); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in _indices) stream.Add(_verts[i]); }
        public void FillMesh(Mesh mesh) { }
        public void Dispose() { }
    }
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        protected Color m_Color = Color.white;
        protected Material m_Material;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        static Material s_Default;
        public virtual Material material { get { return m_Material ?? defaultMaterial; } set { m_Material = value; } }
        public virtual Material materialForRendering { get { return material; } }
        public virtual Material defaultMaterial { get { return s_Default ?? (s_Default = new Material(Shader.Find("UI/Default"))); } }
        public virtual Texture mainTexture { get { return null; } }
        public bool raycastTarget = true;
        public int depth { get { return 0; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update) { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return raycastTarget && isActiveAndEnabled; }
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { m_Color = targetColor; }
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB) { m_Color = targetColor; }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
    }
    public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender, MaxUpdateValue }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
        public bool isMaskingGraphic;
        public virtual void RecalculateClipping() { }
        public virtual void RecalculateMasking() { }
        public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }
        [SerializeField] Sprite m_Sprite;
        float _fill = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;
        public bool fillClockwise = true, fillCenter = true, preserveAspect, useSpriteMesh;
        public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp01(value); } }
        public float alphaHitTestMinimumThreshold;
        public float pixelsPerUnitMultiplier = 1;
        public override Texture mainTexture { get { return m_Sprite != null ? m_Sprite.texture : null; } }
        public override void SetNativeSize() { if (m_Sprite != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
        public override Texture mainTexture { get { return texture; } }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true, resizeTextForBestFit, alignByGeometry;
        public int resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public float lineSpacing = 1;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public float preferredWidth { get { return (m_Text ?? "").Length * fontSize * 0.6f; } }
        public float preferredHeight { get { return fontSize * 1.2f * (1 + (m_Text ?? "").Count(c => c == '\n')); } }
        public TextGenerator cachedTextGenerator { get { return new TextGenerator(); } }
        public float pixelsPerUnit { get { return 1; } }
    }
    public class TextGenerator { public int characterCount; public int lineCount = 1; }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor; public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, selectedColor = Color.white, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = 0.1f }; } }
    }
    public struct SpriteState { public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite; }
    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode;
        public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public SpriteState spriteState;
        public Navigation navigation = Navigation.defaultNavigation;
        public Animator animator { get { return GetComponent<Animator>(); } }
        /// <summary>As when a Selectable is added in the editor: its target graphic is the Image on its own object.</summary>
        protected override void Awake() { if (targetGraphic == null && StandIn.Host.IsPlaceholder(gameObject)) targetGraphic = GetComponent<Image>(); }
        public virtual bool IsInteractable() { return m_Interactable && isActiveAndEnabled; }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        protected virtual void DoStateTransition(int state, bool instant) { }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> _toggles = new List<Toggle>();
        public bool allowSwitchOff;
        internal void Register(Toggle t) { if (!_toggles.Contains(t)) _toggles.Add(t); }
        internal void Unregister(Toggle t) { _toggles.Remove(t); }
        internal void NotifyToggleOn(Toggle t) { foreach (var o in _toggles.ToArray()) if (o != t && o.isOn) o.isOn = false; }
        public bool AnyTogglesOn() { return _toggles.Any(t => t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return _toggles.Where(t => t.isOn); }
        public void SetAllTogglesOff() { foreach (var t in _toggles.ToArray()) t.isOn = false; }
        public void SetAllTogglesOff(bool sendCallback) { SetAllTogglesOff(); }
        public void RegisterToggle(Toggle t) { Register(t); }
        public void UnregisterToggle(Toggle t) { Unregister(t); }
        public void NotifyToggleOn(Toggle t, bool sendCallback) { NotifyToggleOn(t); }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        ToggleGroup m_Group;
        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.Unregister(this);
                m_Group = value;
                if (m_Group != null) { m_Group.Register(this); if (m_IsOn) m_Group.NotifyToggleOn(this); }
            }
        }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }
        void Set(bool value, bool send)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_IsOn) m_Group.NotifyToggleOn(this);
            if (graphic != null) graphic.canvasRenderer.SetAlpha(m_IsOn ? 1 : 0);
            if (send) onValueChanged.Invoke(m_IsOn);
        }
        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) return;
            if (m_IsOn && m_Group != null && !m_Group.allowSwitchOff) return;
            isOn = !isOn;
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_Value;
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        public Direction direction;
        public RectTransform fillRect, handleRect;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value { get { return m_Value; } set { Set(value, true); } }
        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
        public void SetValueWithoutNotify(float v) { Set(v, false); }
        void Set(float v, bool send)
        {
            v = Mathf.Clamp(v, minValue, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (send) onValueChanged.Invoke(v);
        }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float m_Value;
        public float size = 0.2f;
        public int numberOfSteps;
        public Direction direction;
        public RectTransform handleRect;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value { get { return m_Value; } set { var v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IInitializePotentialDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 m_Normalized = new Vector2(0, 1);
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true, inertia = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1;
        public Scrollbar horizontalScrollbar, verticalScrollbar;
        public ScrollbarVisibility horizontalScrollbarVisibility, verticalScrollbarVisibility;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 velocity;
        public Vector2 normalizedPosition { get { return m_Normalized; } set { if (m_Normalized == value) return; m_Normalized = value; onValueChanged.Invoke(value); } }
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { normalizedPosition = new Vector2(value, m_Normalized.y); } }
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { normalizedPosition = new Vector2(m_Normalized.x, value); } }
        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void Rebuild(CanvasUpdate executing) { }
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class EndEditEvent : UnityEvent<string> { }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [SerializeField] protected string m_Text = "";
        public Text textComponent;
        public Graphic placeholder;
        public ContentType contentType;
        public InputType inputType;
        public TouchScreenKeyboardType keyboardType;
        public CharacterValidation characterValidation;
        public LineType lineType;
        public int characterLimit;
        public char asteriskChar = '*';
        public bool readOnly, shouldHideMobileInput, isFocused;
        public int caretPosition, selectionAnchorPosition, selectionFocusPosition;
        public Color caretColor, selectionColor;
        public OnValidateInput onValidateInput;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
        public string text { get { return m_Text; } set { Set(value, true); } }
        public void SetTextWithoutNotify(string v) { Set(v, false); }
        void Set(string v, bool send)
        {
            v = v ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (m_Text == v) return;
            m_Text = v;
            if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string(asteriskChar, v.Length) : v;
            if (send) onValueChanged.Invoke(v);
        }
        /// <summary>What a person typing does: the text changes, then editing ends (the Player's `type` command).</summary>
        public void TypeText(string v) { ActivateInputField(); text = v; DeactivateInputField(); onEndEdit.Invoke(m_Text); }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
        public void ForceLabelUpdate() { }
        public void MoveTextEnd(bool shift) { }
        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
        public virtual void OnSubmit(BaseEventData eventData) { onSubmit.Invoke(m_Text); }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class OptionData
        {
            public string text; public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public class OptionDataList { public List<OptionData> options = new List<OptionData>(); }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int m_Value;
        List<OptionData> _options = new List<OptionData>();
        public RectTransform template;
        public Text captionText, itemText;
        public Image captionImage, itemImage;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options { get { return _options; } set { _options = value; RefreshShownValue(); } }
        public int value { get { return m_Value; } set { Set(value, true); } }
        public void SetValueWithoutNotify(int v) { Set(v, false); }
        void Set(int v, bool send)
        {
            if (_options.Count > 0) v = Mathf.Clamp(v, 0, _options.Count - 1);
            if (m_Value == v) return;
            m_Value = v;
            RefreshShownValue();
            if (send) onValueChanged.Invoke(v);
        }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = _options.Count > 0 && m_Value < _options.Count ? _options[m_Value].text : "";
            if (captionImage != null && _options.Count > m_Value) captionImage.sprite = _options[m_Value].image;
        }
        public void AddOptions(List<OptionData> o) { _options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { _options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { _options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void ClearOptions() { _options.Clear(); m_Value = 0; RefreshShownValue(); }
        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
        public virtual void OnSubmit(BaseEventData eventData) { Show(); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
        public float preferredWidth { get { return 0; } }
        public float preferredHeight { get { return 0; } }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight, childScaleWidth, childScaleHeight;
        public bool reverseArrangement;
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100, 100), spacing;
        public Corner startCorner; public Axis startAxis; public Constraint constraint; public int constraintCount = 2;
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit, verticalFit;
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
        public int layoutPriority = 1;
    }
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect) { var t = rect.GetComponent<Text>(); return t != null ? t.preferredWidth : rect.sizeDelta.x; }
        public static float GetPreferredHeight(RectTransform rect) { var t = rect.GetComponent<Text>(); return t != null ? t.preferredHeight : rect.sizeDelta.y; }
    }
    public class Mask : UIBehaviour { public bool showMaskGraphic = true; public Graphic graphic { get { return GetComponent<Graphic>(); } } }
    public class RectMask2D : UIBehaviour { public Vector4 padding; public Vector2Int softness; }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
        public virtual void ModifyMesh(Mesh mesh) { }
    }
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0, 0, 0, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1, -1);
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
        public bool useGraphicAlpha = true;
        public override void ModifyMesh(VertexHelper vh) { }
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                var v = verts[i]; verts.Add(v);
                var p = v.position; p.x += x; p.y += y; v.position = p; v.color = color; verts[i] = v;
            }
        }
    }
    public class Outline : Shadow { }
    public class PositionAsUV1 : BaseMeshEffect { public override void ModifyMesh(VertexHelper vh) { } }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(1334, 750);
        public float matchWidthOrHeight, scaleFactor = 1, referencePixelsPerUnit = 100;
    }
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None, TwoD, ThreeD, All }
        public bool ignoreReversedGraphics = true;
        public BlockingObjects blockingObjects;
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
}
