// Stand-in for Unity 4's Transform (position, rotation and scale in a parent hierarchy) and for
// Object.Instantiate's copying of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPositionValue;
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentValue != null)
			{
				parentValue.children.Remove(this);
			}
			parentValue = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
		}

		/// <summary>
		/// The old two-argument form: turns about a world axis through the object's own position, by
		/// an angle in radians.
		/// </summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Enumerates a snapshot of the children, so reparenting them inside a foreach still
		/// reaches each one, unlike Unity, whose enumerator walks the live child list by index and
		/// can skip some.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal override void OnCloned()
		{
			children = new List<Transform>();
		}
	}

	/// <summary>
	/// Object.Instantiate: copies the object, its children and all their components' fields; a field
	/// that pointed into the original's hierarchy points into the copy's. Copies get Awake at once.
	/// </summary>
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer<Object>());
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, map, made);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component)
				{
					Repoint((Component)o, map);
				}
			}
			foreach (Object o in map.Values)
			{
				if (o is Component)
				{
					((Component)o).OnCloned();
				}
			}
			// The copies' parents were pointed into the copy above; their child lists are rebuilt here.
			foreach (GameObject go in made)
			{
				if (go != copy)
				{
					go.transform.parentValue.children.Add(go.transform);
				}
			}
			copy.transform.parentValue = null;
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			foreach (GameObject go in made)
			{
				Engine.Register(go);
			}
			Engine.AwakeNow(made);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.components.Clear();
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			made.Add(copy);
			foreach (Component c in source.components)
			{
				if (c.destroyed)
				{
					continue;
				}
				Component cc = (Component)c.ShallowCopy();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, map, made);
			}
			return copy;
		}

		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object o = value as Object;
					// Only fields that hold an Object, or an array of Objects, are remapped, and
					// private fields are included; unlike Unity, whose Instantiate remaps
					// references only in serialized fields, this stub leaves references inside
					// lists and nested classes pointing into the original.
					if (!ReferenceEquals(o, null) && map.ContainsKey(o))
					{
						f.SetValue(c, map[o]);
					}
					else if (value is Array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
					{
						f.SetValue(c, RepointArray((Array)value, map));
					}
				}
			}
		}

		static Array RepointArray(Array array, Dictionary<Object, Object> map)
		{
			Array copy = null;
			for (int i = 0; i < array.Length; i++)
			{
				Object o = array.GetValue(i) as Object;
				if (!ReferenceEquals(o, null) && map.ContainsKey(o))
				{
					copy = copy ?? (Array)array.Clone();
					copy.SetValue(map[o], i);
				}
			}
			return copy ?? array;
		}
	}

	/// <summary>
	/// Keys by identity: two destroyed objects both compare equal to null, but are not the same key.
	/// </summary>
	sealed class ReferenceComparer<T> : IEqualityComparer<T> where T : class
	{
		public bool Equals(T a, T b) { return ReferenceEquals(a, b); }
		public int GetHashCode(T o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
	}
}
