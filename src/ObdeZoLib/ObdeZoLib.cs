// The namespace that ZcjbScene imports; it uses no type from it.
namespace ObdeZoLib
{
}
