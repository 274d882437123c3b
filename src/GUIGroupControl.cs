/*
 * Shows one GameObject of a list at a time and, in button mode, makes only that object's Button
 * interactable. Awake applies the state for index 0, and Active switches to another index and
 * returns the object now shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// GUIGroupControl.
/// </summary>
public class GUIGroupControl : MonoBehaviour
{
	public enum GroupKind
	{
		_None   = 0,
		_Button = 1,
	}

	public GroupKind _GroupKind;

	private int nowactiveindex = 0;

	public int ActiveIndex {
		get {
			return nowactiveindex;
		}
	}

	public List<GameObject> m_gameobjects = new List<GameObject> ();

	void Awake ()
	{
		var i = 0;
		for (i = 0; i < m_gameobjects.Count; i++) {
			if (_GroupKind == GroupKind._Button) {
				// Button mode requires a Button component on every listed object.
				m_gameobjects [i].GetComponent<Button> ().interactable = (i == nowactiveindex);
			}
			m_gameobjects [i].SetActive (i == nowactiveindex);
		}
	}

	public GameObject Active (int index)
	{
		// Asking for the index already shown returns its object without changing any state.
		if (index > m_gameobjects.Count || nowactiveindex == index) {
			return m_gameobjects [index];
		}

		if (nowactiveindex >= 0) {
			m_gameobjects [nowactiveindex].SetActive (false);
			if (_GroupKind == GroupKind._Button) {
				m_gameobjects [nowactiveindex].GetComponent<Button> ().interactable = false;
			}
		}

		if (index >= 0) {
			m_gameobjects [index].SetActive (true);
			if (_GroupKind == GroupKind._Button) {
				m_gameobjects [index].GetComponent<Button> ().interactable = true;
			}
		}
		nowactiveindex = index;

		return m_gameobjects [index];
	}
}
