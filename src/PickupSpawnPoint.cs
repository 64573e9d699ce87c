using System;
using UnityEngine;

// 
// A script that periodically spawns a pickup. Prefabs (pickups) must follow in order for this to 
// work with the random nature. 
// 

[System.Serializable]
public class PickupSpawnPoint : MonoBehaviour
{ 
	public float delay;
	private float nextTime;
	public GameObject prefab;
	public GameObject prefab2;
	private GameObject myPickup;
	private int roll;
	private int rollMin;
	private int rollMax;

	public PickupSpawnPoint()
	{
		delay = 10;

		rollMin = 1;
		rollMax = 2;
	}

	public void Update()
	{
		// nextTime starts at 0, so the first check runs on the first frame.
		if( Time.time > nextTime )
		{
			// The timer restarts even while a pickup still exists. A collected pickup is replaced
			// up to one full delay later.
			nextTime = Time.time + delay;
			// Unity's null check is also true once the pickup has been destroyed.
			if( myPickup == null )
			{
				// The integer Random.Range excludes its max, so the +1 makes the roll 1 or 2.
				roll = UnityEngine.Random.Range( rollMin, rollMax + 1 );
				if( roll == 1 )
					myPickup = (GameObject)UnityEngine.Object.Instantiate( prefab, transform.position + new Vector3( 0, 3, 0 ), Quaternion.identity ); 
				else if( roll == 2 )
					myPickup = (GameObject)UnityEngine.Object.Instantiate( prefab2, transform.position + new Vector3( 0, 1, 0 ), Quaternion.identity );
			}			
		}
	}

	public void OnDrawGizmos()
	{
		// Make use of the world space matrix (scale, position, etc...) from the attached transform.
		Gizmos.matrix =  transform.localToWorldMatrix;
		// Overlay graphic with transparent color.
		Gizmos.color = new Color( 0.6f, 0.6f, 0, 0.4f );
		Gizmos.DrawCube( Vector3.zero, Vector3.one );
	}
}
