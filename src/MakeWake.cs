using System;
using UnityEngine;

// 
// Creates small wake behind the boat. Default setting is for the
// particles to rotate 180 degrees.
// 

[System.Serializable]
public class MakeWake : MonoBehaviour
{
	public GameObject wake;
	/// <summary>
	/// Absolute game time of the next wake. The first wake appears after 1 second.
	/// </summary>
	public float wakeTimer;

	public MakeWake()
	{
		wakeTimer = 1;
	}

	public void Update()
	{

		if( Time.time > wakeTimer )
		{
			var newWake = (GameObject)UnityEngine.Object.Instantiate( wake, transform.position, transform.rotation );
			// Yaw is turned 180 degrees so the wake faces backwards from the boat.
			var angles = newWake.transform.eulerAngles;
			angles.y += 180;
			newWake.transform.eulerAngles = angles;
			// The next wake comes 0.07 s after this one, about 14 wakes per second at most.
			wakeTimer = Time.time + 0.07f;
		}

	}
}
