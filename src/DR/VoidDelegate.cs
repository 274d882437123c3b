namespace DR
{
    /// <summary>
    /// A callback that takes one argument, as the global VoidDelegate.
    /// </summary>
    public delegate void VoidDelegate(object obj);
}
