using System;
using UnityEngine;

// 
// Cannonball Pickup
// 
// This script adds cannonballs to the player's inventory and
// sets the current item to the cannonballs.
// 

[System.Serializable]
public class CannonPickup : MonoBehaviour
{
	/// <summary>
	/// Number of cannonballs granted on pickup. Values set in the Inspector replace the default of
	/// 2.
	/// </summary>
	public int balls;

	private Main sceneManager;

	public CannonPickup()
	{
		balls = 2;
	}

	public void Start()
	{
		sceneManager = (Main)GameObject.Find("/_Manager").GetComponent("Main");
	}

	public void OnTriggerEnter( Collider other )
	{
		if( other.tag == "Player" )
		{
			// The inventory switches to cannon before the ball count is set. The pickup is then
			// destroyed, so it is not collected again.
			Ship ship = sceneManager.FindPlayer( other.gameObject );
			ship.SetInventory( Ship.Inventory.Cannon );
			ship.SetCannonBalls( balls );
			UnityEngine.Object.Destroy( gameObject );
		}
	}
}
