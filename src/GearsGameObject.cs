/*
 * Activates the chosen GameObject of the array and deactivates each element that differs from it.
 */
using UnityEngine;

public class GearsGameObject : Gears<GameObject>
{
	public override void OnChange(GameObject gameobject)
	{
		foreach (GameObject gameobjectTemp in array)
		{
			gameobjectTemp.SetActive(gameobjectTemp == gameobject);
		}
	}
}
