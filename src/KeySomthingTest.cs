/*
 * Checks every frame whether F is held and whether it was just pressed.
 */
using UnityEngine;

public class KeySomthingTest : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKey(KeyCode.F))
		{

		}
		if(Input.GetKeyDown(KeyCode.F))
		{

		}
	}
}
