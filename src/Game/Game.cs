// The namespace that UpdateGuideUIController imports; no type of the game stands in it.
namespace Game
{
}
