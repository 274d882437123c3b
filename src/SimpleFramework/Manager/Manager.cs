// The namespace that UIManager imports; it uses no type from it.
namespace SimpleFramework.Manager
{
}
