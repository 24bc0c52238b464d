/*
 * Drives two cut scenes through Play. The Mission2 scene shows its speaker name, types a line at
 * most one character per frame, completes the line on a click on BlackTop, clears it, and finally
 * loads Mission2_1. The Mission3 scene loads Mission3_1 soon after Skip is clicked.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CutSceneTests
	{
		[Fact]
		public void LinesTypeOutAClickCompletesOneAndTheLastLeadsToTheMission()
		{
			using (Play play = new Play("CutSceneMission2"))
			{
				UILabel top = Play.Get<UILabel>("TextTop");
				play.Do("wait 3.1");
				Assert.Equal("Ranger", Play.Get<UILabel>("TextTopName").text);
				for (int frame = 0; frame < 20; frame++)
				{
					int before = top.text.Length;
					EngineHost.RunFrame();
					Assert.InRange(top.text.Length - before, 0, 1);
				}
				Assert.InRange(top.text.Length, 4, 30);
				Assert.StartsWith(top.text, "The snow valley is full of beasts.");
				play.Do("click BlackTop");
				Assert.Equal("The snow valley is full of beasts.", top.text);
				play.Do("wait 2.2");
				Assert.Equal(string.Empty, top.text);
				play.Do("wait 12");
				Assert.Contains("level Mission2_1", play.Log);
			}
		}

		[Fact]
		public void SkipLoadsTheNextSceneAtOnce()
		{
			using (Play play = new Play("CutSceneMission3"))
			{
				play.Do("wait 3.2", "click Skip", "wait 1.1");
				Assert.Contains("level Mission3_1", play.Log);
			}
		}
	}
}
