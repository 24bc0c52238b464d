// Stand-in for Unity 4's player loop: Awake and Start, FixedUpdate with physics, Update,
// coroutines, animation, OnGUI, removals and level loading, one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;
		internal static bool quitRequested;
		internal static Action<string> sceneBuilder;
		internal static Action<string> log = Console.WriteLine;
		internal static readonly List<string> guiLabels = new List<string>();
		static float fixedAccumulator;

		internal static void Reset()
		{
			ClearScene();
			scene = new List<GameObject>();
			pendingDestroy.Clear();
			pendingLevel = null;
			quitRequested = false;
			guiLabels.Clear();
			fixedAccumulator = 0;
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			Application.loadedLevelName = string.Empty;
			Application.platform = RuntimePlatform.WindowsEditor;
		}

		static void ClearScene()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			return new List<GameObject>(scene);
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && (!enabledOnly || mb.enabled))
					{
						yield return mb;
					}
				}
			}
		}

		internal static void AwakeNow(List<GameObject> made)
		{
			foreach (GameObject go in made)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken && !mb.destroyed)
					{
						mb.awoken = true;
						Messages.Call(mb, "Awake", null, false);
					}
				}
			}
		}

		static void StartNew()
		{
			AwakeNow(SceneObjects());
			foreach (MonoBehaviour mb in Behaviours(true))
			{
				if (!mb.started && mb.awoken)
				{
					mb.started = true;
					Messages.Call(mb, "Start", null, false);
				}
			}
		}

		static void CallAll(string methodName)
		{
			foreach (MonoBehaviour mb in Behaviours(true))
			{
				if (mb.started)
				{
					Messages.Call(mb, methodName, null, false);
				}
			}
		}

		internal static void RunFrame()
		{
			Time.BeginFrame();
			StartNew();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			// No LateUpdate is sent here, unlike Unity, which calls it on every enabled behaviour
			// after Update each frame.
			CallAll("Update");
			RunRoutines();
			foreach (GameObject go in SceneObjects())
			{
				Animation a = go.animation;
				if (a != null && go.activeInHierarchy && a.enabled)
				{
					a.Advance(Time.deltaTime);
				}
			}
			guiLabels.Clear();
			// OnGUI runs once per frame here; Unity calls it at least twice a frame, for layout
			// and repaint, and again for input events.
			CallAll("OnGUI");
			RunDestroys();
			Input.EndFrame();
			if (pendingLevel != null)
			{
				LoadNow();
			}
		}

		static void RunRoutines()
		{
			// Behaviours skips inactive objects, so their coroutines pause and resume after
			// reactivation; Unity stops the coroutines of an object when it is deactivated.
			foreach (MonoBehaviour mb in Behaviours(false))
			{
				foreach (Coroutine c in mb.routines.ToArray())
				{
					if (!c.done && Time.time >= c.resumeAt && Time.frameCount >= c.resumeFrame && !mb.destroyed)
					{
						c.Step();
					}
				}
				mb.routines.RemoveAll(c => c.done);
			}
		}

		internal static void StopRoutines(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour)
				{
					((MonoBehaviour)c).StopAllCoroutines();
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed)
			{
				pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			}
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> pair in pendingDestroy.ToArray())
			{
				if (Time.time >= pair.Value)
				{
					pendingDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent on removal, unlike Unity, which calls
		/// OnDestroy on a destroyed behaviour that had been active.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			if (go.transform.parent != null)
			{
				go.transform.parent.children.Remove(go.transform);
			}
			StopRoutines(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
			go.destroyed = true;
			scene.Remove(go);
		}

		/// <summary>
		/// Application.LoadLevel at the end of the frame: the scene's objects go, then the host's
		/// builder makes the new level.
		/// </summary>
		internal static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			// Every root object goes, with no exception for those Unity would keep across loads
			// through DontDestroyOnLoad.
			ClearScene();
			pendingDestroy.Clear();
			Physics.Reset();
			Application.loadedLevelName = level;
			Time.LevelLoaded();
			if (sceneBuilder != null)
			{
				sceneBuilder(level);
			}
		}
	}

	/// <summary>
	/// What only a host calls: the scene-builder hook, running frames, the mouse, keys and touches,
	/// the PlayerPrefs file, the log and what the screen shows. Nothing in the game's scripts uses it.
	/// </summary>
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;

		public static Action<string> SceneBuilder { set { Engine.sceneBuilder = value; } }
		public static Action<string> Log { set { Engine.log = value; } }
		public static bool QuitRequested { get { return Engine.quitRequested; } }
		public static string PlayerPrefsFile { set { PlayerPrefs.Open(value); } }
		public static RuntimePlatform Platform { set { Application.platform = value; } }
		public static IList<string> GuiLabels { get { return Engine.guiLabels.AsReadOnly(); } }

		/// <summary>
		/// Clears the scene and the clock, as at the start of a run.
		/// </summary>
		public static void Reset()
		{
			Engine.Reset();
		}

		public static void LoadLevel(string name)
		{
			Application.LoadLevel(name);
			Engine.LoadNow();
		}

		public static void RunFrame()
		{
			Engine.RunFrame();
		}

		public static void RunSeconds(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !Engine.quitRequested; i++)
			{
				Engine.RunFrame();
			}
		}

		/// <summary>
		/// A prefab: kept out of the scene, so it runs nothing and is not found, until instantiated.
		/// </summary>
		public static void MakePrefab(GameObject go)
		{
			go.inScene = false;
			Engine.scene.Remove(go);
			foreach (Transform child in go.transform.children)
			{
				MakePrefab(child.gameObject);
			}
		}

		public static void PressMouse(Vector2 point)
		{
			Input.mousePosition = point;
			Input.Press(0);
			Engine.RunFrame();
		}

		public static void ReleaseMouse(Vector2 point)
		{
			Input.mousePosition = point;
			Input.Release(0);
			Engine.RunFrame();
		}

		public static void PressKey(KeyCode key)
		{
			Input.KeyDown(key);
			Engine.RunFrame();
			Input.KeyUp(key);
		}

		public static void HoldKey(KeyCode key, float seconds)
		{
			Input.KeyDown(key);
			RunSeconds(seconds);
			Input.KeyUp(key);
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.touchList = new List<Touch>(touches);
		}

		public static List<GameObject> SceneObjects()
		{
			return Engine.SceneObjects();
		}

		public static IEnumerable<Camera> Cameras()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				Camera cam = go.camera;
				if (cam != null && cam.enabled && go.activeInHierarchy)
				{
					yield return cam;
				}
			}
		}
	}
}
