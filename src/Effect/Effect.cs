// The namespace that DepositScrollRect imports; no type of the game stands in it.
namespace Effect
{
}
