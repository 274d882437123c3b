// Stand-in for the Odin Inspector plug-in (Sirenix.Serialization): OdinSerialize, the mark that
// has Odin serialize a field or property that the engine would not. It changes only how assets
// are saved in the editor, so at run time it does nothing.
using System;

namespace Sirenix.Serialization
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class OdinSerializeAttribute : Attribute
	{
	}
}
