// The namespace that the fruit game's protocol classes and DoSeatManager import; they use no type
// from it.
namespace UCSS
{
}
