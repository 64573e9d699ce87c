/*
 * Checks level 2's two-boat scene through typed keys, triggers and "send" commands that deliver a
 * named message with an argument to an object. Results are read from the GUI label text in
 * Engine.guiLabels, from particle emitters and animations, and from the printout. Each test opens
 * the level again, so both boats start at 3 health and 0 points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level 2, two players: player select, player status, homing missile, timed destruction.
public class TwoPlayerTests
{
	[Fact]
	public void PlayerSelectKeepsOneBoatAndGivesItsCameraTheScreen()
	{
		Play.Open(2, "frames 1");
		Assert.True(Play.Find("Camera_1").camera.enabled && Play.Find("Camera_2").camera.enabled);
		// Return keeps Boat_1 and removes Boat_2, and Camera_1 then fills the whole screen at a
		// 60-degree field of view. Backslash does the reverse, and Backspace goes back to level 0.
		Play.Run("key Return");
		Assert.Null(GameObject.Find("Boat_2"));
		Camera camera = Play.Find("Camera_1").camera;
		Assert.Equal("(x:0.00, y:0.00, width:1.00, height:1.00)", camera.rect.ToString());
		Assert.Equal(60, camera.fieldOfView);
		Play.Open(2, "frames 1", "key Backslash");
		Assert.Null(GameObject.Find("Boat_1"));
		Assert.Equal(1, Play.Find("Camera_2").camera.rect.width);
		Assert.Contains("[level 0]", Play.Run("key Backspace"));
	}

	[Fact]
	public void CoinsScorePointsAndDamageSinksTheBoat()
	{
		Play.Open(2, "frames 1");
		// guiLabels holds points, then health, for each boat in turn.
		Assert.Equal(new[] { "Points: 0", "Health: 3", "Points: 0", "Health: 3" }, Engine.guiLabels);
		// A coin adds 5 points and drops its top and sparkle children at once, while the coin
		// itself stays.
		Assert.Contains("[audio] coins", Play.Run("enter Coin_1 Boat_1"));
		Assert.Equal("Points: 5", Engine.guiLabels[0]);
		Assert.NotNull(GameObject.Find("Coin_1"));
		Assert.Null(Play.Find("Coin_1/Coin_Top"));
		Assert.Null(Play.Find("Coin_1/Coin_Sparkle"));
		// Once its sound has played, the coin is gone, so a spawn point can replace it.
		Play.Run("frames 51");
		Assert.Null(GameObject.Find("Coin_1"));
		ParticleEmitter fire = Play.Find("Boat_1/Fire").GetComponent<ParticleEmitter>();
		Play.Run("send Boat_1 ApplyDamage 1");
		Assert.Equal("Health: 2", Engine.guiLabels[1]);
		Assert.False(fire.emit);
		Play.Run("send Boat_1 ApplyDamage 1");
		Assert.True(fire.emit);
		string death = Play.Run("send Boat_1 ApplyDamage 1");
		// The third hit of 1 brings health to 0. Death is printed, the sinking cue plays, and
		// SetDead is sent twice with no receiver.
		Assert.Contains("You are DEAD!!!\n[audio] sinking\nSendMessage SetDead has no receiver!\nSendMessage SetDead has no receiver!", death);
		Assert.True(Play.Find("Boat_1").animation.isPlaying);
		Assert.Contains("YOU WIN", Play.Run("send Boat_1 AddPoints 50"));
	}

	[Fact]
	public void MissileFliesToTheFurthestVisibleTargetAndNeverBack()
	{
		Assert.Contains("0\n1\n2\n", Play.Open(2, "frames 1"));
		Transform missile = Play.Find("Missile").transform;
		// Target_2 at (10, 0, 20): Target_3 straight ahead is behind the wall.
		Assert.Equal(26.57f, missile.eulerAngles.y, 1);
		// After one frame the missile is 0.1 units from the origin.
		Assert.Equal(0.1f, missile.position.magnitude, 3);
		Play.Run("frames 200");
		// Past the wall's edge it sees Target_3 at (0, 0, 30) and turns to it.
		Assert.True(Vector3.Distance(missile.forward, (new Vector3(0, 0, 30) - missile.position).normalized) < 0.01f);
		// A later frame no longer prints 0.
		Assert.DoesNotContain("0\n", Play.Run("frames 1"));
	}

	[Fact]
	public void SplashIsDestroyedAfterOneSecondLeavingItsChildren()
	{
		// Splash still exists at frame 45 and is gone by 55. Its children are left behind: Drop_1
		// has no parent, and Drop_2 is found at the root path.
		Play.Open(2, "frames 45");
		Assert.NotNull(GameObject.Find("Splash"));
		Play.Run("frames 10");
		Assert.Null(GameObject.Find("Splash"));
		Assert.Null(Play.Find("Drop_1").transform.parent);
		Assert.NotNull(GameObject.Find("/Drop_2"));
	}

	// Fire starts at half health (3 / 2 = 1), death comes at 0, and every addition past 50 wins.
	[Fact]
	public void FireAtHalfHealthDeathAtZeroAndWinsFromFiftyPoints()
	{
		Play.Open(2, "frames 1", "send Boat_2 ApplyDamage 2");
		Assert.True(Play.Find("Boat_2/Fire").GetComponent<ParticleEmitter>().emit);
		// Zero damage changes nothing, and damage beyond the remaining health still kills.
		Assert.DoesNotContain("DEAD", Play.Run("send Boat_2 ApplyDamage 0"));
		Assert.Contains("DEAD", Play.Run("send Boat_2 ApplyDamage 5"));
		// 45 points stays below 50; reaching 50 wins, and so does each point added after that.
		Assert.DoesNotContain("WIN", Play.Run("send Boat_2 AddPoints 45"));
		Assert.Contains("YOU WIN", Play.Run("send Boat_2 AddPoints 5"));
		Assert.Contains("YOU WIN", Play.Run("send Boat_2 AddPoints 1"));
	}
}
