using UnityEngine;

/// <summary>
/// A reel symbol of the Doggy slot, kept in a DoggySymbolPool and cloned from its prototype.
/// </summary>
public class DoggySymbol : MonoBehaviour
{
}
