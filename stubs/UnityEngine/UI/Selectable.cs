// Stand-in for the Unity engine: Selectable, the base of the UI controls (Button, Toggle, Slider,
// Scrollbar, InputField, Dropdown), with ColorBlock, SpriteState and Navigation. A selectable keeps
// whether it is interactable (a CanvasGroup above it with interactable off turns that off too) and
// works out its state from the pointer and the selection as the engine does (disabled, pressed,
// highlighted when hovered or selected, else normal), calling DoStateTransition on each change: a
// colour tint tints the target graphic's canvas colour, a sprite swap sets the target Image's
// override sprite. A press selects it through the current EventSystem unless its navigation mode
// is None.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock : IEquatable<ColorBlock>
	{
		[SerializeField] Color m_NormalColor;
		[SerializeField] Color m_HighlightedColor;
		[SerializeField] Color m_PressedColor;
		[SerializeField] Color m_DisabledColor;
		[SerializeField] float m_ColorMultiplier;
		[SerializeField] float m_FadeDuration;

		public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }

		public Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }

		public Color pressedColor { get { return m_PressedColor; } set { m_PressedColor = value; } }

		public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }

		public float colorMultiplier { get { return m_ColorMultiplier; } set { m_ColorMultiplier = value; } }

		public float fadeDuration { get { return m_FadeDuration; } set { m_FadeDuration = value; } }

		// The engine's colours for a new Selectable.
		internal static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					m_NormalColor = new Color32(255, 255, 255, 255),
					m_HighlightedColor = new Color32(245, 245, 245, 255),
					m_PressedColor = new Color32(200, 200, 200, 255),
					m_DisabledColor = new Color32(200, 200, 200, 128),
					m_ColorMultiplier = 1f,
					m_FadeDuration = 0.1f,
				};
			}
		}

		public bool Equals(ColorBlock other)
		{
			return m_NormalColor == other.m_NormalColor && m_HighlightedColor == other.m_HighlightedColor
				&& m_PressedColor == other.m_PressedColor && m_DisabledColor == other.m_DisabledColor
				&& m_ColorMultiplier == other.m_ColorMultiplier && m_FadeDuration == other.m_FadeDuration;
		}

		public override bool Equals(object obj) { return obj is ColorBlock other && Equals(other); }

		public override int GetHashCode() { return m_NormalColor.GetHashCode() ^ (m_PressedColor.GetHashCode() << 2); }

		public static bool operator ==(ColorBlock a, ColorBlock b) { return a.Equals(b); }

		public static bool operator !=(ColorBlock a, ColorBlock b) { return !a.Equals(b); }
	}

	[Serializable]
	public struct SpriteState
	{
		[SerializeField] Sprite m_HighlightedSprite;
		[SerializeField] Sprite m_PressedSprite;
		[SerializeField] Sprite m_DisabledSprite;

		public Sprite highlightedSprite { get { return m_HighlightedSprite; } set { m_HighlightedSprite = value; } }

		public Sprite pressedSprite { get { return m_PressedSprite; } set { m_PressedSprite = value; } }

		public Sprite disabledSprite { get { return m_DisabledSprite; } set { m_DisabledSprite = value; } }
	}

	/// <summary>
	/// Only the mode is kept; Unity's Navigation also holds the explicit neighbours (selectOnUp,
	/// selectOnDown, selectOnLeft, selectOnRight), which this stub lacks.
	/// </summary>
	[Serializable]
	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4,
		}

		[SerializeField] Mode m_Mode;

		public Mode mode { get { return m_Mode; } set { m_Mode = value; } }
	}

	public class Selectable : UIBehaviour,
		IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation,
		}

		protected enum SelectionState
		{
			Normal,
			Highlighted,
			Pressed,
			Disabled,
		}

		[SerializeField] Navigation m_Navigation = new Navigation { mode = Navigation.Mode.Automatic };
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		[NonSerialized] bool m_IsPointerInside;
		[NonSerialized] bool m_IsPointerDown;
		[NonSerialized] bool m_HasSelection;

		protected Selectable() { }

		public Navigation navigation
		{
			get { return m_Navigation; }
			set { m_Navigation = value; }
		}

		public Transition transition
		{
			get { return m_Transition; }
			set
			{
				if (m_Transition == value) return;
				m_Transition = value;
				OnSetProperty();
			}
		}

		public ColorBlock colors
		{
			get { return m_Colors; }
			set
			{
				if (m_Colors == value) return;
				m_Colors = value;
				OnSetProperty();
			}
		}

		public SpriteState spriteState
		{
			get { return m_SpriteState; }
			set
			{
				// Unlike Unity's setter, which returns when the new value equals the old one, this
				// one always reruns the transition.
				m_SpriteState = value;
				OnSetProperty();
			}
		}

		public Graphic targetGraphic
		{
			get
			{
				if (m_TargetGraphic == null && m_GameObject != null && m_GameObject.m_IsPlaceholder) FindTargetGraphic();
				return m_TargetGraphic;
			}
			set
			{
				if (ReferenceEquals(m_TargetGraphic, value)) return;
				m_TargetGraphic = value;
				OnSetProperty();
			}
		}

		// The target graphic when it is an Image.
		public Image image
		{
			get { return targetGraphic as Image; }
			set { targetGraphic = value; }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				EventSystem es = EventSystem.current;
				if (!m_Interactable && es != null && es.currentSelectedGameObject == gameObject)
					es.SetSelectedGameObject(null);
				OnSetProperty();
			}
		}

		// Interactable, and no CanvasGroup on it or its parents has interactable off.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			// Unity stops this walk at a CanvasGroup with ignoreParentGroups set; this stub checks
			// every group up to the root.
			for (Transform t = m_GameObject == null ? null : transform; t != null; t = t.parent)
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.interactable) return false;
			return true;
		}

		// The state from the pointer and the selection: disabled, pressed, highlighted (hovered or
		// selected) or normal.
		protected SelectionState currentSelectionState
		{
			get
			{
				if (!IsInteractable()) return SelectionState.Disabled;
				if (m_IsPointerDown) return SelectionState.Pressed;
				if (m_HasSelection || m_IsPointerInside) return SelectionState.Highlighted;
				return SelectionState.Normal;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_TargetGraphic == null) FindTargetGraphic();
		}

		// As a prefab has it: the graphic of the object itself (a blank prefab is given an Image).
		void FindTargetGraphic()
		{
			m_TargetGraphic = GetComponent<Graphic>();
			if (m_TargetGraphic == null && gameObject.m_IsPlaceholder) m_TargetGraphic = GetComponent<Image>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			EventSystem es = EventSystem.current;
			if (es != null && es.currentSelectedGameObject == gameObject) m_HasSelection = true;
			m_IsPointerDown = false;
			DoStateTransition(currentSelectionState, true);
		}

		protected override void OnDisable()
		{
			m_IsPointerInside = false;
			m_IsPointerDown = false;
			m_HasSelection = false;
			ClearTransition();
			base.OnDisable();
		}

		void OnSetProperty()
		{
			if (IsActive()) DoStateTransition(currentSelectionState, false);
		}

		void EvaluateAndTransition()
		{
			if (!IsActive() || !IsInteractable()) return;
			DoStateTransition(currentSelectionState, false);
		}

		// Back to the look of the normal state when the control goes away.
		void ClearTransition()
		{
			if (m_Transition == Transition.ColorTint && m_TargetGraphic != null) m_TargetGraphic.m_CanvasColor = Color.white;
			if (m_Transition == Transition.SpriteSwap && image != null) image.overrideSprite = null;
		}

		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			if (!gameObject.activeInHierarchy) return;
			Color tint;
			Sprite sprite;
			switch (state)
			{
				case SelectionState.Highlighted:
					tint = m_Colors.highlightedColor;
					sprite = m_SpriteState.highlightedSprite;
					break;
				case SelectionState.Pressed:
					tint = m_Colors.pressedColor;
					sprite = m_SpriteState.pressedSprite;
					break;
				case SelectionState.Disabled:
					tint = m_Colors.disabledColor;
					sprite = m_SpriteState.disabledSprite;
					break;
				default:
					tint = m_Colors.normalColor;
					sprite = null;
					break;
			}
			// Unlike Unity, which cross-fades the graphic's canvas colour over fadeDuration unless
			// instant is set, this stub sets the colour at once and ignores both instant and
			// fadeDuration; the Animation transition does nothing here, where Unity sets the
			// animator trigger for the state.
			if (m_Transition == Transition.ColorTint && m_TargetGraphic != null)
			{
				float k = m_Colors.colorMultiplier;
				m_TargetGraphic.m_CanvasColor = new Color(tint.r * k, tint.g * k, tint.b * k, tint.a * k);
			}
			else if (m_Transition == Transition.SpriteSwap && image != null) image.overrideSprite = sprite;
		}

		// Selects this object through the current EventSystem.
		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es == null || es.alreadySelecting) return;
			es.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			EventSystem es = EventSystem.current;
			if (IsInteractable() && m_Navigation.mode != Navigation.Mode.None && es != null)
				es.SetSelectedGameObject(gameObject, eventData);
			m_IsPointerDown = true;
			EvaluateAndTransition();
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			m_IsPointerDown = false;
			EvaluateAndTransition();
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			m_IsPointerInside = true;
			EvaluateAndTransition();
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			m_IsPointerInside = false;
			EvaluateAndTransition();
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			m_HasSelection = true;
			EvaluateAndTransition();
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			m_HasSelection = false;
			EvaluateAndTransition();
		}
	}
}
