/*
 * Checks level 1's track objects by opening the race, placing pickups and firing trigger entries
 * and exits with typed commands. Ship state is read through Main.GetPlayer, and scene state
 * through Play.Find and Engine.Active. Give copies one of the spawn point's two prefabs, names the
 * copy Given and sends a ship into it, so an item can be handed out without waiting for the
 * spawner. Moved measures straight-line travel over a number of frames, which the tests compare
 * before and after boosts. One frame is 0.02 s, so 50 frames make a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level 1's track: pickups, cannon and rum, boost pads, CPU item use, hazards, scenery, wakes, cameras.
public class TrackTests
{
	const string Player0 = "Player_0/Character_Capsule", Player1 = "Player_1/Character_Capsule";

	// The ship enters a pickup made from the spawn point's own asset.
	static string Give(string ship, bool cannon)
	{
		PickupSpawnPoint spawnPoint = Play.Find("PickupSpawnPoint").GetComponent<PickupSpawnPoint>();
		// prefab yields the cannon pickup and prefab2 the rum. The copy sits at the origin; the
		// "enter" command, not its position, triggers it.
		Object.Instantiate(cannon ? spawnPoint.prefab : spawnPoint.prefab2, Vector3.zero, Quaternion.identity).name = "Given";
		return Play.Run("enter Given " + ship);
	}

	static Ship Ship(int index)
	{
		// Ship objects come from the _Manager's Main component by player index.
		return Play.Find("_Manager").GetComponent<Main>().GetPlayer(index);
	}

	static float Moved(string ship, int frames)
	{
		Vector3 start = Play.Find(ship).transform.position;
		Play.Run("frames " + frames);
		return Vector3.Distance(start, Play.Find(ship).transform.position);
	}

	static int Pickups()
	{
		return Engine.Active<CannonPickup>().Count() + Engine.Active<RumPickup>().Count();
	}

	[Fact]
	public void SpawnPointPlacesOnePickupAndAnotherTenSecondsAfterItIsTaken()
	{
		Play.Open(1, "frames 1");
		Assert.Equal(1, Pickups());
		Component pickup = Engine.Active<CannonPickup>().Cast<Component>().Concat(Engine.Active<RumPickup>()).Single();
		// A cannon pickup floats at y 7 and a rum pickup at y 5; either kind may be the one
		// spawned.
		Assert.Equal(pickup is CannonPickup ? 7 : 5, pickup.transform.position.y);
		// Taken at frame 1, the pickup is still missing at frame 401, is back by 511 (about ten
		// seconds), and no second one piles up in the 600 frames after that.
		Play.Run("enter " + pickup.name + " " + Player0, "frames 400");
		Assert.Equal(0, Pickups());
		Play.Run("frames 110");
		Assert.Equal(1, Pickups());
		Play.Run("frames 600");
		Assert.Equal(1, Pickups());
	}

	[Fact]
	public void CannonPickupFiresBallsUntilTheLast()
	{
		Play.Open(1, "frames 160");
		Assert.Contains("[audio] pickup", Give(Player0, true));
		// One cannon pickup loads two balls. The bar turns yellow and ball icons up to Ball_2
		// show; it is red at one ball and green at three.
		Assert.Equal(new Color(1, 1, 0, 1), Play.Find("CannonPlane").GetComponent<UIWidget>().color);
		Assert.True(Play.Find("Ball_2").active && !Play.Find("Ball_3").active);
		Transform ship = Play.Find(Player0).transform;
		Assert.Contains("[audio] cannon boom", Play.Run("click Item_Button"));
		Transform ball = Play.Find("P0_Ball").transform;
		// The ball appears one unit up and two ahead of the ship. It then travels 20 units in 10
		// frames, which is 100 units a second.
		Assert.True(Vector3.Distance(ball.position, ship.position + new Vector3(0, 1, 0) + ship.forward * 2) < 1);
		Assert.Equal(new Color(1, 0, 0, 1), Play.Find("CannonPlane").GetComponent<UIWidget>().color);
		Vector3 from = ball.position;
		Play.Run("frames 10");
		Assert.Equal(20, Vector3.Distance(from, ball.position), 1);
		// Vertical 1 also fires. The last ball clears the item and hides the cannon GUI.
		Assert.Contains("[audio] cannon boom", Play.Run("axis Vertical 1", "frames 1"));
		Assert.False(Play.Find("CannonPlane").active || Play.Find("GUICannon").active);
		Assert.Equal(global::Ship.Inventory.None, Ship(0).item);
	}

	[Fact]
	public void BallsAndTheSharkFinDazeOtherShipsAndBallsBreakOnTerrainAndRocks()
	{
		Play.Open(1, "frames 160");
		Give(Player0, true);
		// Player 0's own ball does not daze it. Player 1 is dazed, spins and covers only 0.5–9
		// units in 50 frames, and the daze is over 130 frames after the hit.
		Play.Run("click Item_Button", "enter P0_Ball " + Player0, "enter P0_Ball " + Player1);
		Assert.False(Play.Find(Player0 + "/Daze").GetComponent<ParticleEmitter>().emit);
		Assert.True(Play.Find(Player1 + "/Daze").GetComponent<ParticleEmitter>().emit);
		Assert.Equal("Ship Spin", Play.Find(Player1 + "/Ship_Mesh_1(Clone)").animation.clip);
		Assert.InRange(Moved(Player1, 50), 0.5f, 9);
		Play.Run("frames 80");
		Assert.False(Play.Find(Player1 + "/Daze").GetComponent<ParticleEmitter>().emit);
		// A frame after hitting the rocks the ball is gone, and a second ball that hits Terrain is
		// destroyed the same way.
		Play.Run("enter P0_Ball AI_Barrier", "enter P0_Ball Rocks", "frames 1");
		Assert.Null(GameObject.Find("P0_Ball"));
		Play.Run("click Item_Button", "enter P0_Ball Terrain", "frames 1");
		Assert.Null(GameObject.Find("P0_Ball"));
		// The shark fin dazes any ship it touches, here a CPU ship.
		Play.Run("enter SharkFin Player_2/Character_Capsule");
		Assert.True(Play.Find("Player_2/Character_Capsule/Daze").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void RumFillsTheMeterBoostsAndDrainsTwentyASecond()
	{
		Play.Open(1, "frames 200");
		Give(Player0, false);
		UIWidget meter = Play.Find("RumMeter").GetComponent<UIWidget>();
		Assert.True(Play.Find("BottlePlane").active && Play.Find("GUIBottle").active && meter.gameObject.active);
		// One rum pickup fills 25 of a 75-unit meter, so the bar's y scale is 25 / 75 × 166.
		Assert.Equal(25f / 75 * 166, meter.transform.localScale.y, 2);
		Assert.Equal("RGBA(0.667, 0.333, 0.000, 1.000)", meter.color.ToString());
		Give(Player0, true);
		// A cannon taken while rum is held does not bring up the cannon GUI.
		Assert.False(Play.Find("GUICannon").active);
		float cruise = Moved(Player0, 10);
		Assert.Contains("[audio] rum boost", Play.Run("click Item_Button"));
		Assert.True(Moved(Player0, 10) > cruise * 1.2f);
		// Boosting drains 20 units a second, which is 0.4 a frame. After the click frame plus ten,
		// 25 − 11 × 0.4 = 20.6 units remain, and 55 frames more empty the meter and clear the
		// item.
		Assert.Equal(25 - 11 * 0.4f, Ship(0).rum[0], 2);
		Play.Run("frames 55");
		Assert.Equal(global::Ship.Inventory.None, Ship(0).item);
		Assert.False(Play.Find("BottlePlane").active || Play.Find("RumMeter").active);
	}

	[Fact]
	public void BoostPadSpeedsTheShipWhileInside()
	{
		Play.Open(1, "frames 300");
		float cruise = Moved(Player0, 10);
		// Inside the pad the ship moves over 1.5 times its cruise distance, and 100 frames after
		// leaving it is back within 5% of cruise.
		Assert.Contains("[audio] boost pad", Play.Run("enter BoostTrigger " + Player0, "frames 20"));
		Assert.True(Moved(Player0, 10) > cruise * 1.5f);
		Play.Run("exit BoostTrigger " + Player0, "frames 100");
		Assert.InRange(Moved(Player0, 10), cruise * 0.95f, cruise * 1.05f);
	}

	[Fact]
	public void CpuShipsUseTheirItemsInsideTheirTriggers()
	{
		Play.Open(1, "frames 160");
		Give(Player1, true);
		// Inside the trigger the CPU ship fires at once. After it leaves, one of its two balls is
		// still unused.
		Play.Run("enter AI_Cannon_Trigger " + Player1);
		Assert.NotNull(GameObject.Find("P1_Ball"));
		Play.Run("exit AI_Cannon_Trigger " + Player1, "frames 20");
		Assert.Equal(1, Ship(1).cannonBalls[0]);

		Give("Player_2/Character_Capsule", false);
		Give("Player_2/Character_Capsule", false);
		// Two rum pickups stack to 50.
		Assert.Equal(50, Ship(2).rum[0]);
		Play.Run("enter AI_Boost_Trigger Player_2/Character_Capsule", "exit AI_Boost_Trigger Player_2/Character_Capsule", "frames 100");
		// One boost spends 25 units, and no other starts once the ship has left.
		Assert.InRange(Ship(2).rum[0], 24, 25.01f);
	}

	[Fact]
	public void WhirlPoolSpinsAndShrinksAwayWhenABallHitsTheShark()
	{
		Play.Open(1, "frames 160");
		float yaw = RaceTests.Yaw("WhirlPool");
		Play.Run("frames 10");
		// The whirlpool turns 2 degrees a frame, 20 degrees in ten frames, wrapped at 360.
		Assert.Equal((yaw + 20) % 360, RaceTests.Yaw("WhirlPool"), 1);
		Assert.Contains("[audio] shark", Play.Run("enter WhirlPool/Shark " + Player0));
		Give(Player0, true);
		Play.Run("click Item_Button", "enter P0_Ball WhirlPool/Shark");
		// A ball on the shark switches off the shark's collider, and the whole whirlpool is
		// destroyed within five frames.
		Assert.False(Play.Find("WhirlPool/Shark").GetComponent<Collider>().enabled);
		Play.Run("frames 5");
		Assert.Null(Play.Find("WhirlPool"));
	}

	[Fact]
	public void SceneryCannonFiresEveryTwoSecondsOnceTriggered()
	{
		Play.Open(1, "frames 10");
		Renderer trigger = Play.Find("Cannon_Trigger").GetComponent<Renderer>();
		// The trigger's renderer starts hidden; a ship's entry shows it and starts both cannon
		// animations.
		Assert.False(trigger.enabled);
		Assert.Contains("[audio] scenery cannon", Play.Run("enter Cannon_Trigger " + Player0, "frames 1"));
		Assert.True(trigger.enabled && Play.Find("Cannon_Base").animation.isPlaying && Play.Find("cannon_low").animation.isPlaying);
		ParticleSystem smoke = Play.Find("Cannon_Group/Particle System").GetComponent<ParticleSystem>();
		Assert.True(smoke.enableEmission);
		Play.Run("frames 15");
		// The smoke stops within 15 frames. The next shot comes 101 frames after the trigger,
		// about two seconds.
		Assert.False(smoke.enableEmission);
		Assert.DoesNotContain("[audio]", Play.Run("frames 80"));
		Assert.Contains("[audio] scenery cannon", Play.Run("frames 5"));
		Assert.True(smoke.enableEmission);
	}

	[Fact]
	public void ShipsLeaveShortLivedWakesAndCamerasFollowTheirSettings()
	{
		Play.Open(1, "frames 50");
		// No wake exists in the first 50 frames. The first one faces yaw 0, is destroyed within 20
		// frames, and 16–24 wakes are alive at that point.
		Assert.Empty(Engine.Active<DestroyAfterDelay>());
		Play.Run("frames 2");
		DestroyAfterDelay wake = Engine.Active<DestroyAfterDelay>().First();
		Assert.Equal(0, wake.transform.eulerAngles.y % 360, 1);
		Play.Run("frames 20");
		Assert.True(wake == null);
		Assert.InRange(Engine.Active<DestroyAfterDelay>().Count(), 16, 24);
		Assert.True(Play.Find(Player0 + "/Camera").camera.enabled);
		Rect map = Play.Find("Track_Camera").camera.rect;
		Assert.Equal(0.5f, map.x, 3);
		Assert.Equal(0.2f, map.y, 3);
		Assert.Equal(0.3f, map.width);
		// Loaded ten seconds into the game, ships do not make up the wakes they missed.
		Play.Open(0, "frames 500", "click Start_Button", "frames 10");
		// Ten frames into the race only 4–12 wakes exist.
		Assert.InRange(Engine.Active<DestroyAfterDelay>().Count(), 4, 12);
	}

	[Fact]
	public void CannonBallsAreClampedToThree()
	{
		Play.Open(1, "frames 160");
		Give(Player0, true);
		Give(Player0, true);
		// A second pickup on top of two balls stops at 3, turns the bar green and shows Ball_3.
		Assert.Equal(3, Ship(0).cannonBalls[0]);
		Assert.True(Play.Find("Ball_3").active);
		Assert.Equal(new Color(0, 1, 0, 1), Play.Find("CannonPlane").GetComponent<UIWidget>().color);
	}
}
