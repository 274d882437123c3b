/*
 * Unity ScriptableObject asset storing two string arrays, keys and values.
 */
using UnityEngine;

public class AssetsbundleCategory : ScriptableObject
{
    public string[] keys;
    public string[] values;
}
