// Stand-in for the Unity engine: Canvas, its RenderMode, and CanvasGroup. Nothing is drawn; the settings the code
// makes are kept and read back.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;

		public Camera worldCamera { get; set; }

		public float planeDistance { get; set; } = 100f;

		public bool overrideSorting { get; set; }

		public int sortingOrder { get; set; }
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable { get; set; } = true;

		public bool blocksRaycasts { get; set; } = true;
	}
}
