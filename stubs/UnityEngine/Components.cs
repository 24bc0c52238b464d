// Stand-in for Unity 4's built-in components the scripts use: Renderer and Material, placeholder
// textures, audio (no device: PlayClipAtPoint logs), Animation with events, Camera, GUI labels,
// GUITexture and ParticleSystem.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	/// <summary>
	/// A blank placeholder image.
	/// </summary>
	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Behaviour
	{
		Material materialValue;

		public Material material
		{
			get { return materialValue ?? (materialValue = new Material()); }
			set { materialValue = value; }
		}

		internal override void OnCloned()
		{
			if (materialValue != null)
			{
				materialValue = (Material)materialValue.ShallowCopy();
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// There is no sound device: a source only keeps its state, and PlayClipAtPoint writes a log line.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			PlayClipAtPoint(clip, position, 1f);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Debug.Log("sound " + (clip == null ? "(none)" : clip.name) + " at volume " + volume);
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Loop;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
		public AnimationClip clip;
		internal bool playing;

		public float length { get { return clip.length; } }
	}

	/// <summary>
	/// Named states over clips; a playing state's time runs with scaled time, and each event of its
	/// clip calls its function by SendMessage when the time passes it, once a loop.
	/// </summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string firstClip;
		public bool playAutomatically = true;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip, playing = false };
			if (firstClip == null)
			{
				firstClip = newName;
				states[newName].playing = playAutomatically;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}

		public bool Play() { return firstClip != null && Play(firstClip); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				return false;
			}
			foreach (AnimationState other in states.Values)
			{
				other.playing = false;
			}
			s.time = 0;
			s.playing = true;
			return true;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing || s.clip.length <= 0)
				{
					continue;
				}
				float before = s.time;
				s.time += dt * s.speed;
				foreach (AnimationEvent e in s.clip.events)
				{
					// Event times in every loop between the old and the new time.
					for (float at = e.time + Mathf.Floor(before / s.clip.length) * s.clip.length; at <= s.time; at += s.clip.length)
					{
						if (at > before || (before == 0 && at == 0))
						{
							SendMessage(e.functionName);
						}
					}
				}
				if (s.clip.wrapMode == WrapMode.Once && s.time >= s.clip.length)
				{
					s.playing = false;
				}
			}
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
			{
				copy[pair.Key] = new AnimationState { name = pair.Value.name, clip = pair.Value.clip, speed = pair.Value.speed, time = pair.Value.time, playing = pair.Value.playing };
			}
			states = copy;
		}
	}

	/// <summary>
	/// A perspective or orthographic view of the screen; ScreenPointToRay and WorldToScreenPoint
	/// agree with each other.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float farClipPlane = 1000f;

		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.camera;
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		float HalfHeight(float depth)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * depth;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Transform t = transform;
			if (orthographic)
			{
				Vector3 origin = t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize);
				return new Ray(origin, t.forward);
			}
			Vector3 local = new Vector3(nx * HalfHeight(1f) * aspect, ny * HalfHeight(1f), 1f);
			return new Ray(t.position, t.rotation * local);
		}

		/// <summary>
		/// Screen pixels, with z the depth in front of the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float depth = orthographic ? 1f : local.z;
			if (depth <= 0f)
			{
				return new Vector3(-1, -1, local.z);
			}
			float h = HalfHeight(depth);
			float nx = local.x / (h * aspect);
			float ny = local.y / h;
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, local.z);
		}
	}

	public class GUIStyle
	{
	}

	/// <summary>
	/// Labels drawn in this frame's OnGUI are kept for the host to print.
	/// </summary>
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
			Engine.guiLabels.Add(text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.guiLabels.Add(text);
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
	}
}
