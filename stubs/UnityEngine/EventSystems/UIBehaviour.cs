// Stand-in for the Unity engine: UIBehaviour, the base of the UI components. Its life-cycle
// methods are protected virtuals that the components override; the player loop calls them by name
// as it does for any script.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected UIBehaviour() { }

		protected virtual void Awake() { }

		protected virtual void OnEnable() { }

		protected virtual void Start() { }

		protected virtual void OnDisable() { }

		protected virtual void OnDestroy() { }

		// Active: the component is enabled on an object that is active in the hierarchy.
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}
