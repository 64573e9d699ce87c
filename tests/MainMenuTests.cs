/*
 * Checks level 0's menu by opening it with Play.Open, sending typed clicks and keys, and reading
 * back the printed text and the engine's static state: the loaded level, the quit flag and which
 * objects are active.
 */
using UnityEngine;
using Xunit;

// Level 0, the main menu.
public class MainMenuTests
{
	[Fact]
	public void StartButtonAndClickToStartLoadTheRace()
	{
		Assert.Contains("[level 1]", Play.Open(0, "click Start_Button"));
		// Besides printing "[level 1]", the click changes the engine's loaded level.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("[level 1]", Play.Open(0, "click Click_To_Start"));
	}

	[Fact]
	public void AboutShowsItsPanelAndAboutNoGoesBack()
	{
		Assert.Contains("About: (0.00, 0.00, 0.00) yaw 0.0 active", Play.Open(0, "click About_Button", "show About Main_Menu"));
		Assert.False(Play.Find("Main_Menu").active);
		Play.Run("click About_No");
		Assert.True(Play.Find("Main_Menu").active);
		Assert.False(Play.Find("About").active);
	}

	[Fact]
	public void ExitButtonAndEscapeQuit()
	{
		Assert.Contains("Quit", Play.Open(0, "click Exit_Button"));
		Assert.True(Engine.quit);
		Assert.Contains("Quit", Play.Open(0, "key Escape"));
		// Once quit is set, Program.Do returns false even for a plain frame step.
		Assert.False(Program.Do("frames 1"));
	}

	[Fact]
	public void ClickOnAMissingNameIsSaidAndTheMenuGoesOn()
	{
		// A missing name prints a message instead of failing. About_No counts as missing because
		// the About panel is not shown, and Start_Button still works afterwards.
		Assert.Contains("no active object: Nope", Play.Open(0, "frames 1", "click Nope"));
		Assert.Contains("no active object: About_No", Play.Run("click About_No"));
		Assert.Contains("[level 1]", Play.Run("click Start_Button"));
	}
}
