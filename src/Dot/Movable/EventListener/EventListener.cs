// The namespace that FruitSeatInfo imports; no type of the game stands in it.
namespace Dot.Movable.EventListener
{
}
