// Stand-in for the Unity engine: UnityEngine.Serialization, the namespace that scripts import for
// FormerlySerializedAs (a field's earlier name, read by the editor's serializer only).
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
