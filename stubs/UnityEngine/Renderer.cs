// Stand-in for the Unity engine: Renderer and the kinds the game uses. Nothing is drawn; the
// materials and sorting order are kept. As in the engine, reading material or materials gives the
// renderer its own copies of its shared materials (made once). A renderer of a placeholder prefab
// has blank materials in its slots, as the prefab's mesh would have had.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		const int PlaceholderSlots = 4;   // the most material slots that the game's code indexes (a card mesh's)

		[SerializeField] Material[] m_Materials;
		[NonSerialized] HashSet<Material> m_Instances;

		public int sortingOrder { get; set; }

		// The first shared material.
		public Material sharedMaterial
		{
			get
			{
				Material[] slots = Slots();
				return slots.Length == 0 ? null : slots[0];
			}
			set
			{
				Material[] slots = Slots();
				if (slots.Length == 0) m_Materials = new[] { value };
				else slots[0] = value;
			}
		}

		// The renderer's own copy of the first material; one that is set is taken as its own.
		public Material material
		{
			get
			{
				Material[] slots = Slots();
				return slots.Length == 0 ? null : Instance(slots, 0);
			}
			set
			{
				sharedMaterial = value;
				if (value == null) return;
				if (m_Instances == null) m_Instances = new HashSet<Material>();
				m_Instances.Add(value);
			}
		}

		// The renderer's own copies of all its materials, in a new array.
		public Material[] materials
		{
			get
			{
				Material[] slots = Slots();
				for (int i = 0; i < slots.Length; i++) Instance(slots, i);
				return (Material[])slots.Clone();
			}
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		Material[] Slots()
		{
			if (m_Materials == null)
			{
				m_Materials = new Material[m_GameObject != null && m_GameObject.m_IsPlaceholder ? PlaceholderSlots : 0];
				for (int i = 0; i < m_Materials.Length; i++)
					m_Materials[i] = (Material)Placeholder.Asset(typeof(Material), name + " Material " + i);
			}
			return m_Materials;
		}

		Material Instance(Material[] slots, int i)
		{
			Material shared = slots[i];
			if (shared == null) return null;
			if (m_Instances == null) m_Instances = new HashSet<Material>();
			if (m_Instances.Contains(shared)) return shared;
			Material own = new Material(shared);
			own.name = shared.name + " (Instance)";
			slots[i] = own;
			m_Instances.Add(own);
			return own;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }
}
