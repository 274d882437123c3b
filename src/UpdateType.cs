/// <summary>
/// The UpdateType tag of the version file: whether a newer build must be installed (Necessary)
/// or is only offered (Unnecessary).
/// </summary>
public enum UpdateType
{
    None = 0,
    Necessary = 1,
    Unnecessary = 2
}
