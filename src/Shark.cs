using System;
using UnityEngine;

// 
// Shark collider. Checks for balls and player, that's all it does.
// 

[System.Serializable]
public class Shark : MonoBehaviour
{
	public void OnTriggerEnter( Collider other )
	{
		// The collider is turned off first so later balls do not trigger again. This needs a
		// WhirlPool on the parent.
		if( other.name.Contains( "Ball" ) )
		{
			collider.enabled = false;
			WhirlPool pool = (WhirlPool)transform.parent.gameObject.GetComponent( typeof( WhirlPool ) );
			pool.KillThis();
		}
		if( other.tag == "Player" )
			audio.Play();
	}
}
