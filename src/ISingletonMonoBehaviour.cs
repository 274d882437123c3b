/// <summary>
/// Exposes a read-only flag saying whether an object is the singleton instance.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
