/*
 * Uses the same frame cycling as SpriteSheet: an Image shows State's current sprite, and while
 * Loop is set, Update steps the index so the whole list plays once every speed seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteSheetOld : MonoBehaviour
{
	public bool Loop;
	public StateSprite State;

	private Image m_image;

	private float deltaTime;
	private float speed = 1;

	public SpriteSheetOld()
	{
		State = new StateSprite (OnChange);
	}

	void OnChange(Sprite sprite)
	{
		if (m_image == null) m_image = GetComponent<Image>();
		if (m_image == null) m_image = gameObject.AddComponent<Image>();
		m_image.sprite = sprite;
	}

	private void Update()
	{
		if (!Loop)
			return;
		
		deltaTime += Time.deltaTime;
		float rySpeed = speed / State.List.Count;
		int ryIndex = (int)(deltaTime / rySpeed);
		deltaTime -= ryIndex * rySpeed;
		// Wraps past the last frame back to the start. StopAt pins a frame and disables this
		// component until Play.
		State.Index = (State.Index + ryIndex) % State.List.Count;
	}

	public void StopAt(int index)
	{
		State.Index = index;
		enabled = false;
	}

	public void Play()
	{
		enabled = true;
	}
}
