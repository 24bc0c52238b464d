// Stand-in for Unity 4's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// coroutines. Written for this project's scripts; the frame loop that drives them is Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Only the name is returned here, whereas Unity's ToString adds the type in parentheses
		/// after the name.
		/// </summary>
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }

		/// <summary>
		/// Every live component of that type in the scene; the array's element type is the type asked
		/// for, so a caller may cast it to that type's array.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				// Only components are tested, so asking for GameObject returns an empty array in
				// this stub, unlike Unity, which returns the active GameObjects.
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool activeSelfValue = true;
		Transform transformValue;

		/// <summary>
		/// Any string may be assigned as a tag in this stub, whereas Unity throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			transformValue = new Transform();
			Attach(transformValue);
			if (register)
			{
				Engine.Register(this);
			}
		}

		internal void Attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
			if (c is Transform)
			{
				transformValue = (Transform)c;
			}
		}

		public Transform transform { get { return transformValue; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transformValue.parent;
				return activeSelfValue && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Unity 4's old property: reads whether the object is active in the scene, writes activeSelf.
		/// </summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			activeSelfValue = value;
			if (!value)
			{
				Engine.StopRoutines(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in transformValue.children.ToArray())
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true);
		}

		/// <summary>
		/// The first active object in the scene of that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }

		public override string name
		{
			get { return gameObjectValue.name; }
			set { gameObjectValue.name = value; }
		}

		public string tag
		{
			get { return gameObjectValue.tag; }
			set { gameObjectValue.tag = value; }
		}

		public Renderer renderer { get { return gameObjectValue.renderer; } }
		public Collider collider { get { return gameObjectValue.collider; } }
		public AudioSource audio { get { return gameObjectValue.audio; } }
		public Camera camera { get { return gameObjectValue.camera; } }
		public Rigidbody rigidbody { get { return gameObjectValue.rigidbody; } }
		public Animation animation { get { return gameObjectValue.animation; } }
		public GUITexture guiTexture { get { return gameObjectValue.guiTexture; } }

		public T GetComponent<T>() where T : Component { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }

		/// <summary>
		/// Called on a copy made by Instantiate, after its references were pointed into the copy.
		/// </summary>
		internal virtual void OnCloned()
		{
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in this stub, so changing it calls no OnEnable or OnDisable, as
		/// setting Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();
		public bool useGUILayout = true;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>
		/// Runs the routine at once up to its first yield, then once a frame after Update.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartNamed(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.FindMethod(GetType(), methodName, value != null);
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			return StartNamed((IEnumerator)m.Invoke(this, args), methodName);
		}

		Coroutine StartNamed(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(this, routine, methodName);
			routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines)
			{
				if (c.methodName == methodName)
				{
					c.done = true;
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines)
			{
				c.done = true;
			}
		}

		internal override void OnCloned()
		{
			awoken = false;
			started = false;
			routines = new List<Coroutine>();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		internal float resumeAt;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		/// <summary>
		/// Runs to the next yield; WaitForSeconds counts scaled time, anything else waits a frame; it
		/// goes on no sooner than the next frame.
		/// </summary>
		internal void Step()
		{
			try
			{
				if (done || !routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + owner.GetType().Name + ")\n" + e.StackTrace);
				return;
			}
			// A yielded Coroutine is not waited on here, so the outer routine resumes after one
			// frame, whereas Unity holds it until the nested routine has finished.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			resumeFrame = Time.frameCount + 1;
		}
	}

	/// <summary>
	/// SendMessage: calls the method of that name, private ones included, on every script of the
	/// object.
	/// </summary>
	static class Messages
	{
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			string key = type.FullName + "|" + name + "|" + withValue;
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
			{
				return found;
			}
			MethodInfo other = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.GetParameters().Length > 1)
					{
						continue;
					}
					if ((m.GetParameters().Length == 1) == withValue)
					{
						found = found ?? m;
					}
					else
					{
						other = other ?? m;
					}
				}
			}
			found = found ?? other;
			cache[key] = found;
			return found;
		}

		internal static void Send(GameObject target, string methodName, object value, bool withValue)
		{
			bool received = false;
			foreach (Component c in target.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
				{
					continue;
				}
				MethodInfo m = FindMethod(c.GetType(), methodName, withValue);
				if (m == null)
				{
					continue;
				}
				received = true;
				Invoke((MonoBehaviour)c, m, value);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal static object[] Arguments(MethodInfo m, object value)
		{
			ParameterInfo[] p = m.GetParameters();
			if (p.Length == 0)
			{
				return new object[0];
			}
			Type want = p[0].ParameterType;
			if (value == null)
			{
				return new object[] { want.IsValueType ? Activator.CreateInstance(want) : null };
			}
			if (!want.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(want))
			{
				value = Convert.ChangeType(value, want, System.Globalization.CultureInfo.InvariantCulture);
			}
			return new object[] { value };
		}

		/// <summary>
		/// Calls a life-cycle method (Awake, Update, OnTriggerEnter...) if the script has one.
		/// </summary>
		internal static void Call(MonoBehaviour target, string methodName, object value, bool withValue)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName, withValue);
			if (m == null || (m.GetParameters().Length == 1) != withValue)
			{
				return;
			}
			Invoke(target, m, value);
		}

		/// <summary>
		/// As in Unity, an exception in a script is logged as an error and the frame goes on.
		/// </summary>
		static void Invoke(MonoBehaviour target, MethodInfo m, object value)
		{
			try
			{
				object result = m.Invoke(target, Arguments(m, value));
				if (result is IEnumerator)
				{
					target.StartCoroutine((IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + m.Name + ")\n" + e.InnerException.StackTrace);
			}
		}
	}
}
