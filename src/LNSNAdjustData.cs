/*
 * Serializable tuning values for the slot: reel speed and a response wait rate.
 */
using UnityEngine;

[System.Serializable]
public class LNSNAdjustData
{
    public float SlotSpeed;

    public float WaitResponseTimeRate = 0.1f;
}
