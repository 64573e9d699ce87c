/*
 * Holds the state of one race and is driven by plain Start and Update calls, since it is not a
 * MonoBehaviour. Start spawns numberOfPlayers ships, with player 0 human and the rest CPU, and
 * sizes the per-player progress arrays. Update ticks every ship, adds elapsed time and refreshes
 * the HUD. Ships report progress back through SetCheckpointProgress and SetLapProgress, which feed
 * GetPlayerRank and the leader label. When player 0 reaches the final lap, the game switches to
 * the outro and that ship is handed to the AI. The item HUD only ever reflects player 0.
 */
using System;

[System.Serializable]
public class Race {
	public Main sceneManager;
	
	public int numberOfPlayers = 4;
	public int numberOfLaps = 3;
	
	public UnityEngine.GameObject playerPrefab;
	public Ship[] players;
	
	public float raceTime;
	public float[,] lapTime;
	public int[] lapProgress;
	public int[] checkpointProgress;
	public int[] progressFrame;
	public int[] playerRank;
	public string leaderString;

	public UnityEngine.GameObject bottlePlane;
	public UnityEngine.GameObject rumMeter;
	public UnityEngine.GameObject GUIBottle;
	public UIWidget bottlePlaneWidget;
	public UIWidget rumMeterWidget;

	public UIWidget cannonPlaneWidget;
	public UnityEngine.GameObject cannonPlane;
	public UnityEngine.GameObject GUICannon;
	public UnityEngine.GameObject cannonBall_1;
	public UnityEngine.GameObject cannonBall_2;
	public UnityEngine.GameObject cannonBall_3;
	
	private UILabel currentLapLabel;
	private UILabel currentLapTimeLabel;
	private UILabel totalRaceTimeLabel;
	private UILabel bestLapTimeLabel;
	private UILabel leaderLabel;
	
	private UnityEngine.GameObject hudLabelGroup;
	
	public virtual void  Start ( Main newSceneManager  ){
		sceneManager = newSceneManager;
		
		players = new Ship[numberOfPlayers];
		// The extra column is needed because lapProgress can reach numberOfLaps. UpdateRaceTime
		// indexes lapTime[i, lapProgress[i]], so time after the final lap lands in that last slot.
		lapTime = new float[numberOfPlayers,numberOfLaps+1];
		
		lapProgress = new int[numberOfPlayers];
		checkpointProgress = new int[numberOfPlayers];
		progressFrame = new int[numberOfPlayers];
		playerRank = new int[numberOfPlayers];
		
		for (int i = 0; i < numberOfPlayers; i++) {
			UnityEngine.GameObject player = null;
			
			// Spawn grid of x 422/430 by z 315/330; every index from 3 upward uses the fourth
			// slot.
			if (i == 0)
				player = UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(422, 0, 315), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			else if (i == 1)
				player = UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(430, 0, 315), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			else if (i == 2)
				player = UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(422, 0, 330), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			else if (i > 2)
				player = UnityEngine.Object.Instantiate(playerPrefab, new UnityEngine.Vector3(430, 0, 330), UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			
			UnityEngine.Vector3 angles = player.transform.eulerAngles;
			angles.y += 180;
			player.transform.eulerAngles = angles;
			
			// Ship.Start finds its capsule by the path "Player_#/Character_Capsule" and then
			// renames this object to "Player_" + number. Each ship must therefore be started
			// before the next one is spawned, or Find could return the wrong one.
			player.name = "Player_#";
			
			players[i] = new Ship();
			
			bool isCPUPlayer;
			// Only index 0 is controlled by the local player.
			if (i == 0)
				isCPUPlayer = false;
			else
				isCPUPlayer = true;
			
			players[i].Start(this, i, isCPUPlayer);
		}
				
		GuiStart();
	}
	
	public virtual void  Update (){
		// Ships move first, then time is accumulated, then the HUD is drawn from the updated
		// values.
		for (int i = 0; i < numberOfPlayers; i++) {
			players[i].Update();
		}
		
		UpdateRaceTime();
		
		GuiUpdate();
	}

	/// <summary>
	/// Linear search comparing each ship's capsule GameObject by reference; returns null when none
	/// matches.
	/// </summary>
	public virtual Ship  FindPlayer ( UnityEngine.GameObject newPlayer  ){
		foreach (Ship player in players) {
			if (System.Object.ReferenceEquals(player.gameObject, newPlayer))
				return player;
		}
		return null;
	}
	
	/// <summary>
	/// Time only runs during GamePhase.Race. Each frame's delta goes to every player's current lap
	/// slot, e.g. lapProgress[1] = 2 adds to lapTime[1,2].
	/// </summary>
	public virtual void  UpdateRaceTime (){
		if (sceneManager.GetGamePhase() == GamePhase.Race) {
			float dt = UnityEngine.Time.deltaTime;
			
			raceTime += dt;
			for (int i = 0; i < numberOfPlayers; i++) {
				lapTime[i,lapProgress[i]] += dt;
			}
		}
	}
	
	public virtual void  SetCheckpointProgress ( int playerNumber , int progress  ){
		checkpointProgress[playerNumber] = progress;
		// The frame number breaks ties: of two ships on the same lap and checkpoint, the one that
		// got there in the earlier frame ranks ahead.
		progressFrame[playerNumber] = UnityEngine.Time.frameCount;
		
		// The leader label always shows player 0's rank, recomputed whenever any ship passes a
		// checkpoint. It relies on leaderLabel having been set by GuiStart.
		leaderString = GetFormattedLeaderLabel(GetPlayerRank(0));
		leaderLabel.text = leaderString;
	}
	
	/// <summary>
	/// Rank is 1 plus the number of ships strictly ahead: a higher lap, or the same lap with a
	/// higher checkpoint, or the same lap and checkpoint reached in an earlier frame. Comparing
	/// with itself adds nothing. Example: at lap 1, checkpoint 3, against (2,0), (1,5) and (1,3
	/// earlier) gives rank 4. Ships tied on all three share a rank.
	/// </summary>
	public virtual int  GetPlayerRank ( int playerNumber  ){
		playerRank[playerNumber] = 1;
		
		int lap = lapProgress[playerNumber];
		int check = checkpointProgress[playerNumber];
		int frame = progressFrame[playerNumber];
		for (int i = 0; i < numberOfPlayers; i++) {
			int iLap = lapProgress[i];
			int iCheck = checkpointProgress[i];
			int iFrame = progressFrame[i];
			
			if (lap < iLap)
				playerRank[playerNumber]++;
			else if (lap == iLap)
				if (check < iCheck)
					playerRank[playerNumber]++;
				else if (check == iCheck && frame > iFrame)
					playerRank[playerNumber]++;
		}
		
		return playerRank[playerNumber];
	}
	
	public virtual String  GetFormattedLeaderLabel ( int newPlayerRank  ){
		// 2 gives "2nd" and 3 gives "3rd"; any other value up to 3 (1, 0, negatives) gives "1st";
		// larger values get "th", e.g. 4 gives "4th".
		return newPlayerRank == 2 ? "2nd" : (newPlayerRank == 3 ? "3rd" : (newPlayerRank <= 3 ? "1st" : newPlayerRank.ToString() + "th"));
	}
	
	public virtual void  SetLapProgress ( int playerNumber , int progress  ){
		// The clamp keeps lapProgress within the numberOfLaps+1 columns of lapTime.
		lapProgress[playerNumber] = UnityEngine.Mathf.Clamp(progress,0,numberOfLaps);
		// Only player 0's lap count ends the race, whichever player called this. The finished
		// human ship then keeps racing under AI control.
		if (lapProgress[0] == numberOfLaps) {
			sceneManager.SetGamePhase(GamePhase.Outro);
			players[0].SetCPUPlayer(true);
		}
	}
	
	public virtual void  GuiStart (){
		// GameObject.Find only returns active objects, so every label and item object named here
		// must be active in the scene when this runs, or the GetComponent call that follows fails.
		currentLapLabel = UnityEngine.GameObject.Find("Current_Lap_Label").GetComponent(typeof(UILabel)) as UILabel;
		currentLapTimeLabel = UnityEngine.GameObject.Find("Current_Lap_Time_Label").GetComponent(typeof(UILabel)) as UILabel;
		totalRaceTimeLabel = UnityEngine.GameObject.Find("Total_Race_Time_Label").GetComponent(typeof(UILabel)) as UILabel;
		bestLapTimeLabel = UnityEngine.GameObject.Find("Best_Lap_Time_Label").GetComponent(typeof(UILabel)) as UILabel;
		leaderLabel = UnityEngine.GameObject.Find("Leader_Label").GetComponent(typeof(UILabel)) as UILabel;
		
		//GETTING OBJECTS FOR RUM HUD
		rumMeter = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/RumMeter");
		rumMeterWidget = rumMeter.GetComponent(typeof(UIWidget)) as UIWidget;
		// All item widgets start hidden until SetInventory shows the one for the held item.
		rumMeter.active = false;
		bottlePlane = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/BottlePlane");
		bottlePlaneWidget = bottlePlane.GetComponent(typeof(UIWidget)) as UIWidget;
		bottlePlane.active = false;
		
		GUIBottle = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/GUIBottle");
		GUIBottle.active = false;
		
		//GETTING OBJECTS FOR CANNON HUD
		cannonPlane = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/CannonPlane");
		cannonPlaneWidget = cannonPlane.GetComponent(typeof(UIWidget)) as UIWidget;
		cannonPlane.active = false;
		
		GUICannon = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/GUICannon");
		GUICannon.active = false;
		
		cannonBall_1 = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/Ammo/Ball_1");
		cannonBall_2 = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/Ammo/Ball_2");
		cannonBall_3 = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/Item_GUI/Ammo/Ball_3");
		cannonBall_1.active = false;
		cannonBall_2.active = false;
		cannonBall_3.active = false;
		
		hudLabelGroup = UnityEngine.GameObject.Find("/NGUI/Camera/Anchor/Panel/HUD_Labels");
	}
	
	public virtual void  GuiExit (){
		// Hides the label group together with all its children.
		hudLabelGroup.SetActiveRecursively(false);
	}
	
	public virtual void  GuiUpdate (){
		// Clamping to numberOfLaps-1 keeps the display at, e.g., "Lap # 3 / 3" after finishing.
		// The lap time below still reads the unclamped slot, i.e. time since the finish.
		int currentLap = UnityEngine.Mathf.Clamp(lapProgress[0],0,numberOfLaps-1);
		
		currentLapLabel.text = "Lap # " + (currentLap + 1) + " / " + numberOfLaps.ToString();
		
		totalRaceTimeLabel.text = GetFormattedRaceTime("Time: ");
		
		currentLapTimeLabel.text = GetFormattedLapTime("Lap Time: ",0,lapProgress[0]);
	}
	
	/// <summary>
	/// Maps player 0's ammo to the HUD: 3 is green with three balls, 2 is yellow with two, 1 is red
	/// with one, and 0 hides the cannon HUD. The count is a float compared exactly, so any other
	/// value leaves the HUD unchanged.
	/// </summary>
	public virtual void  CannonChangeColor (){
		if (players[0].cannonBalls[0] == 3)
		{
			cannonPlaneWidget.color = new UnityEngine.Color(0,1,0,1);
			cannonBall_1.active = true;
			cannonBall_2.active = true;
			cannonBall_3.active = true;
		
		}else if (players[0].cannonBalls[0] == 2)
		{
			cannonPlaneWidget.color = new UnityEngine.Color(1,1,0,1);
			cannonBall_1.active = true;
			cannonBall_2.active = true;
			cannonBall_3.active = false;
		
		}else if (players[0].cannonBalls[0] == 1)
		{
			cannonPlaneWidget.color = new UnityEngine.Color(1,0,0,1);
			cannonBall_1.active = true;
			cannonBall_2.active = false;
			cannonBall_3.active = false;
			
		}else if (players[0].cannonBalls[0] == 0)
		{
			cannonPlane.active = false;
			GUICannon.active = false;
			cannonBall_1.active = false;
			cannonBall_2.active = false;
			cannonBall_3.active = false;
		}
	}
	
	public virtual void  RumChangeColor (){
		// The ratio current/max drives green, its complement drives red. Example: 45 of 75 gives
		// 0.6 green and 0.4 red.
		float rumMeterColor = UnityEngine.Mathf.Clamp01(players[0].rum[0] / players[0].rum[1]);
		float rumMeterBwColor = UnityEngine.Mathf.Clamp01(1 - players[0].rum[0] / players[0].rum[1]);

		if (!(players[0].rum[0] <= 0))
		{
			rumMeterWidget.color = new UnityEngine.Color(rumMeterBwColor,rumMeterColor,0,1);
			bottlePlaneWidget.color = new UnityEngine.Color(rumMeterBwColor,rumMeterColor,0,1);
			
		}else if (players[0].rum[0] == 0)
		{
			bottlePlane.active = false;
			rumMeter.active = false;
			GUIBottle.active = false;
		}
		
		UnityEngine.Vector3 rumScale = rumMeter.transform.localScale;
		// The bar height is proportional to fill, with 166 at full, e.g. 45/75 × 166 = 99.6.
		rumScale.y = players[0].rum[0] / players[0].rum[1]*166;
		rumMeter.transform.localScale = rumScale;
	}
	
	/// <summary>
	/// Shows the HUD for the held item and hides the other. For None or Mine nothing changes.
	/// </summary>
	public virtual void  SetInventory (){
		if (players[0].item == Ship.Inventory.Cannon) {
			cannonPlane.active = true;
			GUICannon.active = true;
			bottlePlane.active = false;
			rumMeter.active = false;
			GUIBottle.active = false;
		} else if (players[0].item == Ship.Inventory.Rum) {
			cannonPlane.active = false;
			GUICannon.active = false;
			bottlePlane.active = true;
			rumMeter.active = true;
			GUIBottle.active = true;
		}
	}
	
	public virtual Ship  GetPlayer ( int index  ){
		return players[index];
	}
	
	/// <summary>
	/// Seconds are truncated to hundredths, then taken modulo 60, and a 0 is inserted below 10.
	/// Example: 125 s gives min 2 and sec 5, printed as "2:05"; 70 s gives "1:10".
	/// </summary>
	public virtual String  GetFormattedLapTime ( String heading , int newPlayer , int newLap  ){
		float seconds = lapTime[newPlayer,newLap];
		float min = UnityEngine.Mathf.Floor(seconds/60);
		float sec = UnityEngine.Mathf.Floor(seconds*100)/100 % 60;
		if (sec >= 10)
			return heading + min + ":" + sec;
		
		return heading + min + ":0" + sec;
	}
	
	/// <summary>
	/// Same formatting as GetFormattedLapTime, applied to the whole race time.
	/// </summary>
	public virtual String  GetFormattedRaceTime ( String heading  ){
		float min = UnityEngine.Mathf.Floor(raceTime/60);
		float sec = UnityEngine.Mathf.Floor(raceTime*100)/100 % 60;
		if (sec >= 10)
			return heading + min + ":" + sec;
		
		return heading + min + ":0" + sec;
	}

}
