// Small helpers the scene builders use to make objects: placeholder art (blank textures, plain
// boxes), labels, cameras and sounds.
using UnityEngine;

namespace Host
{
	public static class SceneKit
	{
		/// <summary>
		/// Parents with worldPositionStays false and then sets the world position, so position is
		/// always in world space, whatever the parent's place.
		/// </summary>
		public static GameObject Make(string name, Vector3 position, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			go.transform.position = position;
			return go;
		}

		/// <summary>
		/// A plain box: a renderer and a box collider of that size.
		/// </summary>
		public static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent = null)
		{
			GameObject go = Make(name, position, parent);
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		/// <summary>
		/// Unlike Box, this adds no renderer; callers add one where the object should show.
		/// </summary>
		public static GameObject Trigger(string name, Vector3 position, Vector3 size, Transform parent = null)
		{
			GameObject go = Make(name, position, parent);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
			return go;
		}

		public static UILabel Label(string name, Vector3 position, string text, Transform parent = null)
		{
			UILabel label = Make(name, position, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		/// <summary>
		/// A button: a box with a label on it.
		/// </summary>
		public static UILabel Button(string name, Vector3 position, string text, Transform parent = null)
		{
			// The collider is fixed at 2 by 0.8, and the label lives on the box object, so the
			// label's collider and transform are the box's.
			GameObject go = Box(name, position, new Vector3(2f, 0.8f, 0.2f), parent);
			UILabel label = go.AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		public static tk2dTextMesh Text(string name, Vector3 position, string text, Transform parent = null)
		{
			tk2dTextMesh mesh = Make(name, position, parent).AddComponent<tk2dTextMesh>();
			mesh.text = text;
			// tk2d needs Commit after the text changes for the mesh to show it.
			mesh.Commit();
			return mesh;
		}

		public static Camera Cam(string name, Vector3 position, bool orthographic)
		{
			Camera cam = Make(name, position).AddComponent<Camera>();
			cam.orthographic = orthographic;
			return cam;
		}

		public static AudioSource Sound(string name, Vector3 position, Transform parent = null)
		{
			AudioSource source = Make(name, position, parent).AddComponent<AudioSource>();
			// The clip is named after the source.
			source.clip = Clip(name);
			return source;
		}

		public static AudioClip Clip(string name)
		{
			// Each call makes a new clip, so two calls with one name give two clips.
			return new AudioClip(name, 1f);
		}

		public static Texture2D Blank()
		{
			return new Texture2D(1, 1);
		}

		/// <summary>
		/// count blank 1-by-1 textures; a count of zero gives an empty array.
		/// </summary>
		public static Texture[] Blanks(int count)
		{
			Texture[] all = new Texture[count];
			for (int i = 0; i < count; i++)
			{
				all[i] = Blank();
			}
			return all;
		}

		public static Quaternion Back
		{
			// A half turn about y, so a transform with this rotation faces -z.
			get { return Quaternion.AngleAxis(180f, Vector3.up); }
		}
	}
}
