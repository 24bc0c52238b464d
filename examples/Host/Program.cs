// The start: loads MainMenu, then reads one command a line from standard input and runs 1/60 s
// frames between them, printing each level it loads, each log line and the texts on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_PREFS");
			Start(prefs ?? "game.prefs", Console.WriteLine);
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Run(line))
				{
					break;
				}
			}
			return 0;
		}

		/// <summary>
		/// Sets the engine up as Unity starts a player: the saved game, the log, the scene builder,
		/// and the first scene, MainMenu.
		/// </summary>
		public static void Start(string prefsFile, Action<string> output)
		{
			EngineHost.Reset();
			EngineHost.PlayerPrefsFile = prefsFile;
			EngineHost.Log = output;
			EngineHost.SceneBuilder = level =>
			{
				output("level " + level);
				if (!Scenes.Build(level))
				{
					output("no builder for level " + level + ": it loads empty");
				}
			};
			EngineHost.LoadLevel("MainMenu");
			EngineHost.RunFrame();
			PrintScreen(output);
		}

		static Action<string> Output = Console.WriteLine;

		/// <summary>
		/// Runs one command; false on quit.
		/// </summary>
		public static bool Run(string line)
		{
			string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#"))
			{
				return true;
			}
			try
			{
				switch (word[0])
				{
				case "click":
					Click(word[1]);
					break;
				case "key":
					EngineHost.PressKey(Key(word[1]));
					break;
				case "hold":
					EngineHost.HoldKey(Key(word[1]), Number(word[2]));
					break;
				case "wait":
					EngineHost.RunSeconds(Number(word[1]));
					break;
				case "send":
					Send(word);
					break;
				case "quit":
					return false;
				default:
					Output("unknown command: " + word[0]);
					return true;
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Output("cannot read the command: " + line);
				return true;
			}
			PrintScreen(Output);
			return !EngineHost.QuitRequested;
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		static KeyCode Key(string name)
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}

		/// <summary>
		/// What an animation event does: a message, with a number if given, to the named object.
		/// </summary>
		static void Send(string[] word)
		{
			GameObject target = GameObject.Find(word[1]);
			if (target == null)
			{
				Output("no object " + word[1]);
				return;
			}
			if (word.Length > 3)
			{
				target.SendMessage(word[2], Number(word[3]));
			}
			else
			{
				target.SendMessage(word[2]);
			}
			EngineHost.RunFrame();
		}

		/// <summary>
		/// Presses and releases the mouse over the named object, at the screen point where a camera
		/// that shows it sees it first along its ray.
		/// </summary>
		public static bool Click(string name)
		{
			Vector3? point = ScreenPointOf(name);
			if (!point.HasValue)
			{
				Output(name + " is not on the screen");
				EngineHost.RunFrame();
				return false;
			}
			EngineHost.PressMouse(point.Value);
			EngineHost.ReleaseMouse(point.Value);
			return true;
		}

		public static Vector3? ScreenPointOf(string name)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				BoxCollider box = go.collider as BoxCollider;
				if (go.name != name || !go.activeInHierarchy || box == null || !box.enabled)
				{
					continue;
				}
				Vector3 centre = go.transform.TransformPoint(box.center);
				foreach (Camera cam in EngineHost.Cameras())
				{
					Vector3 point = cam.WorldToScreenPoint(centre);
					RaycastHit hit;
					if (OnScreen(point, cam) && Physics.Raycast(cam.ScreenPointToRay(point), out hit, cam.farClipPlane) && hit.collider == box)
					{
						return point;
					}
				}
			}
			return null;
		}

		static bool OnScreen(Vector3 point, Camera cam)
		{
			return point.z > 0 && point.z < cam.farClipPlane && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
		}

		static bool Seen(Transform t)
		{
			Vector3 scale = t.lossyScale;
			if (Mathf.Abs(scale.x) < 0.01f || Mathf.Abs(scale.y) < 0.01f)
			{
				return false;
			}
			Renderer r = t.renderer;
			if (r != null && (!r.enabled || r.material.color.a < 0.01f))
			{
				return false;
			}
			foreach (Camera cam in EngineHost.Cameras())
			{
				if (OnScreen(cam.WorldToScreenPoint(t.position), cam))
				{
					return true;
				}
			}
			return false;
		}

		static string Shade(string text, Color color)
		{
			return color.r < 0.75f && color.g < 0.75f && color.b < 0.75f ? text + " (grey)" : text;
		}

		/// <summary>
		/// The texts on the screen: active labels and committed text meshes that a camera sees, and
		/// this frame's GUI labels.
		/// </summary>
		public static List<string> ScreenTexts()
		{
			List<string> texts = new List<string>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy || !Seen(go.transform))
				{
					continue;
				}
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && label.text != string.Empty && label.color.a > 0.01f)
				{
					texts.Add(Shade(label.text, label.color));
				}
				tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
				if (mesh != null && mesh.ShownText != string.Empty && mesh.ShownColor.a > 0.01f)
				{
					texts.Add(Shade(mesh.ShownText, mesh.ShownColor));
				}
			}
			texts.AddRange(EngineHost.GuiLabels);
			return texts;
		}

		static void PrintScreen(Action<string> output)
		{
			Output = output;
			output("screen: " + string.Join(" | ", ScreenTexts()).Replace("\n", " "));
		}
	}
}
