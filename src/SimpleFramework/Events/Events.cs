// The namespace that UpdateGuideUIController imports; it uses no type from it.
namespace SimpleFramework.Events
{
}
