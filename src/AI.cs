/*
 * Steers a computer-controlled ship along an ordered list of waypoints. Start caches the Save
 * component, the ship and a per-player helper object, and fills the waypoint list, so it must run
 * before FindNextWaypoint. Each FindNextWaypoint call points the helper object at a target, either
 * a fixed first point or the furthest visible waypoint near the last pick. It then turns the
 * ship's yaw toward the helper's yaw and blends a left or right animation. The index of the last
 * pick, highestTarget, carries state from one call to the next.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AI
{
	public Ship			ship;
	public Save			save;
	
	public List<Vector3> targets			= new List<Vector3>();
	/// <summary>
	/// Aim point used instead of the waypoint list while primaryTarget is true.
	/// </summary>
	public Vector3		firstTarget			= new Vector3(447.6655f, 4.00f, 370.5986f);
	/// <summary>
	/// Index into targets of the last waypoint picked; the next search window is centred on it.
	/// </summary>
	public int			highestTarget		= 0;
	/// <summary>
	/// Selects between aiming at firstTarget (true) and scanning the waypoint list (false).
	/// </summary>
	public bool			primaryTarget		= true;
	/// <summary>
	/// Helper object that FindNextWaypoint rotates to face the chosen point; the ship then turns
	/// toward this object's yaw rather than toward the point directly.
	/// </summary>
	public GameObject	AITargetCenter;
	
	public bool			shouldBoost;
	public bool			shouldFire;
	public float		speedOffset			= 1;
	/// <summary>
	/// Scales the sight range used when scanning waypoints.
	/// </summary>
	int 				playerNumber;
	
	public virtual void Start (Ship newShip, int player)
	{
		// The Save component is looked up on the object at the scene root path "/_Manager", so
		// that object must exist before Start runs.
		save = (Save) GameObject.Find("/_Manager").GetComponent(typeof(Save));
		ship = newShip;
		playerNumber = player;
		// The helper path is built from the player number, e.g. player 2 gives
		// "Player_2/Character_Capsule/AITargetCenter".
		AITargetCenter = GameObject.Find("Player_" + player + "/Character_Capsule/AITargetCenter");
		// Waypoints are appended in travel order. The scan favours the highest visible index, so
		// the order matters. The list is created with the field, so a second Start call would
		// append every point again.
		targets.Add(new Vector3(425.0f,4.0f,329.3f));														//1
		targets.Add(new Vector3(425.1f,4.0f,337.6f));														//2
		targets.Add(new Vector3(428.6f,4.0f,350.7f));														//3
		
		targets.Add(new Vector3(435.5f,4.0f,364.6f));														//4
		targets.Add(new Vector3(442.4f,4.0f,378.1f));														//5
		targets.Add(new Vector3(448.6f,4.0f,392.0f));														//6
		targets.Add(new Vector3(449.9f,4.0f,406.9f));														//7
		targets.Add(new Vector3(446.4f,4.0f,421.5f));														//8
		targets.Add(new Vector3(438.6f,4.0f,434.3f));														//9
	
		targets.Add(new Vector3(426.6f,4.0f,444.0f));														//10
		
		targets.Add(new Vector3(412.3f,4.0f,449.7f));														//11
		targets.Add(new Vector3(397.4f,4.0f,452.6f));														//12
		targets.Add(new Vector3(381.9f,4.0f,452.6f));														//13
		
		targets.Add(new Vector3(366.5f,4.0f,452.5f));														//14
		targets.Add(new Vector3(351.1f,4.0f,454.7f));														//15
		targets.Add(new Vector3(335.8f,4.0f,457.8f));														//16
		targets.Add(new Vector3(320.7f,4.0f,459.8f));														//17
		targets.Add(new Vector3(292.1f,4.0f,459.9f));														//18
		
		targets.Add(new Vector3(265.5f,4.0f,451.9f));														//19
		targets.Add(new Vector3(245.9f,4.0f,439.5f));														//20	
		targets.Add(new Vector3(230.9f,4.0f,429.7f));														//21
		targets.Add(new Vector3(218.4f,4.0f,421.1f));														//22
		targets.Add(new Vector3(206.6f,4.0f,411.3f));														//23
		targets.Add(new Vector3(194.5f,4.0f,402.2f));														//24
		targets.Add(new Vector3(181.9f,4.0f,393.5f));														//25
		targets.Add(new Vector3(169.4f,4.0f,384.8f));														//26
		
		targets.Add(new Vector3(158.6f,4.0f,374.0f));														//27
		targets.Add(new Vector3(150.9f,4.0f,360.9f));														//28
		targets.Add(new Vector3(146.7f,4.0f,346.3f));														//29
		targets.Add(new Vector3(147.2f,4.0f,330.8f));														//30
		targets.Add(new Vector3(149.7f,4.0f,315.7f));														//31
		
		targets.Add(new Vector3(155.1f,4.0f,301.3f));														//32		
		targets.Add(new Vector3(165.7f,4.0f,290.2f));														//33
		targets.Add(new Vector3(190.6f,4.0f,278.4f));														//34
		targets.Add(new Vector3(214.5f,4.0f,262.6f));														//35	
		targets.Add(new Vector3(227.2f,4.0f,243.1f));														//36
		targets.Add(new Vector3(230.2f,4.0f,225.5f));														//37
		targets.Add(new Vector3(226.4f,4.0f,210.7f));														//38
		targets.Add(new Vector3(217.2f,4.0f,198.3f));														//39
		targets.Add(new Vector3(204.8f,4.0f,189.2f));														//40
		targets.Add(new Vector3(191.8f,4.0f,181.1f));														//41
		targets.Add(new Vector3(178.8f,4.0f,173.3f));														//42
		targets.Add(new Vector3(164.3f,4.0f,168.5f));														//43
		targets.Add(new Vector3(149.2f,4.0f,167.9f));														//44
		targets.Add(new Vector3(133.8f,4.0f,168.0f));														//45
		
		targets.Add(new Vector3(118.9f,4.0f,165.4f));														//46
		targets.Add(new Vector3(104.8f,4.0f,159.7f));														//47
		targets.Add(new Vector3(91.5f ,4.0f,152.3f));														//48
		targets.Add(new Vector3(78.0f ,4.0f,144.6f));														//49
		targets.Add(new Vector3(64.9f ,4.0f,137.0f));														//50
		targets.Add(new Vector3(53.6f ,4.0f,126.8f));														//51
		targets.Add(new Vector3(47.2f ,4.0f,112.8f));														//52
		targets.Add(new Vector3(46.9f ,4.0f,97.9f));														//53
		targets.Add(new Vector3(52.6f ,4.0f,83.8f));														//54
		targets.Add(new Vector3(63.7f ,4.0f,72.9f));														//55
		
		targets.Add(new Vector3(77.8f,4.0f,67.5f));															//56
		targets.Add(new Vector3(93.1f,4.0f,66.0f));															//57
		targets.Add(new Vector3(108.4f,4.0f,66.2f));														//58
		targets.Add(new Vector3(129.5f,4.0f,74.7f));														//59
		targets.Add(new Vector3(153.9f,4.0f,92.4f));														//60
		targets.Add(new Vector3(173.1f,4.0f,108.1f));														//61
		targets.Add(new Vector3(188.8f,4.0f,119.7f));														//62
		targets.Add(new Vector3(201.9f,4.0f,127.7f));														//63
		targets.Add(new Vector3(215.2f,4.0f,135.7f));														//64
		targets.Add(new Vector3(239.3f,4.0f,150.0f));														//65
		
		targets.Add(new Vector3(266.0f,4.0f,160.5f));														//66
		targets.Add(new Vector3(289.3f,4.0f,160.2f));														//67
		targets.Add(new Vector3(306.9f,4.0f,156.9f));														//68
		targets.Add(new Vector3(321.7f,4.0f,153.9f));														//69
		 
		targets.Add(new Vector3(336.4f,4.0f,149.1f));														//70
		targets.Add(new Vector3(350.7f,4.0f,143.9f));														//71
		targets.Add(new Vector3(365.9f,4.0f,142.7f));														//72
		targets.Add(new Vector3(380.6f,4.0f,146.9f));														//73
		targets.Add(new Vector3(394.3f,4.0f,153.7f));														//74
		targets.Add(new Vector3(408.0f,4.0f,160.9f));														//75
		targets.Add(new Vector3(419.0f,4.0f,171.2f));														//76
		targets.Add(new Vector3(427.7f,4.0f,183.9f));														//77
		targets.Add(new Vector3(432.7f,4.0f,198.0f));														//78
		targets.Add(new Vector3(433.8f,4.0f,221.1f));														//79
		targets.Add(new Vector3(434.7f,4.0f,251.0f));														//80
		targets.Add(new Vector3(435.3f,4.0f,275.7f));														//81
		targets.Add(new Vector3(435.9f,4.0f,295.4f));														//82
		targets.Add(new Vector3(436.3f,4.0f,310.9f));
		
	}
	
	public virtual void FindNextWaypoint ()
	{
		RaycastHit hit = new RaycastHit();
		
		Vector3 raycastTarget = default(Vector3);
		
		if(!primaryTarget)
		{
			// Scans a window of up to ten indices around highestTarget, clamped to the list. For
			// example, highestTarget 10 scans 5 to 14, 0 scans 0 to 4, and 80 with 83 points scans
			// 75 to 82.
			for (int i = Mathf.Clamp(highestTarget-5,0,highestTarget); i < Mathf.Clamp(highestTarget+5,0,targets.Count); i++)
			{		
				// The sight range is playerNumber times 50, clamped to 50..500. Players 0 and 1
				// get 50, and player 3 gets 150.
				if (Vector3.Distance(AITargetCenter.transform.position,targets[i]) < Mathf.Clamp(playerNumber * 50,50,500))
				{
					// A waypoint counts only if nothing on the layers in mask 512 lies between the
					// helper and the point.
					if (!Physics.Linecast (AITargetCenter.transform.position,targets[i],out hit,512))
					{
						raycastTarget = targets[i];
						AITargetCenter.transform.LookAt(raycastTarget);

						// The loop does not break, so the last qualifying index wins, which is the
						// furthest-along visible waypoint. If only earlier ones qualify,
						// highestTarget can move backwards. If none qualify, the helper keeps its
						// previous facing.
						highestTarget = i;

						Debug.DrawLine(AITargetCenter.transform.position,raycastTarget,Color.green);
					}
					else
					{
						Debug.DrawLine(AITargetCenter.transform.position,raycastTarget,Color.red);
					}			
				}
				else
				{
					Debug.DrawLine(AITargetCenter.transform.position,raycastTarget,Color.yellow);
				}	
			}
		}
		else
		{
			// Until primaryTarget is cleared, the helper always faces the fixed first point and
			// the list is never scanned.
			AITargetCenter.transform.LookAt(firstTarget);
			Debug.DrawLine(AITargetCenter.transform.position,firstTarget,Color.green);
		}
		
		// Yaw is compared with a 5-degree dead band, and the blend only fires when the direction
		// changes, so the same animation is not restarted each frame. DeltaAngle measures across the
		// 0/360 wrap.
		float yawGap = Mathf.DeltaAngle(AITargetCenter.transform.eulerAngles.y, ship.transform.eulerAngles.y);
		// yawGap is ship yaw minus helper yaw, wrapped. For example, helper 350 and ship 10 give
		// +20, which blends "left". Helper 10 and ship 350 give -20, which blends "right".
		if (yawGap > 5 && ship.animationDirection != -1){
			ship.animationDirection = -1;
			ship.shipMesh.animation.Blend("left");
		}
		else if (yawGap < -5 && ship.animationDirection != 1)
		{
			ship.animationDirection = 1;
			ship.shipMesh.animation.Blend("right");
		}
		
		// Only yaw is changed, while pitch and roll are kept. The turn is capped at 50 degrees per
		// second, about 0.83 degrees per frame at 60 fps, so large heading changes take several
		// frames.
		ship.transform.rotation = Quaternion.Euler(
			ship.transform.eulerAngles.x,
			Mathf.MoveTowardsAngle(ship.transform.eulerAngles.y,AITargetCenter.transform.eulerAngles.y,Time.deltaTime * 50),
			ship.transform.eulerAngles.z);
	}
}
