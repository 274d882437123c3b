// The namespace that CoinConversion imports; it uses no type from it.
namespace Service.Request
{
}
