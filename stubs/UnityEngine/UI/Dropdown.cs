// Stand-in for the Unity engine: Dropdown. It keeps its options and the index of the chosen one
// (value), and shows the chosen option's text in captionText. Setting value (kept within the
// options) invokes onValueChanged when it changed; ClearOptions empties the options and sets value
// to 0 without the event, as the engine does.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField] string m_Text;

			public OptionData() { }

			public OptionData(string text) { m_Text = text; }

			public string text { get { return m_Text; } set { m_Text = value; } }
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] Text m_CaptionText;
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

		protected Dropdown() { }

		public List<OptionData> options { get { return m_Options ?? (m_Options = new List<OptionData>()); } }

		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || options.Count == 0) return;
				m_Value = Math.Max(0, Math.Min(value, options.Count - 1));
				RefreshShownValue();
				m_OnValueChanged.Invoke(m_Value);
			}
		}

		public DropdownEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public void AddOptions(List<string> options)
		{
			foreach (string text in options) this.options.Add(new OptionData(text));
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}

		// Shows the chosen option's text in the caption (empty when there are no options).
		void RefreshShownValue()
		{
			if (m_CaptionText == null) return;
			List<OptionData> list = options;
			m_CaptionText.text = list.Count > 0 && m_Value >= 0 && m_Value < list.Count ? list[m_Value].text : "";
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			RefreshShownValue();
		}
	}
}
