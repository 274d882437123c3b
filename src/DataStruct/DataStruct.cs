// The namespace that RedMoneyChat and RemindChatWindow import; they use no type from it.
namespace DataStruct
{
}
