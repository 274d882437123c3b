/*
 * Lists Halloween music cues, counting up from General at 0 to BGM_Stop at 3.
 */
using UnityEngine;

public enum Halloween_BGM {
	General = 0,


	BGM_Halloween_JPBackground,

	Slot,
	BGM_Stop,
}
