using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The emoticons that chat offers, one image each; a line names an emoticon as "{name}". The
/// public chat room makes the one instance when it wakes.
/// </summary>
public class EmoticonDB : MonoBehaviour
{
    public static EmoticonDB Instance;

    public List<EmoticonImage> emotions = new List<EmoticonImage>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The emoticon of this name, or null.
    /// </summary>
    public EmoticonImage Find(string emoticonName)
    {
        return emotions.Find(item => item != null && item.name == emoticonName);
    }
}
