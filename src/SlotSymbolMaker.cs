/*
 * Declares an empty serializable component with no members.
 */
using UnityEngine;

[System.Serializable]
public class SlotSymbolMaker : MonoBehaviour
{

}
