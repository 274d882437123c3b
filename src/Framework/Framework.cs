// The namespace that User and CoinConversion import; they use no type from it.
namespace Framework
{
}
