/*
 * Holds a list with a clamped current index and calls OnChange with the element whenever Index is
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class State<T>
{
	public Action<T> OnChange;	
	private int m_index;
	public List<T> List = new List<T>();
	
	public State(Action<T> onChange)
	{
		OnChange += onChange;
	}

	public int Index
	{
		get { return m_index;}
		set
		{ 
			value = value < 0 ? 0 : value;
			value = value >= List.Count ? List.Count - 1 : value;
			// The index is clamped into 0..Count-1, so 7 on a 3-item list becomes 2. On an empty
			// list it stores -1 and skips the callback.
			if (( m_index = value) >= 0 && OnChange != null)
			{
				OnChange(List[value]);
			}
		}
	}
}
