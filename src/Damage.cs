/*
 * Applies a hit to a player ship on trigger contact, choosing the case by this object's own name,
 * which Start reads once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Damage : MonoBehaviour
{
	public float delay;
	private string myName;

	private Main sceneManager;

	public Damage()
	{
		delay = 2.5f;
	}

	public void Start()
	{
		myName = gameObject.name;
		sceneManager = (Main)GameObject.Find("/_Manager").GetComponent("Main");
	}

	public void OnTriggerEnter( Collider other )
	{
		// Cases are tested in order: a SharkFin, or any name containing Ball, passes the delay and
		// its name to the ship's CannonHit.
		if( myName == "SharkFin" && other.tag == "Player" )
		{
			Ship ship = sceneManager.FindPlayer( other.gameObject );
			ship.CannonHit( delay, myName );
		}
		else if( myName.Contains( "Ball" ) && other.tag == "Player" )
		{
			Ship ship = sceneManager.FindPlayer( other.gameObject );
			ship.CannonHit( delay, myName );
		}
		else if( myName.Contains( "Ball" ) && other.gameObject.layer == 9 && other.gameObject.name != "AI_Barrier" )
		{
			// A ball touching layer 9, other than an object named AI_Barrier, removes itself
			// without touching a ship.
			KillThis();
		}
	}

	public void KillThis()
	{
		UnityEngine.Object.Destroy( gameObject );
	}
}
