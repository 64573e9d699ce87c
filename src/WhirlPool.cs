/*
 * Spins the object at 100 degrees per second. Once KillThis is called, it shrinks 25 units per
 * second until it is destroyed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WhirlPool : MonoBehaviour
{
	private bool killThis;

	public void Update()
	{
		var rot = transform.rotation;
		var angles = rot.eulerAngles;
		angles.y += Time.deltaTime * 100;
		rot.eulerAngles = angles;
		transform.rotation = rot;
		if( killThis )
		{
			var decrease = Time.deltaTime * 25;
			transform.localScale -= new Vector3( decrease, decrease, decrease );

			// Only z is tested. At scale 1, it drops below 0.05 after about 0.04 seconds.
			if( transform.localScale.z < 0.05f )
				UnityEngine.Object.Destroy( gameObject );
		}
	}

	public void KillThis()
	{
		killThis = true;
	}
}
