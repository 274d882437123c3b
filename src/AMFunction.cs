/// <summary>
/// Helpers for the config tables' AMF data.
/// </summary>
public static class AMFunction
{
    /// <summary>
    /// Copies the members of an AMF object read from a table into the fields of the same name of
    /// the given object, and returns it.
    /// </summary>
    public static T AMFTrans<T>(object amfData, T target)
    {
        return (T)AMF.AMFConvert.Fill((System.Collections.IDictionary)amfData, target);
    }
}
