// The namespace that ChatRoomUI imports; it uses no type from it.
namespace Natasha.TimeZone
{
}
