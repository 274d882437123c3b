// The namespace that GameActivityTimeContainer and the Quanotra files import; they use no type from
// it.
namespace Sw8Share
{
}
