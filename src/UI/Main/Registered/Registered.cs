// The namespace that ZcjbScene imports; no type of the game stands in it.
namespace UI.Main.Registered
{
}
