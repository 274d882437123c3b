// The namespace that RemindChatWindow imports; it uses no type from it.
namespace ProtocolBufferSerialize
{
}
