/// <summary>
/// Gives link modes fixed codes: ALPHA is one, BETA is two and FORMAL is 777.
/// </summary>
public enum LinkMode
{
    FORMAL = 777,
    BETA = 2,
    ALPHA = 1,
}
