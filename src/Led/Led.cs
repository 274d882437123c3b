// The namespace that Group_OnlineService imports; no type of the game stands in it.
namespace Led
{
}
