using System;
using UnityEngine;

// 
// Destroys particles, your boat's default setting is for it to persist.
// 
// The 0.3f delay gives the particles a short lifetime before removal,
// this is the same with Small and Large wake particles. 
// 

[System.Serializable]
public class DestroyAfterDelay : MonoBehaviour
{
	private float destroyTimer;

	public void Start()
	{
		// The deadline is fixed at Start. An object spawned at time 10.0 is destroyed on the first
		// frame after 10.3.
		destroyTimer = Time.time + 0.3f;
	}

	public void Update()
	{
		if( Time.time > destroyTimer )
		{
			UnityEngine.Object.Destroy( gameObject );
		}
	}
}
