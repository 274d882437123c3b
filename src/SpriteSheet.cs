/*
 * Plays a sprite list as a frame animation on an Image. StateSprite and StateButton bind State<T>
 * to a change callback. SpriteSheet's callback finds or adds an Image and sets its sprite, and
 * while Loop is set, Update advances State.Index over time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class StateSprite : State<Sprite>
{
	public StateSprite(Action<Sprite> onChange)
		: base(onChange)
	{
	}
}

public class StateButton : State<Button>
{
	public StateButton(Action<Button> onChange)
		: base(onChange)
	{
	}
}

public class SpriteSheet : MonoBehaviour
{
	public bool Loop;
	public StateSprite State;

	private Image m_image;

	private float deltaTime;
	private float speed = 1;

	public SpriteSheet()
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
		// One full cycle takes speed seconds: with 4 frames each lasts 0.25 s, so 0.6 s
		// accumulated steps 2 frames and keeps 0.1 s.
		float rySpeed = speed / State.List.Count;
		int ryIndex = (int)(deltaTime / rySpeed);
		deltaTime -= ryIndex * rySpeed;
		State.Index = (State.Index + ryIndex) % State.List.Count;
	}

	public void StopAt(int index)
	{
		State.Index = index;
		// Disabling the component stops Update until Play enables it again.
		enabled = false;
	}

	public void Play()
	{
		enabled = true;
	}
}
