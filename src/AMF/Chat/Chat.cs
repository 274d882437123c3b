// The namespace that RemindChatWindow imports; it uses nothing from it.
namespace AMF.Chat
{
}
