// The namespace that CoinAnimation imports; no type of the game stands in it.
namespace Sprites
{
}
