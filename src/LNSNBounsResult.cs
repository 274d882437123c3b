using System.Collections.Generic;

/// <summary>
/// The bonus game that a spin triggers: its reel layout ("BOUNS_333", "BOUNS_343" or
/// "BOUNS_345", the rows of the five reels) and its rounds.
/// </summary>
public class LNSNBounsResult
{
    public string bounstype;
    public List<LNSNBounsData> freegame = new List<LNSNBounsData>();
}
