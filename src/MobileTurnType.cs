/// <summary>
/// How the phone is held, which decides the layout of the chat window and its rows.
/// </summary>
public enum MobileTurnType
{
    LANDSCAPE,
    PORTRAIT,
}
