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
        public Vector3 position; public Color32 color;
    }
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> _verts = new List<UIVertex>();
        readonly List<int> _indices = new List<int>();
        public VertexHelper() { }
        /// <summary>
        /// The mesh argument is ignored and the helper starts empty, unlike Unity, which copies the
        /// mesh's vertices and indices into it.
        /// </summary>
        public VertexHelper(Mesh m) { }
        public int currentVertCount { get { return _verts.Count; } }
        public int currentIndexCount { get { return _indices.Count; } }
        public void Clear() { _verts.Clear(); _indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = _verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { _verts[i] = vertex; }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { int s = _verts.Count; _verts.AddRange(verts); for (int i = 0; i < verts.Count; i++) _indices.Add(s + i); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in _indices) stream.Add(_verts[i]); }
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
        public virtual Material defaultMaterial { get { return s_Default ?? (s_Default = new Material(Shader.Find("UI/Default"))); } }
        public virtual Texture mainTexture { get { return null; } }
        public bool raycastTarget = true;
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// The alpha is applied at once and duration and ignoreTimeScale are ignored, unlike Unity,
        /// which fades the alpha over the given duration.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        [SerializeField] Sprite m_Sprite;
        float _fill = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Type type;
        public float fillAmount { get { return _fill; } set { _fill = Mathf.Clamp01(value); } }
        public override Texture mainTexture { get { return m_Sprite != null ? m_Sprite.texture : null; } }
        public override void SetNativeSize() { if (m_Sprite != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }
    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public override Texture mainTexture { get { return texture; } }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
    }
    public struct SpriteState { public Sprite pressedSprite; }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public Transition transition = Transition.ColorTint;
        public SpriteState spriteState;
        /// <summary>As when a Selectable is added in the editor: its target graphic is the Image on its own object.</summary>
        protected override void Awake() { if (targetGraphic == null && StandIn.Host.IsPlaceholder(gameObject)) targetGraphic = GetComponent<Image>(); }
        public virtual bool IsInteractable() { return m_Interactable && isActiveAndEnabled; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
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
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        ToggleGroup m_Group;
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
        void Set(bool value, bool send)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_IsOn) m_Group.NotifyToggleOn(this);
            // The checkmark graphic's alpha jumps straight to 1 or 0, whereas Unity's Toggle
            // cross-fades it unless its transition is set to none.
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
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_Value;
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        public RectTransform fillRect;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value { get { return m_Value; } set { Set(value, true); } }
        void Set(float v, bool send)
        {
            v = Mathf.Clamp(v, minValue, maxValue);
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (send) onValueChanged.Invoke(v);
        }
        /// <summary>
        /// Dragging does nothing here, unlike Unity's Slider, which moves value to follow the
        /// pointer; the value changes only through the value property.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float m_Value;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value { get { return m_Value; } set { var v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IInitializePotentialDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 m_Normalized = new Vector2(0, 1);
        public RectTransform content;
        public bool horizontal = true, vertical = true, inertia = true;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        /// <summary>
        /// Only the stored pair changes and content is never moved, unlike Unity, which positions
        /// content from the normalized value and its bounds.
        /// </summary>
        public Vector2 normalizedPosition { get { return m_Normalized; } set { if (m_Normalized == value) return; m_Normalized = value; onValueChanged.Invoke(value); } }
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { normalizedPosition = new Vector2(value, m_Normalized.y); } }
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { normalizedPosition = new Vector2(m_Normalized.x, value); } }
        /// <summary>
        /// The drag and scroll handlers are empty, so pointer input never scrolls; in Unity they
        /// move content and update normalizedPosition.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] protected string m_Text = "";
        public Text textComponent;
        public ContentType contentType;
        public int characterLimit;
        public char asteriskChar = '*';
        public bool isFocused;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public string text { get { return m_Text; } set { Set(value, true); } }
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
        public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
        public virtual void OnSubmit(BaseEventData eventData) { onSubmit.Invoke(m_Text); }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }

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
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int m_Value;
        List<OptionData> _options = new List<OptionData>();
        public Text captionText, itemText;
        public Image captionImage;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value { get { return m_Value; } set { Set(value, true); } }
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
        /// <summary>
        /// Show opens nothing in this stub, unlike Unity's Dropdown, which builds and shows its
        /// option list.
        /// </summary>
        public void Show() { }
        public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
        public virtual void OnSubmit(BaseEventData eventData) { Show(); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public virtual void SetLayoutHorizontal() { }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100), spacing;
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit, verticalFit;
    }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// This is a no-op, unlike Unity, which recalculates the layout under layoutRoot at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0, 0, 0, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1, -1);
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
        /// <summary>
        /// The mesh is left untouched, unlike Unity's Shadow, which adds an offset, tinted copy of
        /// every vertex.
        /// </summary>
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
    /// <summary>
    /// Outline inherits the empty ModifyMesh, unlike Unity, which adds four offset copies of the
    /// mesh.
    /// </summary>
    public class Outline : Shadow { }

    public class CanvasScaler : UIBehaviour
    {
        public float scaleFactor = 1;
    }
    public class GraphicRaycaster : BaseRaycaster
    {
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
    }
}
