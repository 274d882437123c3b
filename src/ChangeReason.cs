/// <summary>
/// Why the connection is dropped and the stage changed; its number goes into the disconnect log.
/// </summary>
public enum ChangeReason
{
    /// <summary>
    /// The player asked for it (logout).
    /// </summary>
    UserRequestInterupt = 1,
}
