namespace DR
{
    /// <summary>
    /// The name Witch_Controller imports the game's log under. It calls nothing on it; the log
    /// itself is the global Debuger.
    /// </summary>
    public static class Debuger
    {
    }
}
