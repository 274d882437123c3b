// Stand-in for the Unity engine: InputField. text keeps its state: setting it (by code or by the
// host typing) cuts it to characterLimit, invokes onValueChanged when it changed, and shows it in
// textComponent. Selecting the field (Select, a press, or the EventSystem) activates it: it is
// focused from the next LateUpdate, as in the engine, and ActivateInputField asks for the same.
// Leaving it (deselect, disable) ends the edit and invokes onEndEdit with the text. The caret
// position is kept (MoveTextEnd).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected string m_Text = "";
		[SerializeField] int m_CharacterLimit;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[NonSerialized] bool m_AllowInput;
		[NonSerialized] bool m_ShouldActivateNextUpdate;
		[NonSerialized] int m_CaretPosition;
		[NonSerialized] int m_CaretSelectPosition;

		protected InputField() { }

		public string text
		{
			get { return m_Text; }
			set { SetText(value); }
		}

		public Text textComponent
		{
			get { return m_TextComponent; }
			set
			{
				m_TextComponent = value;
				UpdateLabel();
			}
		}

		// The most characters the text may have; 0 for no limit.
		public int characterLimit
		{
			get { return m_CharacterLimit; }
			set
			{
				m_CharacterLimit = Math.Max(0, value);
				if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) SetText(m_Text.Substring(0, m_CharacterLimit));
			}
		}

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		[Obsolete("onValueChange has been renamed to onValueChanged")]
		public OnChangeEvent onValueChange
		{
			get { return onValueChanged; }
			set { onValueChanged = value; }
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		// True while the field takes input: from the LateUpdate after it was activated until deactivated.
		public bool isFocused { get { return m_AllowInput; } }

		void SetText(string value)
		{
			if (value == null) value = "";
			value = value.Replace("\0", "");
			if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
			if (m_Text == value) return;
			m_Text = value;
			if (m_CaretPosition > m_Text.Length) m_CaretPosition = m_Text.Length;
			if (m_CaretSelectPosition > m_Text.Length) m_CaretSelectPosition = m_Text.Length;
			m_OnValueChanged.Invoke(m_Text);
			UpdateLabel();
		}

		void UpdateLabel()
		{
			if (m_TextComponent != null) m_TextComponent.text = m_Text;
		}

		// Puts the caret at the end of the text; with shift, the selection reaches to it.
		public void MoveTextEnd(bool shift)
		{
			m_CaretPosition = m_Text.Length;
			if (!shift) m_CaretSelectPosition = m_CaretPosition;
		}

		// Asks for the field to take input: it becomes focused at the next LateUpdate.
		public void ActivateInputField()
		{
			if (m_TextComponent == null || !IsActive() || !IsInteractable()) return;
			m_ShouldActivateNextUpdate = true;
		}

		void ActivateInputFieldInternal()
		{
			EventSystem es = EventSystem.current;
			if (es == null) return;
			if (es.currentSelectedGameObject != gameObject) es.SetSelectedGameObject(gameObject);
			m_AllowInput = true;
			m_CaretSelectPosition = 0;
			m_CaretPosition = m_Text.Length;
			UpdateLabel();
		}

		void DeactivateInputField()
		{
			if (!m_AllowInput) return;
			m_AllowInput = false;
			m_OnEndEdit.Invoke(m_Text);
			UpdateLabel();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Text == null) m_Text = "";
			UpdateLabel();
		}

		protected override void OnDisable()
		{
			m_ShouldActivateNextUpdate = false;
			DeactivateInputField();
			base.OnDisable();
		}

		protected virtual void LateUpdate()
		{
			if (!m_ShouldActivateNextUpdate) return;
			m_ShouldActivateNextUpdate = false;
			if (!isFocused) ActivateInputFieldInternal();
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			if (!IsActive() || !IsInteractable()) return;
			EventSystem es = EventSystem.current;
			if (es != null) es.SetSelectedGameObject(gameObject, eventData);
			base.OnPointerDown(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			ActivateInputField();
		}
	}
}
