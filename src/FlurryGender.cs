/*
 * Gives two gender values, MALE at 0 and FEMALE at 1.
 */
using UnityEngine;

public enum FlurryGender {
	MALE,
	FEMALE,
}
