// The namespace that PlatformBase imports; PlatformBase uses nothing from it.
namespace Platform
{
}
