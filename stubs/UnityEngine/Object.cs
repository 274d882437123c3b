// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
// Keeps Unity's "fake null" (a destroyed object compares equal to null), the deferred Destroy
// that the player loop carries out at the end of the frame, Instantiate and FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID = 1;
		int m_InstanceID = s_NextInstanceID++;
		string m_Name;
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name ?? ""; }
			set { m_Name = value; }
		}

		public int GetInstanceID() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object)) return false;
			return this == o;
		}

		public override int GetHashCode() { return m_InstanceID; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.m_Destroyed;
			bool yNull = ReferenceEquals(y, null) || y.m_Destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.m_Destroyed; }

		// Destroy: the object goes at the end of the current frame (or after t seconds).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			PlayerLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			obj.DestroyNow();
		}

		// Instantiate of an asset that is not a GameObject or component: a copy of its fields.
		internal Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = s_NextInstanceID++;
			copy.name = name + "(Clone)";
			return copy;
		}

		// What destroying means for this kind of object; GameObject and Component override it.
		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null, false); }

		public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, parent, worldPositionStays);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original, null, false);
			Transform t = clone as Transform ?? (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.AllInScene())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) return go;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) return c;
			}
			return null;
		}
	}
}
