// The namespace that Quanotra_itemInfo imports; it uses no type from it.
namespace SDM
{
}
