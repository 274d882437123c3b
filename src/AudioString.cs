/// <summary>
/// Audio ids of the audio table (StreamingAssets/AudioTableBin) that the game names in code.
/// </summary>
public static class AudioString
{
    /// <summary>
    /// The common click of a hall button.
    /// </summary>
    public const int SE_CommonClick1 = 10001;
}
