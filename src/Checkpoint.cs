using System;
using UnityEngine;

// 
// Checkpoints
// 
// Communicates with the ship in order to increment the laps and
// make sure the ship has hit all the checkpoints.
// 
// Finish line script is set within this script. 
// 

[System.Serializable]
public class Checkpoint : MonoBehaviour
{
	public int checkPointNumber;
	public bool finishLine;

	private Main sceneManager;

	public void Start()
	{
		sceneManager = (Main)GameObject.Find("/_Manager").GetComponent("Main");
	}

	/// <summary>
	/// Every player entry reports this checkpoint number to the ship.
	/// </summary>
	public void OnTriggerEnter( Collider other )
	{
		if( other.tag == "Player" )
		{
			Ship ship = sceneManager.FindPlayer( other.gameObject );
			ship.GetCheckPointNumber( checkPointNumber );
		}
		// A finish line asks for the next lap only after the checkpoint number has been reported
		// above, so the ship sees both in that order.
		if( finishLine && other.tag == "Player" ) // Check if the checkpoint is a finish line and if the collider is the player.
		{
			Ship ship = sceneManager.FindPlayer( other.gameObject );
			ship.GetNextLap( checkPointNumber );
		}
	}
}
