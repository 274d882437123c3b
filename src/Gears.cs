/*
 * Picks one element of a serialized array by index and hands it to the subclass's OnChange.
 */
using UnityEngine;

public abstract class Gears<T> : MonoBehaviour
{
	public T[] array;

	private int tempIndex = -1;
	
	[SerializeField]
	private int Index = -1;

	public int index
	{
		get
		{
			return Index;
		}
		set
		{
			// Values outside 0 to Length - 1 are stored as -1 and skip OnChange.
			if ((Index = (value<array.Length && value>=0)?value: -1) >= 0)
			{
				OnChange(array[Index]);
			}
		}
	}

	public abstract void OnChange(T t);

	protected void OnValidate()
	{
		if (Index != tempIndex)
		{
			tempIndex= index = Index;
		}
	}
}
