using UnityEngine;

/// <summary>
/// One registered sound of the AudioController: its clip and the settings it was added with. The
/// controller keys each one by the sound's name, so a name is played, stopped and looked up alone.
/// </summary>
public class AudioCategory
{
    public string name;
    public AudioClip clip;
    public bool isLoop;

    /// <summary>
    /// The sound's own volume, multiplied by the volume that each play asks for.
    /// </summary>
    public float volume;

    public AudioCategory(string name, AudioClip clip, bool isLoop, float volume)
    {
        this.name = name;
        this.clip = clip;
        this.isLoop = isLoop;
        this.volume = volume;
    }
}
