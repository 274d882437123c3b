/*
 * Exposes a serialized asset loaded by name from ResourceCenter, whose GetBytes returns the raw
 * bytes of the first assigned TextAsset.
 */
using UnityEngine;
/// <summary>
/// AMF资源获取方式
/// </summary>
public class AmfLoader : Sirenix.OdinInspector.SerializedScriptableObject
{
    public static AmfLoader Instance
    {
        get
        {
            return (AmfLoader)ResourceCenter.instance.getResource("AmfLoader",
                string.Empty, "LobbyToGame/");
        }
    }

    [SerializeField]
    TextAsset[] AMFDatas;

    [SerializeField]
    object obj;

    public byte[] GetBytes()
    {
        // Only index 0 is read, so AMFDatas needs at least one entry.
        return AMFDatas[0].bytes;
    }
}
