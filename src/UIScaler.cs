/*
 * Scales mainUI so that a layout sized to the screen at Start fits the main orthographic camera,
 * and recomputes the scale whenever the window aspect changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScaler : MonoBehaviour 
{
	public GameObject mainUI;
	public float widthUI;
	public float heightUI;
	private float uiAspect;
	private float windowAspect = -1f;
	Vector3 localScale = new Vector3(1,1,1);

	void Start () 
	{
		widthUI=Screen.width;
		heightUI=Screen.height;
		uiAspect = widthUI/heightUI;
	}
	void Update () 
	{

		float currentAspect = (float)Screen.width / (float)Screen.height;
		if (windowAspect != currentAspect) 
		{
			windowAspect = currentAspect;
			float cameraHeight = Camera.main.orthographicSize * 2;
			float cameraWidth = cameraHeight * windowAspect;
			float uiScale;
			// A reference aspect wider than the window fits by width, otherwise by height;
			// windowAspect starts at -1, so the first Update always applies a scale.
			if (uiAspect > windowAspect) 
			{
				uiScale = cameraWidth / widthUI;
			} 
			else 
			{
				uiScale = cameraHeight / heightUI;
			}

			localScale.x = uiScale;
			localScale.y = uiScale;
			mainUI.transform.localScale = localScale;
		}
	}
}
