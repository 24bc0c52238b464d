// The scene builder that Application.LoadLevel hands each level name to.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		/// <summary>
		/// Builds the level of that name; false where no builder knows it, and the level stays empty.
		/// </summary>
		public static bool Build(string level)
		{
			if (level == "MainMenu")
			{
				MainMenuScene.Build();
				return true;
			}
			if (level.StartsWith("CutSceneMission"))
			{
				CutSceneScene.Build(int.Parse(level.Substring("CutSceneMission".Length)));
				return true;
			}
			return MissionScene.Build(level);
		}
	}
}
