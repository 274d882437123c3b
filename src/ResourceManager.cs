using UnityEngine;

/// <summary>
/// The pool of loaded assets that the engine keeps. ResourceCenter cleans it after unloading every
/// asset bundle, so the assets that nothing uses any more are unloaded.
/// </summary>
public class ResourceManager
{
    public static ResourceManager Instance
    {
        get { return InstanceMaker<ResourceManager>.Instance; }
    }

    public void CleanPool()
    {
        Resources.UnloadUnusedAssets();
    }
}
