// The levels, built in code as the scene files would hold them: the objects, names, tags, layers
// and inspector values that the scripts look up. Missing art is a blank placeholder.
using System;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Fills Engine.levels by index, so calling it before every Engine.Open replaces the builders
	/// rather than adding copies; Engine.Load runs the builder stored for the opened level.
	/// </summary>
	public static void Register()
	{
		Engine.levels[0] = MainMenu;
		Engine.levels[1] = Race;
		Engine.levels[2] = TwoPlayers;
	}

	// Level 0: the main menu.
	static void MainMenu()
	{
		Make("_Manager", typeof(Main_Menu_Handler));
		foreach (string button in new[] { "Main_Menu/Start_Button", "Main_Menu/Exit_Button", "Main_Menu/About_Button", "About/About_No" })
			Make("NGUI/Camera/Anchor/Panel/" + button, typeof(Main_Menu_NGUI_Buttons));
		Make("Click_To_Start", typeof(ClickToStart));
	}

	// Level 1: the race.
	static void Race()
	{
		const string panel = "NGUI/Camera/Anchor/Panel/";
		// Scripts added while a builder runs are woken only after the builder returns, so fields
		// set further down, such as the clips and ship meshes on Prefab_Index, are already in
		// place when their Awake runs.
		GameObject manager = Make("_Manager", typeof(Main), typeof(Prefab_Index), typeof(Save), typeof(NGUI_Handler));
		Make("_Manager/Outro Sound", typeof(AudioSource));
		Make("_Manager/Music Loop", typeof(AudioSource)).audio.clip = Clip("music loop");
		Prefab_Index index = manager.GetComponent<Prefab_Index>();
		index.audioClip = new[] { Clip("cannon boom"), Clip("unused"), Clip("rum boost"), Clip("pickup"), Clip("first place"), Clip("other place") };
		index.shipMesh = new GameObject[4];
		// Engine.Prefab takes Wake out of the scene, so it gets no Awake, Start or Update and
		// GameObject.Find cannot reach it; Instantiate wakes each copy as it is made.
		GameObject wake = Engine.Prefab(Make("Wake", typeof(DestroyAfterDelay)));
		for (int i = 0; i < 4; i++)
		{
			index.shipMesh[i] = Engine.Prefab(Make("Ship_Mesh_" + i, typeof(Animation), typeof(MakeWake)));
			// Instantiate clones MakeWake member-wise, so every ship copy still points at this one
			// Wake prefab.
			index.shipMesh[i].GetComponent<MakeWake>().wake = wake;
		}

		GameObject capsule = Make("Player/Character_Capsule", typeof(CharacterController), typeof(AudioSource));
		capsule.tag = "Player";
		Make("Player/Character_Capsule/Camera", typeof(Camera), typeof(EnableCameraOnStart)).camera.enabled = false;
		Make("Player/Character_Capsule/Particle System", typeof(ParticleSystem));
		Make("Player/Character_Capsule/Wake Emitter", typeof(ParticleSystem));
		Make("Player/Character_Capsule/Daze", typeof(ParticleEmitter));
		Make("Player/Character_Capsule/AITargetCenter");
		// The capsule's parent is the Player root; Prefab takes it out of the scene with all its
		// children, so a later Make("Player/...") would build a new Player instead of finding this
		// one.
		manager.GetComponent<Main>().race.playerPrefab = Engine.Prefab(capsule.transform.parent.gameObject);

		Place(Make("Water"), 0, 4, 0);
		Make("Terrain", typeof(Collider));
		Place(Make("Player_Cannonball", typeof(Damage), typeof(Rigidbody), typeof(Collider)), 0, -50, 0);

		// Every panel path below passes through this camera, and Track_Camera's guiCamera fetches
		// it again at the end.
		Make("NGUI/Camera", typeof(Camera));
		foreach (string label in new[] { "Current_Lap_Label", "Current_Lap_Time_Label", "Total_Race_Time_Label", "Best_Lap_Time_Label", "Leader_Label" })
			Make(panel + "HUD_Labels/" + label, typeof(UILabel));
		foreach (string widget in new[] { "RumMeter", "BottlePlane", "CannonPlane" })
			Make(panel + "Item_GUI/" + widget, typeof(UIWidget));
		foreach (string item in new[] { "GUIBottle", "GUICannon", "Ammo/Ball_1", "Ammo/Ball_2", "Ammo/Ball_3" })
			Make(panel + "Item_GUI/" + item);
		Make(panel + "Intro/Countdown", typeof(UILabel));
		foreach (string label in new[] { "Total", "Total_Text", "Rank", "Lap 0", "Lap 1", "Lap 2", "Lap 0_Text", "Lap 1_Text", "Lap 2_Text" })
			Make(panel + "Outro/" + label, typeof(UILabel));
		((UILabel)Make(panel + "Outro/Total_Text").GetComponent("UILabel")).text = "Total: ";
		foreach (string button in new[] { "Outro/Start_Button", "Outro/Exit_Button", "PauseMenu/Pause_Menu/Restart_Button", "PauseMenu/Pause_Menu/MainMenu_Button",
			"PauseMenu/Restart_Menu/Restart_Yes", "PauseMenu/Restart_Menu/Restart_No", "PauseMenu/MainMenu_Menu/MainMenu_Yes", "PauseMenu/MainMenu_Menu/MainMenu_No",
			"Pause_Button", "Item_Button" })
			Make(panel + button, typeof(NGUI_Buttons));
		Make(panel + "PauseMenu/FadePlane", typeof(UIWidget));
		Make(panel + "PauseMenu/WoodBox", typeof(UIWidget));

		for (int i = 1; i <= 4; i++)
		{
			// i = 1..3 make Checkpoint_1..3 and i = 4 makes Finish, the only one with finishLine
			// set; all start at (0, 4, 0) and are moved just below.
			Checkpoint checkpoint = Place(Make(i < 4 ? "Checkpoint_" + i : "Finish", typeof(Collider), typeof(Checkpoint)), 0, 4, 0).GetComponent<Checkpoint>();
			checkpoint.checkPointNumber = i;
			checkpoint.finishLine = i == 4;
		}
		Place(Make("Checkpoint_1"), 442, 4, 378);
		Place(Make("Checkpoint_2"), 230, 4, 430);
		Place(Make("Checkpoint_3"), 149, 4, 168);
		Place(Make("Finish"), 436, 4, 311);
		Place(Make("AI_Lap_Trigger_Start", typeof(Collider), typeof(AI_Lap_Trigger)), 425, 4, 335).GetComponent<AI_Lap_Trigger>().triggerBehindFinish = false;
		Place(Make("AI_Lap_Trigger", typeof(Collider), typeof(AI_Lap_Trigger)), 436, 4, 300);
		// Hides waypoints 3 and 4 of AI.targets from a ship at the start.
		GameObject barrier = Place(Make("AI_Barrier", typeof(Collider)), 431, 4, 345);
		// Physics.Linecast skips an object whose layer bit is not in the mask, so a mask needs 1
		// << 9 = 512 to hit this barrier or the rocks.
		barrier.layer = 9;
		// Centred on (431, 4, 345) with unit scale, the box spans x 428 to 434, y 2 to 6 and z 344
		// to 346.
		barrier.GetComponent<Collider>().size = new Vector3(6, 4, 2);
		Place(Make("Rocks", typeof(Collider)), 300, 4, 200).layer = 9;

		PickupSpawnPoint spawnPoint = Place(Make("PickupSpawnPoint", typeof(PickupSpawnPoint)), 422, 4, 340).GetComponent<PickupSpawnPoint>();
		spawnPoint.prefab = Engine.Prefab(Make("Cannon_Pickup", typeof(CannonPickup), typeof(Collider)));
		spawnPoint.prefab2 = Engine.Prefab(Make("Rum_Pickup", typeof(RumPickup), typeof(Collider)));
		Place(Make("BoostTrigger", typeof(BoostTrigger), typeof(AudioSource), typeof(Collider)), 440, 4, 390).audio.clip = Clip("boost pad");
		Place(Make("AI_Boost_Trigger", typeof(AI_Boost_Trigger), typeof(Collider)), 426, 4, 444);
		Place(Make("AI_Cannon_Trigger", typeof(AI_Cannon_Trigger), typeof(Collider)), 320, 4, 460);
		Place(Make("WhirlPool", typeof(WhirlPool)), 206, 4, 411);
		// Make puts a new child at its parent's origin, so the shark starts at the already placed
		// whirlpool, (206, 4, 411).
		Make("WhirlPool/Shark", typeof(Shark), typeof(AudioSource), typeof(Collider)).audio.clip = Clip("shark");
		Place(Make("SharkFin", typeof(Damage), typeof(Collider)), 150, 4, 360);
		// These children are made while Cannon_Group is at the origin; placing the group
		// afterwards carries them along, since a child's world position follows its parent, so all
		// end at (230, 4, 230).
		Make("Cannon_Group/cannon_low", typeof(Animation));
		Make("Cannon_Group/Particle System", typeof(ParticleSystem));
		Make("Cannon_Group/Cannon_Base", typeof(Animation));
		GameObject cannon = Make("Cannon_Group/Cannon_Base/Cannon_Trigger", typeof(Cannon), typeof(Renderer), typeof(AudioSource), typeof(Collider));
		cannon.audio.clip = Clip("scenery cannon");
		cannon.GetComponent<Cannon>().fireAnim = Make("Cannon_Group/Cannon_Base").animation;
		Place(Make("Cannon_Group"), 230, 4, 230);

		// The map's corners, seen by the GUI camera: NW straight ahead, SE low and right.
		TrackCamera map = Make("Track_Camera", typeof(Camera), typeof(TrackCamera)).GetComponent<TrackCamera>();
		map.nwCorner = Place(Make(panel + "Map_NW"), 0, 0, 10).transform;
		map.seCorner = Place(Make(panel + "Map_SE"), 2, -3.4641f, 10).transform;
		map.guiCamera = Make("NGUI/Camera").camera;
	}

	// Level 2: two players, each with a boat and half the screen.
	static void TwoPlayers()
	{
		for (int i = 1; i <= 2; i++)
		{
			GameObject boat = Place(Make("Boat_" + i, typeof(Collider), typeof(AudioSource), typeof(Animation), typeof(PlayerStatus)), i * 20, 0, 0);
			boat.tag = "Player";
			boat.audio.clip = Clip("sinking");
			PlayerStatus status = boat.GetComponent<PlayerStatus>();
			status.fire = Make("Boat_" + i + "/Fire", typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
			status.sinking = boat.animation;
			// i = 1 gives x 10 and i = 2 gives x 510, so each player's readouts start 10 in from
			// the left of a 500-wide column.
			status.healthPos = new Vector2(i * 500 - 490, 10);
			status.pointsPos = new Vector2(i * 500 - 490, 25);
			Camera camera = Make("Camera_" + i, typeof(Camera), typeof(EnableCameraOnStart)).camera;
			camera.enabled = false;
			// i = 1 starts the viewport at x 0 and i = 2 at x 0.5, each half the width and the
			// full height, giving the left and right halves.
			camera.rect = new Rect(i * 0.5f - 0.5f, 0, 0.5f, 1);
			camera.fieldOfView = 40;
			Pickup coin = Place(Make("Coin_" + i, typeof(Collider), typeof(AudioSource), typeof(Pickup)), i * 20, 0, 10).GetComponent<Pickup>();
			coin.gameObject.tag = "5_Points";
			coin.audio.clip = coin.coins = Clip("coins");
			coin.child1 = Make("Coin_" + i + "/Coin_Top");
			coin.child2 = Make("Coin_" + i + "/Coin_Sparkle");
		}
		Make("Camera_1").tag = "MainCamera";
		PlayerSelect select = Make("PlayerSelect", typeof(PlayerSelect)).GetComponent<PlayerSelect>();
		select.player1 = Make("Boat_1");
		select.camera1 = Make("Camera_1");
		select.player2 = Make("Boat_2");
		select.camera2 = Make("Camera_2");

		// The missile flies along the row of targets; the wall hides Target_3 from the start.
		Seek missile = Make("Missile", typeof(CharacterController), typeof(Seek)).GetComponent<Seek>();
		missile.targets = new[] { Place(Make("Target_1"), 0, 0, 10), Place(Make("Target_2"), 10, 0, 20), Place(Make("Target_3"), 0, 0, 30) };
		GameObject wall = Place(Make("Wall", typeof(Collider)), 0, 0, 25);
		wall.layer = 8;
		// The missile is never placed, so it starts at the origin. The wall's box spans x -2 to 2,
		// y -2 to 2 and z 24.5 to 25.5: a segment from the origin to Target_3 runs along x = 0 and
		// crosses it, while one from Target_2 is at x = 5 when z = 25 and misses. A Linecast sees
		// the wall only with bit 8 (256) in its mask.
		wall.GetComponent<Collider>().size = new Vector3(4, 4, 1);

		TimedObjectDestructor splash = Make("Splash", typeof(TimedObjectDestructor)).GetComponent<TimedObjectDestructor>();
		splash.detachChildren = true;
		Make("Splash/Drop_1");
		Make("Splash/Drop_2");
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static GameObject Place(GameObject g, float x, float y, float z)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	// Finds or makes the object at path, its parents included, and adds the components.
	static GameObject Make(string path, params Type[] components)
	{
		Transform at = null;
		foreach (string part in path.Split('/'))
		{
			// For the first part, the leading slash makes Engine.Find accept only a parentless
			// object, inactive ones included, and a prefab of that name is out of the scene and
			// not found; later parts look only among the direct children of at.
			Transform next = at == null ? (Engine.Find("/" + part, true) ?? new GameObject(part)).transform : at.Find(part);
			if (next == null)
			{
				next = new GameObject(part).transform;
				// The parent setter keeps the world pose, so a fresh child under WhirlPool at
				// (206, 4, 411) would get local (-206, -4, -411) without the reset below.
				next.parent = at;
				next.localPosition = Vector3.zero;
				next.localRotation = Quaternion.identity;
			}
			at = next;
		}
		// Types are added on every call, even to an object that already existed, so repeating a
		// path with types would add each a second time.
		foreach (Type component in components)
			at.gameObject.AddComponent(component);
		return at.gameObject;
	}
}
