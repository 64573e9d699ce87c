/*
 * Drives level 1 through typed commands. Frame steps advance the countdown and clocks, "enter"
 * fires a trigger entry for a ship, and axis, touch and click commands stand for player input.
 * Results are read back from UILabel text, transforms and animation clips found with Play.Find.
 * Lap takes one ship through the three checkpoints and the finish in order, which counts as one
 * lap. The last test builds a Race directly, with no level open, to check time formatting.
 */
using System;
using UnityEngine;
using Xunit;

// Level 1, the race: start, HUD, ships, checkpoints and laps, finish and pause.
public class RaceTests
{
	/// <summary>
	/// Ships move and touch triggers as their Character_Capsule child, so positions and "enter"
	/// commands use these paths.
	/// </summary>
	const string Player0 = "Player_0/Character_Capsule", Player1 = "Player_1/Character_Capsule";

	public static string Text(string name)
	{
		// The label is fetched by its string component name and cast to UILabel; Play.Find also
		// reaches labels that are inactive.
		return ((UILabel)Play.Find(name).GetComponent("UILabel")).text;
	}

	public static float Yaw(string name)
	{
		return Play.Find(name).transform.eulerAngles.y;
	}

	static string Lap(string ship)
	{
		// Returns the combined printout of the four entries, so the finish tests can look for
		// audio cues in it.
		return Play.Run("enter Checkpoint_1 " + ship, "enter Checkpoint_2 " + ship, "enter Checkpoint_3 " + ship, "enter Finish " + ship);
	}

	[Fact]
	public void RaceStartsWithFourShipsAndACountdown()
	{
		Assert.Contains("[audio] music loop", Play.Open(1, "frames 1"));
		for (int i = 0; i < 4; i++)
			Assert.NotNull(Play.Find("Player_" + i + "/Character_Capsule/Ship_Mesh_" + i + "(Clone)"));
		// Only player 0's ship carries a camera.
		Assert.True(Play.Find(Player0 + "/Camera").camera.enabled);
		Assert.Null(Play.Find(Player1 + "/Camera"));
		Assert.Equal("3", Text("Countdown"));
		// The label shows 3 on the first frame, 2 by frame 61, 1 by 111 and Go! by 161, and it is
		// hidden by 211.
		Play.Run("frames 60");
		Assert.Equal("2", Text("Countdown"));
		Play.Run("frames 50");
		Assert.Equal("1", Text("Countdown"));
		Play.Run("frames 50");
		Assert.Equal("Go!", Text("Countdown"));
		Play.Run("frames 50");
		Assert.False(Play.Find("Countdown").active);
	}

	[Fact]
	public void HudShowsLapAndTimesAdvancing()
	{
		Play.Open(1, "frames 160");
		Assert.Equal("Lap # 1 / 3", Text("Current_Lap_Label"));
		// At frame 160 the clock reads 0.17 s, and 50 more frames add exactly one second, so one
		// frame is 0.02 s. On the first lap the lap time equals the total time.
		Assert.Equal("Time: 0:00.17", Text("Total_Race_Time_Label"));
		Play.Run("frames 50");
		Assert.Equal("Time: 0:01.17", Text("Total_Race_Time_Label"));
		Assert.Equal("Lap Time: 0:01.17", Text("Current_Lap_Time_Label"));
	}

	[Fact]
	public void PlayerShipSteersSailsAtWaterHeightAndSlowsDown()
	{
		Play.Open(1, "frames 200");
		Vector3 start = Play.Find(Player0).transform.position;
		Play.Run("frames 10");
		float cruise = Play.Find(Player0).transform.position.z - start.z;
		// The ship holds y at 4 to three decimal places.
		Assert.Equal(4, Play.Find(Player0).transform.position.y, 3);
		float yaw = Yaw(Player0);
		// Holding Horizontal at 1 yaws the ship right into 1–90 degrees, and it keeps turning for
		// as long as the axis is held.
		Play.Run("axis Horizontal 1", "frames 5");
		Assert.InRange(Yaw(Player0), 1, 90);
		float turned = Yaw(Player0);
		Play.Run("frames 5");
		Assert.True(Yaw(Player0) > turned);
		// Steered back right, the mesh leads the ship across north by more than 3 degrees.
		Play.Open(1, "frames 200", "axis Horizontal -1", "frames 6", "axis Horizontal 1", "frames 8");
		Assert.Equal("right", Play.Find(Player0 + "/Ship_Mesh_0(Clone)").animation.clip);

		// Vertical -1 makes the ship cover less z in ten frames than it did at cruise.
		Play.Open(1, "frames 200", "axis Vertical -1");
		start = Play.Find(Player0).transform.position;
		Play.Run("frames 10");
		Assert.True(Play.Find(Player0).transform.position.z - start.z < cruise);

		// A touch at (900, 700) keeps the heading within a degree of north; a touch at (900, 100)
		// turns it right into 1–90 degrees.
		Play.Open(1, "frames 200", "touch 900 700", "frames 5");
		Assert.True(Yaw(Player0) > 359 || Yaw(Player0) < 1);
		Play.Run("touch 900 100", "frames 5");
		Assert.InRange(Yaw(Player0), 1, 90);
	}

	[Fact]
	public void CpuShipTurnsToFirstTargetThenFollowsVisibleWaypoints()
	{
		Play.Open(1, "frames 170");
		// By frame 170 player 1's CPU ship has turned to a heading of 150–179 degrees.
		Assert.InRange(Yaw(Player1), 150, 179);
		Play.Open(1, "frames 151", "enter AI_Lap_Trigger_Start " + Player1, "frames 1");
		// Waypoint 2 (425.1, 337.6) is seen; 3 and 4, nearer the reach of 50, are behind AI_Barrier.
		Vector3 at = Play.Find(Player1).transform.position;
		// Atan2 of the x and z offsets gives the compass heading in degrees. Because that raw
		// angle is negative here, 360 is added to match eulerAngles, which reports 0–360.
		float toWaypoint2 = (float)(Math.Atan2(425.1 - at.x, 337.6 - at.z) * 180 / Math.PI) + 360;
		Assert.InRange(Yaw(Player1 + "/AITargetCenter"), toWaypoint2 - 1.5f, toWaypoint2 + 1.5f);
		Play.Open(1, "frames 151");
		// With the barrier's collider off, the nearer waypoints are no longer hidden, and the
		// target heading moves to 5–9 degrees.
		Play.Find("AI_Barrier").GetComponent<Collider>().enabled = false;
		Play.Run("enter AI_Lap_Trigger_Start " + Player1, "frames 1");
		Assert.InRange(Yaw(Player1 + "/AITargetCenter"), 5, 9);
		// Heading 340 with the target at 10 across north: the ship turns right.
		Play.Open(1, "frames 151");
		Play.Find(Player1).transform.position = new Vector3(444.19f, 4, 350.9f);
		Play.Find(Player1).transform.rotation = Quaternion.Euler(0, 340, 0);
		Play.Run("frames 1");
		Assert.Equal("right", Play.Find(Player1 + "/Ship_Mesh_1(Clone)").animation.clip);
	}

	[Fact]
	public void ThreeLapsFinishTheRaceWithTheOutro()
	{
		Play.Open(1, "frames 160");
		Lap(Player0);
		Assert.Equal("Lap # 2 / 3", Text("Current_Lap_Label"));
		Assert.Equal("1st", Text("Leader_Label"));
		Lap(Player0);
		// The 500-frame wait stretches the third lap to the 10.08 s shown in the outro.
		Play.Run("frames 500");
		Assert.Contains("[audio] first place", Lap(Player0));
		// Outro labels are numbered from 0, so the "Lap 2" pair shows the third lap.
		Assert.Equal("Lap 3: ", Text("Lap 2_Text"));
		Assert.Equal("0:10.08", Text("Lap 2"));
		Assert.Equal("0:10.4", Text("Total"));
		Assert.Equal("1st", Text("Rank"));
		// After the finish the HUD is hidden, but the ship still answers to steering.
		Assert.False(Play.Find("HUD_Labels").active);
		Vector3 at = Play.Find(Player0).transform.position;
		Play.Run("axis Horizontal 1", "frames 20");
		Assert.NotEqual(at, Play.Find(Player0).transform.position);
		Assert.Contains("[level 1]", Play.Run("click Start_Button"));
		Play.Open(1, "frames 160");
		// Player 1 finishes all three laps first, so player 0's finish gets the other-place cue
		// and ranks 2nd.
		for (int i = 0; i < 3; i++)
			Lap(Player1);
		Lap(Player0);
		Lap(Player0);
		Assert.Contains("[audio] other place", Lap(Player0));
		Assert.Equal("2nd", Text("Rank"));
		Assert.Contains("Quit", Play.Run("frames 1", "click Exit_Button"));
	}

	[Fact]
	public void PauseMenuPausesConfirmsAndResumes()
	{
		Play.Open(1, "frames 160", "click Pause_Button");
		// While paused, the race clock does not move over 20 frames.
		string time = Text("Total_Race_Time_Label");
		Play.Run("frames 20");
		Assert.Equal(time, Text("Total_Race_Time_Label"));
		Assert.True(Play.Find("FadePlane").active && Play.Find("WoodBox").active && Play.Find("Pause_Menu").active);
		Play.Run("click Restart_Button");
		Assert.True(Play.Find("Restart_Menu").active && !Play.Find("Pause_Menu").active);
		Play.Run("click Restart_No");
		Assert.True(!Play.Find("Restart_Menu").active && Play.Find("Pause_Menu").active);
		// Escape closes the main-menu confirmation and the fade plane and sets timeScale back to
		// 1.
		Play.Run("click MainMenu_Button", "key Escape");
		Assert.False(Play.Find("MainMenu_Menu").active || Play.Find("FadePlane").active);
		Assert.Equal(1, Time.timeScale);
		Play.Run("click Item_Button", "frames 5");
		Assert.NotEqual(time, Text("Total_Race_Time_Label"));
		// Pause_Button toggles, so a second click closes the pause menu.
		Play.Run("click Pause_Button", "click Pause_Button");
		Assert.False(Play.Find("Pause_Menu").active);
		// Restarting reloads level 1 with timeScale back at 1.
		Assert.Contains("[level 1]", Play.Run("click Pause_Button", "click Restart_Button", "click Restart_Yes"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("[level 0]", Play.Open(1, "frames 160", "click Pause_Button", "click MainMenu_Button", "click MainMenu_Yes"));
	}

	// A player that reaches the same checkpoint later ranks behind; a checkpoint out of order counts nothing.
	[Fact]
	public void RankBreaksTiesByArrivalAndCheckpointsCountOnlyInOrder()
	{
		Play.Open(1, "frames 160", "enter Checkpoint_1 " + Player1, "enter Checkpoint_1 " + Player0);
		Assert.Equal("2nd", Text("Leader_Label"));
		Play.Run("enter Checkpoint_2 " + Player0);
		Assert.Equal("1st", Text("Leader_Label"));
		Play.Open(1, "frames 160", "enter Checkpoint_2 " + Player0, "enter Checkpoint_1 " + Player1);
		Assert.Equal("2nd", Text("Leader_Label"));
		// Without Checkpoint_1 first, even Checkpoint_3 and Finish leave player 0 on lap 1 and in
		// 2nd place.
		Play.Run("enter Checkpoint_3 " + Player0, "enter Finish " + Player0);
		Assert.Equal("Lap # 1 / 3", Text("Current_Lap_Label"));
		Assert.Equal("2nd", Text("Leader_Label"));
	}

	[Fact]
	public void TimesShowALeadingZeroBelowTenSecondsAndMinutesPastSixty()
	{
		// A seconds value below ten gets a leading zero, and a whole second prints with no
		// fraction. 75.456 prints as 1:15.45, so the fraction is cut, not rounded, to two places.
		Race race = new Race { raceTime = 9.5f, lapTime = new float[,] { { 10.25f, 75.456f } } };
		Assert.Equal("0:09.5", race.GetFormattedRaceTime(""));
		race.raceTime = 10;
		Assert.Equal("Time: 0:10", race.GetFormattedRaceTime("Time: "));
		Assert.Equal("0:10.25", race.GetFormattedLapTime("", 0, 0));
		race.lapTime[0, 0] = 9.5f;
		Assert.Equal("0:09.5", race.GetFormattedLapTime("", 0, 0));
		Assert.Equal("1:15.45", race.GetFormattedLapTime("", 0, 1));
	}
}
