// The namespace that UIManager and UpdateGuideUIController import; they use no type from it.
namespace SimpleFramework
{
}
