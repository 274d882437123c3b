// The namespace that GroupsCreate, GroupsInformation and GroupsMember import; they use no type from
// it.
namespace Shared
{
}
