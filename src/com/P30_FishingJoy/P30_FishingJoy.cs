// The namespace that StringTable_AMFConfig imports; it uses no type from it.
namespace com.P30_FishingJoy
{
}
