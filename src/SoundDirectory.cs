/// <summary>
/// One notification tone in the settings panel's tone picker: its shown name and whether it is the
/// chosen one.
/// </summary>
public class SoundDirectory
{
    public string name;
    public bool selected;

    public SoundDirectory(string name, bool selected)
    {
        this.name = name;
        this.selected = selected;
    }
}
