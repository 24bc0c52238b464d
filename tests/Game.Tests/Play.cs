using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// A run of the game through the host's start and commands, with a fresh saved game and the
	/// log kept.
	/// </summary>
	public sealed class Play : IDisposable
	{
		public readonly List<string> Log = new List<string>();
		internal readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

		public Play(string level = "MainMenu")
		{
			GlobalVar.soundVolume = 1;
			GlobalVar.isPause = false;
			GlobalVar.isCanControl = true;
			GlobalVar.isCanControlCounter = 0;
			GlobalVar.fightMode = false;
			GlobalVar.achiveUnlock.Clear();
			LocalizeManager.language = Language.En;
			UnityEngine.Random.seed = 7;
			Host.Program.Start(prefs, Log.Add);
			if (level != "MainMenu")
			{
				Load(level);
			}
		}

		public void Load(string level)
		{
			EngineHost.LoadLevel(level);
			EngineHost.RunFrame();
		}

		public void Do(params string[] commands)
		{
			foreach (string command in commands)
			{
				Host.Program.Run(command);
			}
		}

		/// <summary>
		/// One finger on the named object, as a phone sends it: a frame for each phase.
		/// </summary>
		public void Touch(string name, params TouchPhase[] phases)
		{
			EngineHost.Platform = RuntimePlatform.Android;
			Vector3 point = Host.Program.ScreenPointOf(name).Value;
			foreach (TouchPhase phase in phases)
			{
				EngineHost.SetTouches(new UnityEngine.Touch(point, phase));
				EngineHost.RunFrame();
			}
			EngineHost.SetTouches();
		}

		public List<string> Screen { get { return Host.Program.ScreenTexts(); } }

		public static T Get<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}

		public void Dispose()
		{
			EngineHost.PlayerPrefsFile = null;
			File.Delete(prefs);
		}
	}
}
