/// <summary>
/// Where the game's prefabs and art come from: the build's own Resources, or downloaded asset
/// bundles.
/// </summary>
public enum eLOADINGMODE
{
    RESOURCE,
    ASSET_BUNDLE,
}
