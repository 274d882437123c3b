// The namespace that JackpotNotifyEntrySet imports; the config loaders themselves stand in the
// global namespace, where their other users find them.
namespace AMF.Config
{
}
