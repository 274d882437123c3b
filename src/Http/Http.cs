// The namespace that Group_OnlineService and Group_PlayerInformation import; they use no type from
// it.
namespace Http
{
}
