// The namespace that E_Country and E_Language import; StringValueAttribute itself stands in the
// global namespace, where the other enums find it.
namespace StringEnum
{
}
