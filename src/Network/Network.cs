// The namespace that PlatformBase and PlatformCallbacks import; they use no type from it.
namespace Network
{
}
