/// <summary>
/// Music of the Sango (三國) group, played with BGMType.Sango_BGM; BGM_Stop stops it.
/// </summary>
public enum Sango_BGM
{
    BGM_Stop = 0,
}
