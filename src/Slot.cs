/*
 * Drives one reel whose GearsSprite children form a vertical column, and turnPercent slides that
 * column by up to one row. CreatTurn shifts each symbol down one child and puts a new symbol in
 * the first. It then resets turnPercent to 0, so a tween to 1 animates the shift.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
	[SerializeField]
	[Range(0f, 1f)]
	private float TurnPercent;

	[SerializeField]
	private VerticalLayoutGroup VerticalLayoutGroup;

	[SerializeField]
	private RectTransform RectTransform;

	[SerializeField]
	private LayoutElement LayoutElement;

	private GearsSprite[] gearsSprite;

	public float turnPercent
	{
		get
		{
			return TurnPercent;
		}
		set
		{
			if (VerticalLayoutGroup == null) VerticalLayoutGroup = GetComponentInChildren<VerticalLayoutGroup>();
			if (RectTransform == null) RectTransform = VerticalLayoutGroup.GetComponent<RectTransform>();
			if (LayoutElement == null) LayoutElement = GetComponentInChildren<LayoutElement>();
			// The offset is one row times (1 - value): with minHeight 100 and spacing 10, a value
			// of 0.25 gives y 82.5 and a value of 1 gives 0.
			RectTransform.anchoredPosition = new Vector2(RectTransform.anchoredPosition.x, (LayoutElement.minHeight + VerticalLayoutGroup.spacing) * (1f - (TurnPercent = value)));
		}
	}

	public void CreatTurn(int symbol = -1)
	{
		if (gearsSprite == null)
		{
			gearsSprite = GetComponentsInChildren<GearsSprite>();
		}
		// Runs from the end so each child copies the previous child's index before that child is
		// overwritten.
		for (int i = gearsSprite.Length - 1; i > 0; i--)
		{
			gearsSprite[i].index = gearsSprite[i - 1].index;
		}
		// Random.Range with ints excludes the upper bound, so a random pick stays inside the
		// sprite array.
		gearsSprite[0].index = symbol < 0 ? Random.Range(0, gearsSprite[0].array.Length) : symbol;
		turnPercent = 0f;
	}

	public void SetSymbol(int[] symbols)
	{
		GearsSprite[] gearsSprites = GetComponentsInChildren<GearsSprite>();
		for (int i = 0; i < symbols.Length; i++)
		{
			if (i >= gearsSprites.Length)
			{
				break;
			}
			gearsSprites[i].index = symbols[i];
		}
	}

	private void OnValidate()
	{
		turnPercent = TurnPercent;
	}
}
