/*
 * Holds a serialized CurveSlotMachine and exposes it read-only.
 */
using UnityEngine;
/// <summary>
/// 老虎机组件
/// </summary>
public class CurveSlotMachineComponent : MonoBehaviour
{
    [SerializeField]
    CurveSlotMachine SlotMachine;

    public CurveSlotMachine slotMachine { get { return SlotMachine; } }
}
