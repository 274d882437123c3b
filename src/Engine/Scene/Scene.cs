// The namespace that CoinConversion imports; no type of the game stands in it.
namespace Engine.Scene
{
}
