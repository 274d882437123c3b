using System.Collections.Generic;

/// <summary>
/// The characters of the logged-in account, with the character locked for push notices and the
/// device token stored for it.
/// </summary>
public class SAccountCharacterListResponse
{
    public List<CharacterSampleInfo> characters;
    public GUID lastLockPlayerGUID;
    public string deviceToken;
    /// <summary>
    /// Whether the account has set its bank password.
    /// </summary>
    public bool bankPassword;
    public bool hasFirstRewardPlayer;
}
