// The namespace that CoinConversion and User import; they use no type from it.
namespace Service.Response
{
}
