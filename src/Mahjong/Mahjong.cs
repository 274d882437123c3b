// The namespace of the MGDH mahjong game that WaitingSocket imports; none of its classes are
// part of the project.
namespace Mahjong
{
}
