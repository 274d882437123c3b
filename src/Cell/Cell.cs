// The namespace that User, CoinConversion and AppsFlyerManager import; they use no type from it.
namespace Cell
{
}
