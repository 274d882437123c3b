/// <summary>
/// Lists item animation kinds, from LUCKY at zero through SCRATCH_MONTH at five.
/// </summary>
public enum ItemAnimType
{
    LUCKY = 0,
    BOOM = 1,
    SPEAKERLOUD = 2,
    SPEAKERSILENCE = 3,
    SCRATCH = 4,
    SCRATCH_MONTH = 5,
}
