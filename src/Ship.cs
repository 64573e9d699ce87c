/*
 * One racer's movement, items and race progress, owned and ticked by Race. Start binds it to the
 * most recently spawned player prefab. Each Update either steers from input or lets the AI choose
 * waypoints, then ProcessItems picks a speed state and ProcessMotion moves the
 * CharacterController. Triggers and pickups call back in to set boosting, items, ammo, rum, daze
 * and checkpoints. For player 0, item changes are also pushed to the HUD through Race.
 */
using System;

[System.Serializable]
public class Ship {
	
	private Race race;
	/// <summary>
	/// Index into Race's per-player arrays and prefabIndex.shipMesh, and also the text CannonHit
	/// looks for in hitType.
	/// </summary>
	private int playerNumber = 1;
	private bool CPUPlayer;
	
	// Speeds: {Base, Boost, Cannon, Daze}
	private UnityEngine.Vector4 speed = new UnityEngine.Vector4(30, 60, 15, 7.5f);
	/// <summary>
	/// The current forward speed, eased toward speed[speedType] in ProcessMotion.
	/// </summary>
	private float acceleration = 1;
	/// <summary>
	/// Race time at which the current daze ends; until then ProcessItems ignores items.
	/// </summary>
	private float nextUndaze;
	
	private bool isBoosting;
	private float shipRotation;
	private float waterLevel;
	
	// Items
	public enum Inventory{None,Rum,Cannon,Mine};
	public Inventory item = Inventory.None;
	private bool useItem;
	
	// Rum
	public UnityEngine.Vector2 rum = new UnityEngine.Vector2(0, 75);
	/// <summary>
	/// True while a rum boost runs. It ends once 25 units have been spent since it started, or when
	/// the bottle empties.
	/// </summary>
	private bool usingRum;
	private float oldRumLevel;
	
	// Cannon
	// Cannon Balls {Current Count, Max Count}
	public UnityEngine.Vector2 cannonBalls = new UnityEngine.Vector2(0, 3);
	/// <summary>
	/// Earliest race time for the next shot; it also marks when cannon smoke is switched off.
	/// </summary>
	private float nextCannon;
	private float cannonDelay = 0.1f;
	private UnityEngine.GameObject cannonBallPrefab;
	
	// Daze
	private UnityEngine.ParticleEmitter myEmitter;
	
	// Animation
	public int animationDirection = -1;
	
	// OBJECTS AND COMPONENTS
	public UnityEngine.GameObject gameObject;
	public UnityEngine.Transform transform;
	private UnityEngine.GameObject mainCamera;
	private UnityEngine.CharacterController myController;
	public UnityEngine.GameObject shipMesh;
	private UnityEngine.AudioSource audioSource;
	private bool playRumAudio;
	private UnityEngine.ParticleSystem smokeParticles;
	private UnityEngine.ParticleSystem wakeEmitter;
	private Prefab_Index prefabIndex;
	private AI ai = new AI();
	
	public virtual void  Start ( Race newRace ,  int newPlayerNumber , bool newCPUPlayer  ){
		race = newRace;
		CPUPlayer = newCPUPlayer;
		playerNumber = newPlayerNumber;
		
		// Reference needed objects
		waterLevel = UnityEngine.GameObject.Find("Water").transform.position.y;
		
		prefabIndex = UnityEngine.GameObject.Find("/_Manager").GetComponent(typeof(Prefab_Index)) as Prefab_Index;
		
		// Depends on Race's temporary "Player_#" name, which is replaced below.
		gameObject = UnityEngine.GameObject.Find("Player_#/Character_Capsule");
		transform = gameObject.transform;
		
		mainCamera = transform.Find("Camera").gameObject;
		
		myController = gameObject.GetComponent("CharacterController") as UnityEngine.CharacterController;
		
		// Instantiate this players Ship Mesh
		shipMesh = UnityEngine.Object.Instantiate(prefabIndex.shipMesh[playerNumber],transform.position,transform.rotation) as UnityEngine.GameObject;
		// Parenting makes the mesh move with the capsule, while its rotation is still set directly
		// in SteerShip.
		shipMesh.transform.parent = transform;
		
		audioSource = gameObject.audio;
		smokeParticles = gameObject.transform.Find("Particle System").GetComponent(typeof(UnityEngine.ParticleSystem)) as UnityEngine.ParticleSystem;
		wakeEmitter = gameObject.transform.Find("Wake Emitter").GetComponent(typeof(UnityEngine.ParticleSystem)) as UnityEngine.ParticleSystem;
		myEmitter = transform.Find("Daze").GetComponent(typeof(UnityEngine.ParticleEmitter)) as UnityEngine.ParticleEmitter;
		cannonBallPrefab = UnityEngine.GameObject.Find("Player_Cannonball");
		
		transform.parent.gameObject.name = "Player_" + playerNumber;
		
		// CPU ships get an AI and lose their camera, leaving only the human ship's camera.
		if (CPUPlayer) {
			ai.Start(this,playerNumber);
			UnityEngine.Object.Destroy(mainCamera);
		}
	}
	
	public virtual void  Update (){
		if (CPUPlayer)
			ai.FindNextWaypoint();
		else{
			SteerShip();
			RotateToMesh();
		}
					
		ProcessItems();
		
		// Clearing after ProcessItems makes a PressButton count for exactly one frame.
		if (useItem == true)
			useItem = false;
	}
	
	// Function for other objects to activate items
	public virtual void  PressButton (){
		useItem = true;
	}
	
	/// <summary>
	/// Order of precedence: while dazed, the ship moves at speed state 3 and items are ignored.
	/// Otherwise a running rum boost continues and returns early. Then a new shot or a new rum
	/// boost may start. Finally the ship uses the boost pad speed, the reverse-input speed (human
	/// only), or the base speed.
	/// </summary>
	public virtual void  ProcessItems (){
		// Disable cannon smoke when no ammo is spent
		if (smokeParticles.enableEmission == true)
			if (!(race.raceTime <= nextCannon))
				smokeParticles.enableEmission = false;
		
		// Reactivate wake when disabled (daze)
		if (!wakeEmitter.isPlaying)
		{
			wakeEmitter.Play();
			wakeEmitter.enableEmission = true;
		}
		// Is in Daze
		if (!(race.raceTime >= nextUndaze))
			ProcessMotion(3,100);
		else
		{
			// Disable daze particles
			if (myEmitter.emit == true)
				myEmitter.emit = false;
			
			// use items
			if (!CPUPlayer)
			{
				if (usingRum == true)
				{
					// A rum boost drains every frame until SpendRum clears usingRum.
					SpendRum(1);
					ProcessMotion(1,75);
					return;
				}
				
				if (UnityEngine.Input.GetAxisRaw("Vertical") > 0 || useItem == true)
				{
					if (item == Ship.Inventory.Cannon && !(cannonBalls[0] <= 0)) 
					{
						// GetButtonDown only fires on the press edge, so holding up does not
						// repeat. Shots are further spaced by nextCannon.
						if (UnityEngine.Input.GetButtonDown("Vertical") == true || useItem == true)
							if (!(race.raceTime < nextCannon))
								FireCannon();
					}
					else if (!usingRum && item == Ship.Inventory.Rum && !(rum[0] <= 0))
						if (UnityEngine.Input.GetButtonDown("Vertical") == true || useItem == true)
						{
							
							// This flag makes SpendRum play the boost sound once at the start. The
							// CPU branch never sets it, so AI rum is silent.
							playRumAudio = true;
							usingRum = true;
							oldRumLevel = rum[0];
							SpendRum(1);
							ProcessMotion(1,75);
							return;
						}
				}
			}
			else // CPU Player
			{
				if (usingRum == true)
				{
					SpendRum(1);
					ProcessMotion(1,75);
					return;
				}
				
				// ai.shouldFire and ai.shouldBoost come from the AI trigger volumes. Cannon is
				// checked before rum.
				if (ai.shouldFire == true && item == Ship.Inventory.Cannon && !(cannonBalls[0] <= 0))
				{
					if (!(race.raceTime < nextCannon))
						FireCannon();
				}
				else if (ai.shouldBoost == true && item == Ship.Inventory.Rum && !(rum[0] <= 0))
				{
					usingRum = true;
					oldRumLevel = rum[0];
					SpendRum(1);
					ProcessMotion(1,75);
					return;
				}
			}
			
			// The second ProcessMotion argument is the easing rate; larger values reach the target
			// speed faster.
			if (isBoosting)
				ProcessMotion(1,150);
			else if (!CPUPlayer && !(UnityEngine.Input.GetAxisRaw("Vertical") >= 0))
				ProcessMotion(2,30);
			else
				ProcessMotion(0,20);
		}
	}
	
	public virtual void  ProcessMotion ( int speedType , int smoothSpeed  ){
		// Lower-ranked ships and lower player numbers go faster. Example: rank 4 as player 3 gives
		// 1 + 0.28 − 0.09 = 1.19; rank 1 as player 0 gives 1.07.
		float speedMultiplier = 1+0.07f*race.GetPlayerRank(playerNumber);
		speedMultiplier -= 0.03f*playerNumber;
		
		// Speed changes by at most deltaTime × smoothSpeed per frame, e.g. rate 20 takes 1.5 s to
		// go from 30 to 60.
		acceleration = UnityEngine.Mathf.MoveTowards(acceleration,speed[speedType],UnityEngine.Time.deltaTime*smoothSpeed);
		
		UnityEngine.Vector3 motion = transform.forward.normalized*UnityEngine.Time.deltaTime*acceleration*speedMultiplier;
		// The vertical part snaps the capsule to the water height in a single move.
		motion.y = waterLevel-transform.position.y;
		myController.Move(motion);
	}
	
	// Curls the ship in the direction of your choice ;O
	public virtual void  SteerShip (){
		shipRotation += UnityEngine.Input.GetAxis("Horizontal")*UnityEngine.Time.deltaTime*0.4f;
		
		if (UnityEngine.Input.touchCount > 0)
		{
			int touches = UnityEngine.Input.touchCount;
			int validTouches = 0;
			float total = 0;
			
			
			for (int i = 0; i < touches; i++)
			{
				UnityEngine.Touch currentTouch = UnityEngine.Input.GetTouch(i);
				// Unity's touch y starts at the bottom, so only touches in the lower two thirds
				// count, e.g. below 720 at height 1080.
				if (currentTouch.position.y < UnityEngine.Screen.height/3*2)
				{
					validTouches++;
					total += currentTouch.position.x;
				}
			}
			
			if (validTouches > 0)
			{
				// Maps the average touch x to −1..1 from the screen centre, e.g. 600 on an
				// 800-wide screen gives 0.5.
				float average = (total/validTouches-UnityEngine.Screen.width/2)/(UnityEngine.Screen.width/2);
				shipRotation += average*UnityEngine.Time.deltaTime*0.5f;
			}
		}
		
		shipRotation = UnityEngine.Mathf.Clamp(shipRotation,-360,360);
		
		UnityEngine.Quaternion meshRotation = shipMesh.transform.rotation;
		// With x and z at 0, y = sin θ and w = cos θ form a unit quaternion that yaws by 2θ
		// radians.
		meshRotation.y = UnityEngine.Mathf.Sin(shipRotation);
		shipMesh.transform.rotation = meshRotation;
		UnityEngine.Quaternion newMeshRotation = shipMesh.transform.rotation;
		newMeshRotation.w = UnityEngine.Mathf.Cos(shipRotation);
		shipMesh.transform.rotation = newMeshRotation;
	}
	
	// Rotate transform to match the mesh's rotation
	public virtual void  RotateToMesh (){
		// The 3-degree band stops the left and right animations from flickering when the headings
		// nearly match. DeltaAngle measures across the 0/360 wrap.
		float yawGap = UnityEngine.Mathf.DeltaAngle(shipMesh.transform.eulerAngles.y,transform.eulerAngles.y);
		if (!(yawGap <= 3) && animationDirection != -1) {
			animationDirection = -1;
			shipMesh.animation.Blend("left");
		} else if (!(yawGap >= -3) && animationDirection != 1) {
			animationDirection = 1;
			shipMesh.animation.Blend("right");
		}

		// The capsule yaw follows the mesh at 10 × deltaTime per frame; ProcessMotion moves along
		// the capsule's forward.
		transform.rotation = UnityEngine.Quaternion.Euler(transform.eulerAngles.x,UnityEngine.Mathf.LerpAngle(transform.eulerAngles.y,shipMesh.transform.eulerAngles.y,UnityEngine.Time.deltaTime*10),transform.eulerAngles.z);
	}
	
	// Fire cannon and spend ammo
	public virtual void  FireCannon (){
		
		UnityEngine.AudioClip boomSound = prefabIndex.audioClip[0];

		audioSource.clip = boomSound;
		audioSource.Play();
		
		smokeParticles.Play();
		smokeParticles.enableEmission = true;
		
		// Spawned 1 unit up and 2 ahead. CannonHit skips any hitType containing this ship's
		// number, so this name can let a ship ignore its own balls.
		UnityEngine.GameObject cannonBall = UnityEngine.Object.Instantiate(cannonBallPrefab, transform.position + new UnityEngine.Vector3(0, 1, 0) + transform.forward*2, transform.rotation) as UnityEngine.GameObject;
		cannonBall.name = "P" + playerNumber +  "_Ball";
		cannonBall.AddComponent("Player_Cannonball");
		cannonBalls[0]--;
		// Enforces the 0.1 s gap between shots and keeps the smoke on until then.
		nextCannon = race.raceTime+cannonDelay;
		
		// Refresh item in case this was the last ammo
		if (item == Ship.Inventory.Cannon && !(cannonBalls[0] >= 1))
			item = Ship.Inventory.None;
		
		if (playerNumber != 0)
			return;
		
		race.CannonChangeColor();
	}
	
	// Add spare cannonballs to the players cannon
	public virtual void  SetCannonBalls ( int amount  ){
		// Ammo is only added while a cannon is held, and is clamped to the maximum of 3.
		if (item == Ship.Inventory.Cannon)
			cannonBalls[0] = UnityEngine.Mathf.Clamp(cannonBalls[0]+amount,0,cannonBalls[1]);
		
		if (playerNumber != 0)
			return;
		
		race.CannonChangeColor();
	}
	
	public virtual void  SpendRum ( float cost  ){
		// Rum boost sound
		if (playRumAudio == true) 
		{
			UnityEngine.AudioClip boostSound = prefabIndex.audioClip[2];

			audioSource.clip = boostSound;
			audioSource.Play();
			
			playRumAudio = false;
		}
		
		// Drains 20 × cost per second, so one boost (25 units) lasts about 1.25 s and a full 75
		// holds three boosts. Below 1 counts as empty: the item is dropped and the level is set to
		// 0.
		rum[0] = rum[0]-cost*20*UnityEngine.Time.deltaTime;
		if (!(rum[0] >= 1))
		{
			item = Ship.Inventory.None;
			rum[0] = 0;
			usingRum = false;
		}else if (!(rum[0] > oldRumLevel-25))
			usingRum = false;
		
		if (playerNumber != 0)
			return;
		
		race.RumChangeColor();
	}
	
	public virtual void  GetRum ( float amount  ){
		if (item == Ship.Inventory.Rum)
			rum[0] = UnityEngine.Mathf.Clamp(rum[0]+amount,0,rum[1]);
		
		if (playerNumber != 0)
			return;
		
		race.RumChangeColor();
	}
	
	// Get hit by cannon
	public virtual void  CannonHit ( float delay , String hitType  ){
		// Is not dazed and does not shoot itself
		if (!hitType.Contains(playerNumber.ToString()) && !(race.raceTime <= nextUndaze))
		{
			// Animate daze
			shipMesh.animation.Blend("Ship Spin");
			
			nextUndaze = race.raceTime+delay;
			myEmitter.emit = true;
		}
	}
	
	public virtual void  GetCheckPointNumber ( int checkPoint  ){
		// Checkpoints count only in order: just the next number advances progress, so repeats and
		// skips are ignored.
		if (race.checkpointProgress[playerNumber] == checkPoint-1)
			race.SetCheckpointProgress(playerNumber,checkPoint);
	}
	
	public virtual void  GetNextLap ( int checkPoint  ){
		// A lap counts only if the last checkpoint reached is the given one; progress then resets
		// to checkpoint 0.
		if (race.checkpointProgress[playerNumber] == checkPoint) {
			race.SetLapProgress(playerNumber, race.lapProgress[playerNumber] + 1);
			race.SetCheckpointProgress(playerNumber, 0);
		}
	}
	
	// Boost when AI going extra fast!
	public virtual void  FreeBoost ( bool boost  ){
		isBoosting = boost;
	}
	
	public virtual void  SetInventory ( Inventory newItem  ){
		// A pickup is ignored while an item is held. For player 0, the HUD refresh and pickup
		// sound still run either way.
		if (item == Inventory.None)
			item = newItem;
		
		if (playerNumber != 0)
			return;
		
		race.SetInventory();
		
		UnityEngine.AudioClip pickupSound = prefabIndex.audioClip[3];

		audioSource.clip = pickupSound;
		audioSource.Play();
	}
	
	public virtual void  NextLap ( bool newPrimaryTarget  ){
		// Resets the AI's lap-specific targeting so it starts tracking waypoints afresh.
		ai.speedOffset = 1;
		ai.primaryTarget = newPrimaryTarget;
		ai.highestTarget = 0;
	}
	
	public virtual void  SetShouldBoost ( bool should  ){
		ai.shouldBoost = should;
	}
	
	public virtual void  SetShouldFire ( bool should  ){
		ai.shouldFire = should;
	}
	
	public virtual void  SetCPUPlayer ( bool newCPUPlayer  ){
		CPUPlayer = newCPUPlayer;
		// Restarts the AI on every call; Race uses this at the finish to hand player 0 over to the
		// AI.
		ai.Start(this,playerNumber);
	}
}
