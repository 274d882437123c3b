using System.IO;
using UnityEngine;

/// <summary>
/// Base of the config tables: reads one AMF3 .bin file from the shipped data folder
/// (Application.streamingAssetsPath) into amfConfigData, the table's top-level object.
/// </summary>
public class AMFConfigLoader
{
    protected AMF.AMFObject amfConfigData;

    protected void LoadFromPath(string fileName)
    {
        string path = Path.Combine(Application.streamingAssetsPath, fileName);
        amfConfigData = (AMF.AMFObject)AMF.AMF3Reader.FromBytes(File.ReadAllBytes(path));
    }
}
