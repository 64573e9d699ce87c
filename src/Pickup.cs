using System;
using UnityEngine;

[System.Serializable]
public class Pickup : MonoBehaviour
{
	public int points;
	public AudioClip coins;
	public GameObject child1;
	public GameObject child2;

	public Pickup()
	{
		points = 5;
	}

	public void Update()
	{

	}

	/// <summary>
	/// The two visual children are destroyed at once. This object stays until its sound has
	/// played, so its AudioSource is not cut off.
	/// </summary>
	public void Activate()
	{
		audio.Play();
		UnityEngine.Object.Destroy( child1 );
		UnityEngine.Object.Destroy( child2 );
		UnityEngine.Object.Destroy( gameObject, audio.clip.length );
	}
}
