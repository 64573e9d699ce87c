using System;
using UnityEngine;

// 
// Cannonballs fly forward and are destroyed when they hit the terrain. 
// 

[System.Serializable]
public class Player_Cannonball : MonoBehaviour
{
	public AudioClip boom;

	public void FixedUpdate()
	{
		// Velocity is reset every physics step to 100 units per second along forward. Gravity and
		// hits never slow it.
		rigidbody.velocity = transform.forward.normalized * 100;
	}

	public void OnTriggerEnter( Collider other )
	{
		// Only a collider named exactly "Terrain" destroys the ball.
		if( other.name == "Terrain" )
		{
			UnityEngine.Object.Destroy( gameObject );
		}
	}
}
