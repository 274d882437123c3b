/// <summary>
/// One entry of the audio table (AudioTable_AMFConfig), which keys it by its audio id: the file
/// name of the sound, with its ".ogg" extension.
/// </summary>
public class AudioInfo
{
    private string audioName = string.Empty;

    public string getAudioName()
    {
        return audioName;
    }

    public void setAudioName(string audioName)
    {
        this.audioName = audioName;
    }
}
