/// <summary>
/// A callback with one argument: the loaded object or reply, or null where there is none.
/// </summary>
public delegate void VoidDelegate(object obj);
