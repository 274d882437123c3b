// The namespace that User and CoinConversion import; no type of the game stands in it.
namespace Engine.UI
{
}
