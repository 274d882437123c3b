// Stand-in for the Odin Inspector plug-in (Sirenix.OdinInspector): SerializedScriptableObject, a
// ScriptableObject whose fields Odin serializes (also those of types that the engine cannot,
// such as object). Odin only changes how the asset is saved and shown in the editor; at run time
// it is a plain ScriptableObject.
using UnityEngine;

namespace Sirenix.OdinInspector
{
	public abstract class SerializedScriptableObject : ScriptableObject
	{
	}
}
