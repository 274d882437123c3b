// Stand-in for the Unity engine: the canvas update, which runs once a frame on the player loop.
// First the layout: each active layout controller (a layout group or a content size fitter),
// parents before children, works out the sizes and positions it would give and applies them when
// they differ from what it applied last, or when it was enabled or a property of its own set, as
// the engine rebuilds a layout only when something in it changed (so a child that code moved stays
// where it is until the layout changes). Then each active graphic whose mesh is dirty builds it
// again and runs the mesh effects of its object on it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// A component that sets the size and position of rects: a layout group or a content size fitter.
	internal interface ILayoutController
	{
		// Works out the layout, and applies it when it changed since it was last applied, or when the
		// controller was marked dirty (enabled, or a property of its own set).
		void UpdateLayout();
	}

	internal static class CanvasUpdateRegistry
	{
		static readonly List<WeakReference<UIBehaviour>> s_Controllers = new List<WeakReference<UIBehaviour>>();
		static readonly List<WeakReference<Graphic>> s_Graphics = new List<WeakReference<Graphic>>();
		static bool s_Hooked;

		internal static void RegisterController(UIBehaviour controller)
		{
			Hook();
			s_Controllers.Add(new WeakReference<UIBehaviour>(controller));
		}

		internal static void RegisterGraphic(Graphic graphic)
		{
			Hook();
			s_Graphics.Add(new WeakReference<Graphic>(graphic));
		}

		static void Hook()
		{
			if (s_Hooked) return;
			s_Hooked = true;
			PlayerLoop.AddUpdater(Update);
		}

		static List<T> Live<T>(List<WeakReference<T>> list) where T : Object
		{
			List<T> live = new List<T>();
			list.RemoveAll(w => !w.TryGetTarget(out T o) || o.m_Destroyed);
			foreach (WeakReference<T> w in list)
				if (w.TryGetTarget(out T o)) live.Add(o);
			return live;
		}

		static int Depth(Transform t)
		{
			int depth = 0;
			for (Transform p = t.parent; p != null; p = p.parent) depth++;
			return depth;
		}

		internal static void Update()
		{
			// Layout, parents first; on one object the fitter sizes the rect before the group fills it.
			List<UIBehaviour> active = Live(s_Controllers).Where(c => c.IsActive()).ToList();
			IEnumerable<UIBehaviour> ordered = active
				.Select((c, i) => (c, i))
				.OrderBy(p => Depth(p.c.transform))
				.ThenBy(p => p.c is ContentSizeFitter ? 0 : 1)
				.ThenBy(p => p.i)
				.Select(p => p.c);
			foreach (UIBehaviour c in ordered.ToList())
			{
				if (c.m_Destroyed || !c.IsActive()) continue;
				try { ((ILayoutController)c).UpdateLayout(); }
				catch (Exception e) { Debug.LogException(e); }
			}

			foreach (Graphic g in Live(s_Graphics))
			{
				if (!g.m_VerticesDirty || !g.IsActive()) continue;
				try { g.Rebuild(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
