/*
 * Unity asset storing arrays of file names, file versions, and category keys and values.
 */
using UnityEngine;

public class AssetsInfo : ScriptableObject
{
    public string[] fileNames;
    public int[] fileVersions;
    public string[] assetCategoryKeys;
    public string[] assetCategoryValues;
}
