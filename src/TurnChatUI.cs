/*
 * Abstract contract for chat UI parts: an Init step, then orientation switching.
 */
using UnityEngine;

public abstract class TurnChatUI : MonoBehaviour {
    public abstract void Init();
    public abstract void SetTurnType(MobileTurnType type);
}
