using System;
using UnityEngine;

// 
// Sets the player's inventory to rum so they can make it happen.
// Shouldn't need anything else.
// 

[System.Serializable]
public class RumPickup : MonoBehaviour
{
	public int rum;

	private Main sceneManager;

	public RumPickup()
	{
		rum = 25;
	}

	public void Start()
	{
		sceneManager = (Main)GameObject.Find("/_Manager").GetComponent("Main");
	}

	public void OnTriggerEnter( Collider other )
	{
		if( other.tag == "Player" )
		{
			Ship ship = sceneManager.FindPlayer( other.gameObject );
			// The inventory is set to rum before the amount, 25 by default, is passed. Then the
			// pickup is removed.
			ship.SetInventory( Ship.Inventory.Rum );
			ship.GetRum( rum );
			UnityEngine.Object.Destroy( gameObject );
		}
	}
}
